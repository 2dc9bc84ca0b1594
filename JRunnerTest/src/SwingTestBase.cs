namespace JRunner.Test
{
   /// <summary>
   /// Base class for fixture of Swing test.
   /// </summary>
   public abstract class SwingTestBase : TestBase
   {
      protected SwingTestBase() :
         base()
      {
      }

      /// <summary>
      /// Starts the Swing sample by its main class name.
      /// </summary>
      protected override string CommandLineArgs
      {
         get
         {
            return ExecutionCommands.ExecSwingArgs;
         }
      }

      /// <summary>
      /// No shared state to restore; fixtures override this when their assertions depend on prior
      /// selections.
      /// </summary>
      protected override void ResetTest()
      {
      }
   }
}
