using System.Diagnostics;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The program starts and shows its main window, titled with the edition that its
    /// ApplicationType attribute sets.
    /// </summary>
    [TestFixture]
    public class StartTest
    {
        [Test]
        public void ProgramShowsItsMainWindow()
        {
            string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "ATSII.exe");
            // There is no shell, so the Process is the program itself and Kill ends it.
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false }))
            {
                try
                {
                    string windows = "";
                    // xwininfo is polled every 0.5 s up to 60 times, about 30 s, and an exit of
                    // the program fails the test at once.
                    for (int i = 0; i < 60 && !windows.Contains("ATSII INTELLITRAX"); i++)
                    {
                        Thread.Sleep(500);
                        Assert.IsFalse(program.HasExited, "the program ended");
                        windows = Run("xwininfo", "-root -tree");
                    }
                    // The quotes make only a window titled exactly this match.
                    StringAssert.Contains("\"ATSII INTELLITRAX\"", windows);
                }
                finally
                {
                    // Kill runs in finally, so a failed assertion still ends the program.
                    program.Kill();
                }
            }
        }

        public static string Run(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Output is read before WaitForExit, so a full pipe cannot block the child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
