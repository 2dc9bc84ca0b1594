using JRunner.Tool;
using NUnit.Framework;
using System;
using System.Diagnostics;

namespace JRunner.Test
{
   /// <summary>
   /// Each fixture owns one Java process for its whole lifetime; every test in the fixture runs
   /// against that same window, so state left by one test is seen by the next unless ResetTest
   /// restores it.
   /// </summary>
   public abstract class TestBase
   {
      private Process process;

      /// <summary>
      /// Command line arguments to start Java application.
      /// </summary>
      protected abstract string CommandLineArgs
      {
         get;
      }

      /// <summary>
      /// Reset test target object status.
      /// </summary>
      protected abstract void ResetTest();

      public TestBase()
      {
      }

      /// <summary>
      /// Factory method of Process information to start Java application.
      /// </summary>
      internal virtual ProcessStartInfo MakeProcessInfo()
      {
         var processInfo = new ProcessStartInfo();
         processInfo.FileName = "java";
         processInfo.Arguments = this.CommandLineArgs;
         // UseShellExecute must be false for the Arguments to go straight to java and for the
         // working directory to apply as given.
         processInfo.UseShellExecute = false;
         // The Java classes are looked up relative to the current directory, so the test run must
         // start where the sample classes are.
         processInfo.WorkingDirectory = Environment.CurrentDirectory;

         return processInfo;
      }

      /// <summary>
      /// Process created by this test.
      /// </summary>
      internal virtual Process Process
      {
         get
         {
            return this.process;
         }
         set
         {
            this.process = value;
         }
      }

      /// <summary>
      /// Setup fixture.
      /// </summary>
      [OneTimeSetUp]
      public virtual void Setup()
      {
         var args = MakeProcessInfo();
         this.Process = Process.Start(args);
         // Fixed wait so the Java window exists before any activity looks it up by title and
         // class; a slower machine may need more.
         Win32Api.Sleep(2000);
      }

      /// <summary>
      /// Teardown fixture.
      /// </summary>
      [OneTimeTearDown]
      public virtual void Teardown()
      {
         // An application that has already exited has no window to close, but its process
         // handle is still released.
         if (this.Process != null)
         {
            if (! this.Process.HasExited)
            {
               this.Process.CloseMainWindow();
            }
            this.Process.Close();
            this.Process.Dispose();
            this.Process = null;
         }
      }

      /// <summary>
      /// Runs teardown again if the fixture was never torn down; a second call finds Process null
      /// and does nothing.
      /// </summary>
      ~TestBase()
      {
         Teardown();
      }
   }
}
