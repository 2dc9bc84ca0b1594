namespace JRunner.Test
{
   /// <summary>
   /// Base class for fixture of AWT test.
   /// </summary>
   public abstract class AwtTestBase : TestBase
   {
      public AwtTestBase()
      {
      }

      /// <summary>
      /// Starts the AWT sample by its main class name.
      /// </summary>
      protected override string CommandLineArgs
      {
         get
         {
            return ExecutionCommands.ExecAwtArgs;
         }
      }

      /// <summary>
      /// No shared state to restore by default.
      /// </summary>
      protected override void ResetTest()
      {
      }
   }
}
