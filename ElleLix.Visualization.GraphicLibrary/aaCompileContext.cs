namespace ElleLix.Visualization.GraphicLibrary
{
   /// <summary>
   /// Stored numbers are explicit; the last value is described as internal only, not a valid
   /// context.
   /// </summary>
   public enum aaCompileContext
   {
      /// <summary>
      /// Context in which the script is being compiled is unknown.
      /// </summary>
      Unknown = 0,
      /// <summary>
      /// Script is being compiled from an animation script.
      /// </summary>
      Animation = 1,
      /// <summary>
      /// Script is being run client-side in InTouch script.
      /// </summary>
      ClientScript = 2,
      /// <summary>
      /// Hyperlink custom property.
      /// </summary>
      CustomProperty = 3,
      /// <summary>
      /// Overriden hyperlink custom property.
      /// </summary>
      OverriddenCustomProperty = 4,
      /// <summary>
      /// Script is being run out of a RunScript attached to a custom 
      /// property
      /// </summary>
      ActionScript = 5,
      /// <summary>
      /// Script is being run as part of element search.
      /// </summary>
      ElementSearch = 6,
      /// <summary>
      /// Client-side script exoression (not a valid context.. this is for internal use only)
      /// </summary>
      ClientScriptExpresssion = 7
   }
}
