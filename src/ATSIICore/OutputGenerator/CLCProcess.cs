using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using AlraLio.Utility.Diagnostics;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// This class manages the launching of the external CLC process.  It
    /// knows the command line arguments for the CLC process and how to
    /// bring it to the front of other windows if it is already open.
    /// </summary>
    public class CLCProcess
    {
        private static readonly String AFTER_MEASUREMENT_CMDLINE_OPTIONS = " /fb";
        private static readonly String MANUAL_LAUNCH_CMDLINE_OPTIONS = " /op";

        private readonly String m_strExecutable;

        public CLCProcess(String strExecutable)
        {
            if (strExecutable == null)
            {
                throw new ArgumentNullException("strExecutable");
            }

            m_strExecutable = strExecutable;
        }

        public virtual void Go()
        {
            try
            {
                // Output is redirected and drained without being kept; the started process is not
                // waited on or kept.
                var psi = new ProcessStartInfo(m_strExecutable)
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = AFTER_MEASUREMENT_CMDLINE_OPTIONS,
                    WindowStyle = ProcessWindowStyle.Hidden,
                };

                Process process = Process.Start(psi);
                process.BeginOutputReadLine();
            }
            catch (Exception exc)
            {
                // Any start failure, such as a missing file, surfaces as this localized message
                // with the original as inner exception.
                throw new Exception(ResourceBundleATSIICore.GetResourceBundle().GetString("Failed to launch CLC Process."), exc);
            } 
        }

        /// <summary>
        /// Launches clc.exe from this assembly's folder, or only focuses an already running
        /// instance instead of starting a second one.
        /// </summary>
        public static void CLCExecute()
        {
            String strCurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            
            String strClcFileName = "clc.exe";

            String strCLCPath = Path.Combine(strCurrentDirectory, strClcFileName);

            // Matches any process named clc, whatever folder it was started from; when several
            // run, only the first one found is brought forward.
            Process[] processes = Process.GetProcessesByName("clc");
            
            if (processes.Length >= 1)
            {
                ProcessUtility putility = new ProcessUtility();
                putility.SetForegroundWindow(processes[0]);
                return;
            }

            // Checked after the running check, so a running instance is focused even if the file
            // is gone.
            if (!File.Exists(strCLCPath))
            {
                throw new FileNotFoundException(String.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Cannot find Closed Loop program file {0} in directory {1}."), strClcFileName, strCurrentDirectory));
            }

            Process.Start(strCLCPath, MANUAL_LAUNCH_CMDLINE_OPTIONS);
        }
    }
}
