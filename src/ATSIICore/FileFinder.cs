using System.IO;
using System.Windows.Forms;

namespace ATSIICore
{
	/// <summary>
	/// Locates key files and directories needed by this program, based on whether this
	/// copy is a production release or a development one.
	/// </summary>
	public abstract class FileFinder
	{
		private const string DEV_DIR_ROOT = @"ST\IntelliTrax";
		private const string REPORT_STYLES_DIR = "ReportStyles";

        /// <summary>
        /// The production folder under the startup path wins if it exists; otherwise the dev path
        /// is returned without checking that it exists.
        /// </summary>
        private static string GetProductionOrDevDirectory(string dirSought, string devPathFromRoot)
        {
            string strBase = Application.StartupPath;

            string fullPath = Path.Combine(strBase, dirSought);

            if (Directory.Exists(fullPath))
                return fullPath;

            // We need the devPathFromRoot for a CTX or ITX executable to locate the correct DCS directory for dev machines
            string strDevMachineFullPath = Path.Combine(string.Concat(Path.GetPathRoot(strBase), Path.Combine(DEV_DIR_ROOT, devPathFromRoot)), dirSought);
            return strDevMachineFullPath;
        }

        public static string GetReportStylesFullPath()
        {
            return GetProductionOrDevDirectory(Path.Combine(@"Reports", REPORT_STYLES_DIR), "ReportingTool");
        }
    }
}
