/*
 * Internal converter contract: reports its supported Type and converts an object value, returning
 * an object.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   using System;

   internal interface IaaTypeConversion
   {
      Type SupportedType
      {
         get;
      }

      object Convert(object objValue);
   }
}
