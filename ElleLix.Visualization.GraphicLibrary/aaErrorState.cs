namespace ElleLix.Visualization.GraphicLibrary
{
   public enum aaErrorState : byte
   {
      /// <summary>

      /// Normal state.
      /// </summary>
      None = 0,


      /// <summary>
      /// Numbers are ordinals, not flags, so states cannot be combined.
      /// </summary>
      Initializing = 1,
      Uncertain = 2,
      Error = 3,

      /// <summary>
      /// The value is uncertain due to a warning (i.e. Batch Failure)
      /// </summary>
      Warning = 4,
      SecurityError = 5,
      SoftwareError = 6,
      OperationalError = 7,
      /// <summary>
      /// Values 8 to 10 are write-pending states; the values from 11 on are further error kinds.
      /// </summary>
      WritePendingWithUpdate = 8,
      WritePending = 9,
      UserInputWritePending = 10,
      ConfigurationError = 11,
      CommunicationError = 12,
   }

}
