using System;
using System.Windows.Forms;
using ATSIICore;
using AlraLio.Utility.DB;

[assembly: ApplicationType(EApplicationType.INTELLITRAX)]

namespace ATSII
{
    /// <summary>
    /// The start of the press-side program: sets up what the jobs need and runs the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The database classes share this connection and expect it open.
            DataBaseConnectionSingleton.GetSqlConnection().Open();
            Application.Run(new FrmMain());
        }
    }
}
