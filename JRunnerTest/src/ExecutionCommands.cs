using JRunner.Tool;

namespace JRunner.Test
{
   /// <summary>
   /// Command set to execute Java application.
   /// </summary>
   static class ExecutionCommands
   {
      internal const string AwtAppClassName = "awt.MainFrame";
      internal const string SwingAppClassName = "swing.MainFrame";

      /// <summary>
      /// The arguments are only the main class name, so java uses its default classpath from
      /// the working directory.
      /// </summary>
      internal static string ExecAwtArgs = AwtAppClassName;
      internal static string ExecSwingArgs = SwingAppClassName;
   }
}
