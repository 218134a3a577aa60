namespace ElleLix.Visualization.GraphicLibrary
{
   /// <summary>
   /// Container types used as a way to identify what container is hosting this graphic.
   /// </summary>
   public enum aaContainerType : byte
   {
      /// <summary>
      /// Byte-backed; None at 0 is the default when no host container is set.
      /// </summary>
      None = 0,
      Symbol = 1,
      Display =  2,
   }
}
