/*
 * [Flags] draw options with one bit per member from 0x01 to 0x800, so they combine; UseChildFonts
 * | UseChildPen, for example, is 0x06, and None is 0.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   using System;

   [Flags]
   public enum aaDrawOptions
   {
      None = 0x00,
      UseChildPenWidth = 0x01,
      UseChildFonts = 0x02,
      UseChildPen = 0x04,
      UseChildFillBrush = 0x08,
      UseChildTextBrush = 0x10,
      UseChildPenPattern = 0x20,
      UseChildPenCaps = 0x40,
      DrawingUnfilledArea = 0x80,
      UseChildPenColor = 0x100,
      UseNullFillBrush = 0x200,
      BlinkFill=0x400,
      UseAllChildOptions = 0x800
   }
}
