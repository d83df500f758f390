using System;
using System.IO;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Util;
using AlraLio.Localization;
using AlraLio.Utility.DB;
using AlraLio.Utility.IniFile;
using Handheld;

[assembly: ApplicationType(EApplicationType.INTELLITRAX)]

namespace ATSII
{
    /// <summary>
    /// The start of the press-side program: sets up what the jobs need and runs the main window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// ATSII.ini, PressTool.ini and ATSIIInst.ini, opened by ReadSettings.
        /// </summary>
        public static ATS2IniFile ATS2IniFile { get; private set; }
        public static PressToolOptionsFromIniFile PressToolOptions { get; private set; }
        public static InstrumentOptions InstrumentOptions { get; private set; }

        /// <summary>
        /// The edition's configuration settings, taken at the start.
        /// </summary>
        public static IConfigurationSettings ConfigurationSettings
        {
            get { return ConfigurationSettingsFactory.GetConfigurationSettings(ApplicationOptions.ApplicationType); }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            ReadSettings(args);
            CultureManager.SetCurrentCulture(ATS2IniFile.GetCultureInfo());
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The database classes share this connection and expect it open.
            DataBaseConnectionSingleton.GetSqlConnection().Open();
            // The edition's mode comes from its licence, through the configuration settings; the
            // Capricorn instrument from the instrument settings.
            EApplicationType applicationType = new ApplicationTypeModel().ApplicationType;
            IConfigurationSettings configurationSettings = ConfigurationSettingsFactory.GetConfigurationSettings(applicationType);
            ApplicationOptions.SetApplicationMode(configurationSettings.GetApplicationMode(),
                configurationSettings.IsBelreroApplication(), applicationType, InstrumentOptions.GetIsCapricornMode());
            // The handheld named in the instrument settings (by default the VIRTUAL replay device).
            HandheldDeviceManager.GetInstance().SetInstrumentOptions(InstrumentOptions);
            HandheldDeviceManager.GetInstance().Initialize();
            Application.Run(new FrmMain());
        }

        /// <summary>
        /// Opens the settings files in the folder given as the first argument, else in the settings
        /// folder of the nearest folder above the program that has one (the repository root).
        /// </summary>
        public static void ReadSettings(string[] args)
        {
            string directory = args.Length > 0 ? args[0] : null;
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); directory == null && dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(Path.Combine(dir.FullName, "settings"), "ATSII.ini")))
                {
                    directory = Path.Combine(dir.FullName, "settings");
                }
            }
            INIFileFactory iniFileFactory = new INIFileFactory(directory ?? "settings");
            ATS2IniFile = new ATS2IniFile(iniFileFactory);
            PressToolOptions = new PressToolOptionsFromIniFile(iniFileFactory);
            InstrumentOptions = new InstrumentOptions(iniFileFactory);
        }
    }
}
