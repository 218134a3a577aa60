namespace ElleLix.Visualization.GraphicLibrary
{
   /// <summary>
   /// Different types where  displays can be popped
   /// </summary>
   public enum aaDisplayType : byte
   {
      /// <summary>
      /// Replace is 0 and so is the default display type.
      /// </summary>
      Replace = 0,
      Popup = 1,
      Overlay = 2
   }
}
