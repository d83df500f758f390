/*
 * Gives the program typed read and write access to the settings in one INI file, ATSII.ini, which
 * it gets from an INIFileFactory at construction and holds as an IFormattedINIFile. Each getter
 * passes a section, a key and a fallback to that reader, so a missing entry yields the fallback
 * rather than an error, except where noted below. Reflectance curves are spread over 31 numbered
 * keys per prefix and read back as a double array. A curve that cannot be read in full is replaced
 * by a built-in default, which is then written back. Tag lists use up to 18 numbered keys, read in
 * order until the first empty one.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using ProxyPort.Localization;
using AlraLio.ATSII.Common;
using AlraLio.Utility.IniFile;
using AlraLio.UI.VirtualKeyboard;
using ATSII.ContinuousMeasurement;

namespace ATSIICore
{
	public class ATS2IniFile : IATS2IniFile, IPostScanOptions, ICMModeState
	{
        /// <summary>
        /// Names of the INI sections used by the getters and setters; the protected constructor
        /// stops callers from creating instances while still allowing a class to derive from it.
        /// </summary>
        public class Section
	    {
            public const String DEFAULT = "Default";
            public const String OUTPUT_FILE_GENERATION = "OutputFileGeneration";
            public const String PROCESS_COLORS = "ProcessColors";
	        public const string COLORBAREDITOR_INKWELL_COLORS = "ColorBarEditorInkWellColors";
            public const String TAGS = "Tags";
            public const String PRESS_TYPE = "PressType";
            public const String UI = "UI";

            protected Section()
            {
            }
	    }

        /// <summary>
        /// Key names. The PREFIX entries are completed by a number: process colours append an index
        /// from 0 to 30, as in BlackRefl0 to BlackRefl30. The inkwell prefix gets "-n-" plus that
        /// index, as in ColorBarEditorInkWellColor-3-0, and the tag prefixes append 0 to 17.
        /// </summary>
        public class Key
	    {
            public const String MEASUREMENT_TIMEOUT_S = "MeasurementTimeOutS";
            public const String DEFAULT_JOB = "DefaultJob";
	    	public const String DEFAULT_JOB_NAME = "DefaultJobName";
            public const String DEFAULT_PAPERVALUES = "DefaultPaperValues";
            public const String BLACK_PROC_COLOR_PREFIX = "BlackRefl";
            public const String CYAN_PROC_COLOR_PREFIX = "CyanRefl";
            public const String MAGENTA_PROC_COLOR_PREFIX = "MagentaRefl";
            public const String YELLOW_PROC_COLOR_PREFIX = "YellowRefl";
	        public const string COLORBAREDITOR_INKWELL_COLOR_PREFIX = "ColorBarEditorInkWellColor";
            public const String JOB_TAG_PREFIX = "JobTag";
            public const String SHEET_TAG_PREFIX = "SheetTag";
            public const String IS_SDF_ON_AFTER_SCAN = "IsSDFOnAfterScan";
            public const string SDF_PATH = "SdfPath";
            public const String IS_SDF_PRINT_START_MODE = "IsSDFPrintStartMode";
            public const String IS_SDF_APPEND_MODE = "IsSDFAppendMode";
            public const String SDF_FILE_NAME = "SDFFileName";
            public const String SDF_FILE_NAME_LAST = "SDFFileNamelast";
            public const String IS_SVF_ON_AFTER_SCAN = "IsSVFOnAfterScan";
            public const String SVF_OUTPUT_MANAGED_ZONES_AS_DUDS = "SVFOutputManagedZonesAsDuds";
            public const String SVF_FILE_DIR = "SVFFileName";
            public const String IS_TVF_ON_AFTER_SCAN = "IsTVFOnAfterScan";
            public const String IS_TVF_TARGET_MODE = "IsTVFTargetMode";
            public const String TVF_FILE_DIR = "TVFFileName";
            public const String IS_CLF_ON_AFTER_SCAN = "IsCLFOnAfterScan";
            public const String LAUNCH_CLC_AFTER_TARTOL_CHANGE = "LaunchCLCAfterTarTolChange";
            public const String CLF_FILE_NAME = "CLFFileName";
            public const String IS_CONTINUOUS_MEASUREMENT_ON = "IsContinuousMeasurementModeOn";
            public const String IS_LOGGING_ON = "IsLoggingOn";
            public const String CREATE_PATTERN_REC_TEST_FILES = "CreatePatternRecTestFiles";
            public const String CURRENT_CULTURE = "Culture";
            public const string LICENSE_KEY = "LicenseKey";
            public const string KEYBOARD_SETTING = "VirtualKeyboardSetting";
          
            public static readonly string SHOW_HANDHELD_MEASUREMENT_START_MESSAGE = "ShowHandheldMeasurementStartMessage";
            public const string SHOW_SYSTEM_TOOL_CONFIG_MESSAGE = "ShowSystemToolConfigurationMessage";
            public const string SHOW_HIDE_APP_IN_TASKBAR = "ShowTaskBar";
            
            public const string COLORBAR_TOP_SETTING = "ColorBarTopSetting";
            public const string COLORBAR_BOTTOM_SETTING = "ColorBarBottomSetting";

            // Load ATSII INI options
            public const string PERFECTING_START_ON_BOTTOM = "Perfecting_start_on_bottom";
            public static string LAUNCH_EDITOR_TUTORIAL_ON_STARTUP = "LaunchEditorTutorialOnStartup";

            public const string USE_ACTUAL_MODE_FOR_SHEET_REPORT = "UseActualModeForSheetReport";
            public const string POST_MEASUREMENT_APPLICATION = "PostMeasurementApplication";
            public const string POST_MEASUREMENT_APPLICATION_PATH = "PostMeasurementApplicationPath";

            protected Key()
            {
            }
        }

	    private const string INI_FILE_NAME = "ATSII.ini";
	    /// <summary>
	    /// Valid inkwell numbers run from 1 to this value inclusive; each inkwell method throws
	    /// ArgumentException for anything outside that range.
	    /// </summary>
	    private const int NUMBER_OF_COLORBAR_INKWELLS = 16;
	    /// <summary>
	    /// Length every reflectance curve must have: SetColor rejects any other length, and
	    /// GetColor always reads exactly this many keys.
	    /// </summary>
	    private const int NUMBER_OF_REFLECTANCES = 31;
	    /// <summary>
	    /// Upper bound on tags per prefix; GetTags reads at most this many, and StoreTags clears
	    /// this many keys before writing.
	    /// </summary>
	    private const int MAX_NUMBER_OF_TAGS = 18;
	    private readonly IFormattedINIFile iniFileReader;
		/// <summary>
		/// Directory supplied by the factory, used only to build the fallback CLF file path in
		/// GetCLFFileName.
		/// </summary>
		private readonly string _defaultFileWriterDirectory;

		#region Default Values
		/// <summary>
		/// Built-in curves of 31 values each, returned and written back by GetColor when the stored
		/// curve is missing or unreadable. The paper curve serves GetPaperValues, and the four
		/// process curves serve their own getters and also inkwells 1 to 4.
		/// </summary>
		private static readonly double[] DefaultPaperColor = {
			69.92, 73.68, 76.75, 79.45, 81.15, 82.72, 84.18, 84.95, 85.61, 85.98, 86.30, 86.40, 86.45, 86.60, 86.60, 86.55,
			86.59, 87.01, 87.55, 87.91, 88.18, 88.33, 88.52, 88.95, 89.46, 89.83, 90.10, 90.22, 90.21, 90.05, 89.78, };

		private static readonly double[] DefaultBlackProcessColor = {
			7.67, 7.80,  7.89,  7.94,  7.96,  8.01,  8.07,  8.17,  8.25,  8.29,  8.30,  8.26,  8.20,  8.20,  8.19,  8.16,
			8.12, 8.08,  8.08,  8.15,  8.25,  8.37,  8.51,  8.68,  8.84,  9.02,  9.18,  9.28,  9.39,  9.55,  9.75,};

		private static readonly double[] DefaultCyanProcessColor = {
			33.18,39.67, 46.11, 52.78, 58.71, 63.19, 66.31, 67.98, 67.97, 65.99, 62.06, 55.92, 48.55, 40.7,  32.9,  25.77,
			19.85,16.09, 13.68, 12.2,  11.43, 11.03, 10.98, 11.14, 11.58, 12.36, 13.07, 13.24, 13.07, 12.66, 11.98, };

		private static readonly double[] DefaultMagentaProcessColor = {
			19.86, 20.10, 20.54, 21.40, 21.88, 21.32, 20.10, 18.28, 16.26, 14.51, 12.84, 11.17, 9.84,  9.33,  9.02,  8.22,
			7.84,  7.46,  10.93, 23.75, 40.45, 58.50, 74.33, 82.75, 87.10, 89.43, 90.26, 90.69, 90.84, 91.21, 91.69,};

		private static readonly double[] DefaultYellowProcessColor = {
			12.57, 11.68, 11.13, 10.89, 11.04, 11.61, 12.58, 13.06, 16.42, 26.47, 40.52, 58.49, 74.69, 81.7,  85.17, 88.13, 
			89.88, 90.51, 90.62, 90.87, 91.16, 91.73, 92.37, 92.91, 93.39, 93.79, 94.04, 93.94, 93.84, 94.09, 94.61, };

		private const string DEFAULT_LICENSEKEY = "";
		private const string DEFAULT_JOB_NAME = "DefaultJob";
		private const bool DEFAULT_IS_SDF_ON_AFTER_SCAN = false;
		private const bool DEFAULT_IS_SDF_PRINT_START_MODE = false;
		private const bool DEFAULT_IS_SDF_APPEND_MODE = false;
		private const bool DEFAULT_IS_SVF_ON_AFTER_SCAN = false;
		private const bool DEFAULT_SVF_OUTPUT_MANAGED_ZONES_AS_DUDS = false;
		private const bool DEFAULT_IS_TVF_ON_AFTER_SCAN = false;
		private const bool DEFAULT_IS_TVF_TARGET_MODE = false;
		private const bool DEFAULT_IS_CLF_ON_AFTER_SCAN = false;
		private const bool DEFAULT_LAUNCH_CLC_AFTER_TARTOL_CHANGE = true;
		private const bool DEFAULT_IS_CONTINUOUS_MEASUREMENT_ON = false;
		private const bool DEFAULT_IS_LOGGING_ON = false;
        private const bool DEFAULT_CREATE_PATTERN_REC_TEST_FILES = true;

		/// <summary>
		/// Kept as text because GetVirtualKeyboardType reads a string and converts it to the enum's
		/// integer value.
		/// </summary>
		public const string DEFAULT_KEYBOARD_SETTING = "1";
		public const int DEFAULT_PERFECTING_START_ON_BOTTOM = 1;

	    public const bool DEFAULT_USE_ACTUAL_MODE_FOR_SHEET_REPORT = true;
        public const bool DEFAULT_LAUNCH_EDITOR_TUTORIAL_ON_STARTUP = true;
	    #endregion

		/// <summary>
		/// Both the reader and the default directory come from the factory, so the file's location
		/// and the fallback output directory are decided there. The reader is then kept for the
		/// lifetime of this object.
		/// </summary>
		public ATS2IniFile(INIFileFactory iniFileFactory)
		{
		    iniFileReader = iniFileFactory.CreateINIFile(INI_FILE_NAME);
			_defaultFileWriterDirectory = iniFileFactory.GetDefaultFileWriterDirectory();
		}

        /// <summary>
        /// Exposes the same reader that every method here uses, so writes made through it and
        /// through this class change the same entries.
        /// </summary>
        public IINIFile INIReader
        {
            get { return iniFileReader; }
        }

        /// <summary>
        /// Leaves both fields unset, so a derived type must override any member it calls that would
        /// otherwise read or write the INI file.
        /// </summary>
        protected ATS2IniFile()
        {        
        }
        
		public bool GetIsSVFOnAfterScan()
		{
			return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_SVF_ON_AFTER_SCAN, DEFAULT_IS_SVF_ON_AFTER_SCAN);
		}

	    public bool GetBool(string section, string key, bool defaultValue)
	    {
	        return iniFileReader.GetBool(section, key, defaultValue);
	    }

	    public bool GetSVFOutputManagedZonesAsDuds()
		{
			return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.SVF_OUTPUT_MANAGED_ZONES_AS_DUDS, DEFAULT_SVF_OUTPUT_MANAGED_ZONES_AS_DUDS);
		}

		public void SetIsSVFOnAfterScan(bool value)
		{
			iniFileReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_SVF_ON_AFTER_SCAN, value);
		}

		public bool GetShowTaskBar()
		{
			return iniFileReader.GetBool(Section.UI, Key.SHOW_HIDE_APP_IN_TASKBAR, false);
		}

		public void SetShowTaskBar(bool value)
		{
			iniFileReader.SetBool(Section.UI, Key.SHOW_HIDE_APP_IN_TASKBAR, value);
		}

		public virtual bool GetIsTVFOnAfterScan()
		{
			return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_TVF_ON_AFTER_SCAN, DEFAULT_IS_TVF_ON_AFTER_SCAN);
		}

		public void SetIsTVFOnAfterScan(bool value)
		{
			iniFileReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_TVF_ON_AFTER_SCAN, value);
		}

		/// <summary>
		/// Reads the value as text with "1" as the fallback, then converts it. Text that
		/// Convert.ToInt32 cannot parse or that overflows an int, such as "yes", also yields 1,
		/// while "0" yields 0.
		/// </summary>
		public virtual int GetPerfectingStartOnBottom()
		{
			string intValue = iniFileReader.GetIniValue(Section.PRESS_TYPE, Key.PERFECTING_START_ON_BOTTOM,
				DEFAULT_PERFECTING_START_ON_BOTTOM.ToString());
			int result = DEFAULT_PERFECTING_START_ON_BOTTOM;
			try
			{
				result = Convert.ToInt32(intValue);
			}
			catch
			{
				result = DEFAULT_PERFECTING_START_ON_BOTTOM;
			}
			
			return result;
		}

        /// <summary>
        /// Returns the configured timeout only when it parses to a positive integer: "60" gives 60,
        /// while "0", "-5", unparsable text or any exception from the reader all give 180. A null
        /// value converts to 0 and so also ends at 180.
        /// </summary>
        public int GetDefaultMeasurementTimeOutS()
        {
            try
            {
                var time = Convert.ToInt32(iniFileReader.GetIniValue(Section.DEFAULT, Key.MEASUREMENT_TIMEOUT_S));
                if (time > 0)
                {
                    return time;
                }
            }
            catch
            {}
            return 180;
        }

        /// <summary>
        /// Asks for the value without a fallback and turns any exception from the reader into null,
        /// so callers must treat null as meaning there is no default job.
        /// </summary>
        public String GetDefaultJobToLoad()
		{
			try
			{
                return iniFileReader.GetIniValue(Section.DEFAULT, Key.DEFAULT_JOB);
			}
			catch
			{ }
			return null;
		}

		public String GetDefaultJobName()
		{
		    return GetString(Section.DEFAULT, Key.DEFAULT_JOB_NAME, DEFAULT_JOB_NAME);
		}

		/// <summary>
		/// Both colour bar locations fall back to null when unset, and the matching setters store
		/// the given string unchanged.
		/// </summary>
		public String GetLastColorBarTopLocation()
		{
		    return GetString(Section.DEFAULT, Key.COLORBAR_TOP_SETTING, null);
		}

		public String GetLastColorBarBottomLocation()
		{
			return GetString(Section.DEFAULT, Key.COLORBAR_BOTTOM_SETTING, null);
		}

		public void SetLastColorBarTopLocation(string colorBarTopLocation)
		{
			iniFileReader.SetValue(Section.DEFAULT, Key.COLORBAR_TOP_SETTING, colorBarTopLocation);
		}

		public void SetLastColorBarBottomLocation(string colorBarBottomLocation)
		{
			iniFileReader.SetValue(Section.DEFAULT, Key.COLORBAR_BOTTOM_SETTING, colorBarBottomLocation);
		}

		/// <summary>
		/// Goes through the defaulting GetColor, so an incomplete paper curve in the file is
		/// overwritten with DefaultPaperColor on the first read.
		/// </summary>
		public double[] GetPaperValues()
		{
			return GetColor(Section.DEFAULT, Key.DEFAULT_PAPERVALUES, DefaultPaperColor);
		}

        private bool IsTrue(String strSection, String strKey, bool bDefault)
		{
			return iniFileReader.GetBool(strSection, strKey, bDefault);
		}

		private string GetString(String strSection, String strKey, String strDefault)
		{
			return iniFileReader.GetString(strSection, strKey, strDefault);
		}

		public bool IsSDFPrintOnAfterScan()
		{
            return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.IS_SDF_ON_AFTER_SCAN, DEFAULT_IS_SDF_ON_AFTER_SCAN);
		}

		public void SetSDFPrintOnAfterScan(bool value)
		{
			iniFileReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_SDF_ON_AFTER_SCAN, value);
		}

		public bool IsSDFPrintStartMode()
		{
            return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.IS_SDF_PRINT_START_MODE, DEFAULT_IS_SDF_PRINT_START_MODE);
		}

	    public bool IsSDFAppendMode()
		{
            return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.IS_SDF_APPEND_MODE, DEFAULT_IS_SDF_APPEND_MODE);
		}

		public void SetSDFJobPath(String path)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.SDF_PATH, path);
		}

		public String GetSDFJobPath()
		{
		    return GetString(Section.OUTPUT_FILE_GENERATION, Key.SDF_PATH, null);
		}

		public String GetSDFFileName()
		{
		    return GetString(Section.OUTPUT_FILE_GENERATION, Key.SDF_FILE_NAME, null);
		}

		/// <summary>
		/// Generic pass-throughs that let callers write any section and key, including ones not
		/// named in Key.
		/// </summary>
		public void SetValue(string appName, string keyName, string value)
		{
			iniFileReader.SetValue(appName, keyName, value);
		}
		
		public void SetBool(string section, string key, bool value)
		{
			iniFileReader.SetBool(section, key, value);
		}

        public void SetSDFFileName(String fileName)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.SDF_FILE_NAME, fileName);
		}

        /// <summary>
        /// Unlike the other file-name getters, this one falls back to an empty string rather than
        /// null.
        /// </summary>
        public String GetSDFFileNameLast()
		{
			return iniFileReader.GetString(Section.OUTPUT_FILE_GENERATION, Key.SDF_FILE_NAME_LAST, String.Empty);
		}

        public void SetSDFFileNameLast(String value)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.SDF_FILE_NAME_LAST, value);
		}

		public bool IsSVFPrintOnAfterScan()
		{
		    return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.IS_SVF_ON_AFTER_SCAN, DEFAULT_IS_SVF_ON_AFTER_SCAN);
		}

		public String GetSVFFileDirectory()
		{
            return GetString(Section.OUTPUT_FILE_GENERATION, Key.SVF_FILE_DIR, null);
		}

		public void SetSVFFileDirectory(String fileName)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.SVF_FILE_DIR, fileName);
		}

		public bool IsTVFTargetMode()
		{
			return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_TVF_TARGET_MODE, DEFAULT_IS_TVF_TARGET_MODE);
		}

		public String GetTVFFileDirectory()
		{
		    return GetString(Section.OUTPUT_FILE_GENERATION, Key.TVF_FILE_DIR, null);
		}

		public void SetTVFFileDirectory(String fileName)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.TVF_FILE_DIR, fileName);
		}

		/// <summary>
		/// The UI message flags default to true, so each message is shown until it is explicitly
		/// turned off.
		/// </summary>
		public bool ShowSystemToolConfigurationMessage()
		{
			return IsTrue(Section.UI, Key.SHOW_SYSTEM_TOOL_CONFIG_MESSAGE, true);
		}

		public void SetShowSystemToolConfigurationMessage(bool bValue)
		{
			iniFileReader.SetBool(Section.UI, Key.SHOW_SYSTEM_TOOL_CONFIG_MESSAGE, bValue);
		}

		public bool ShowHandheldMeasurementStartMessage()
		{
			return IsTrue(Section.UI, Key.SHOW_HANDHELD_MEASUREMENT_START_MESSAGE, true);
		}
		
		public void SetShowHandheldMeasurementStartMessage(bool bValue)
		{
			iniFileReader.SetBool(Section.UI, Key.SHOW_HANDHELD_MEASUREMENT_START_MESSAGE, bValue);
		}

        public bool IsLoggingOn()
		{
            return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.IS_LOGGING_ON, DEFAULT_IS_LOGGING_ON);
		}

        public bool CreatePatternRecTestFiles()
        {
            return IsTrue(Section.OUTPUT_FILE_GENERATION, Key.CREATE_PATTERN_REC_TEST_FILES, DEFAULT_CREATE_PATTERN_REC_TEST_FILES);
        }

        /// <summary>
        /// Writes through the INIReader property, which returns the same reader that the other
        /// setters use directly.
        /// </summary>
        public void SetLoggingOn(bool value)
        {
            INIReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_LOGGING_ON, value);
        }

        public bool IsCLFOnAfterScan()
		{
            return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_CLF_ON_AFTER_SCAN, DEFAULT_IS_CLF_ON_AFTER_SCAN);
		}

        public void SetIsCLFOnAfterScan(bool value)
		{
			iniFileReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.IS_CLF_ON_AFTER_SCAN, value);
		}

		public bool LaunchCLCAfterTarTolChange()
        {
            return iniFileReader.GetBool(Section.OUTPUT_FILE_GENERATION, Key.LAUNCH_CLC_AFTER_TARTOL_CHANGE, DEFAULT_LAUNCH_CLC_AFTER_TARTOL_CHANGE);
		}

        public void SetLaunchCLCAfterTarTolChange(bool launchEnabled)
		{
            iniFileReader.SetBool(Section.OUTPUT_FILE_GENERATION, Key.LAUNCH_CLC_AFTER_TARTOL_CHANGE, launchEnabled);
		}

		/// <summary>
		/// When unset, the path is the factory's default writer directory joined to "default.clf"
		/// with a literal backslash; nothing checks that the file exists.
		/// </summary>
		public String GetCLFFileName()
		{
            return GetString(Section.OUTPUT_FILE_GENERATION, Key.CLF_FILE_NAME, _defaultFileWriterDirectory + "\\default.clf");
		}

        public void SetCLFFileName(String fileName)
		{
			iniFileReader.SetValue(Section.OUTPUT_FILE_GENERATION, Key.CLF_FILE_NAME, fileName);
		}

		public bool IsContinuousMeasurementModeOn()
		{
            return iniFileReader.GetBool(Section.DEFAULT, Key.IS_CONTINUOUS_MEASUREMENT_ON, DEFAULT_IS_CONTINUOUS_MEASUREMENT_ON);
		}

		/// <summary>
		/// Reads the INI file on every access instead of caching, so a change made with
		/// SetContinuousMeasurementModeOn shows up on the next read.
		/// </summary>
		public bool CMModeEnabled
		{
			get { return IsContinuousMeasurementModeOn(); }
		}

		public void SetContinuousMeasurementModeOn(bool value)
		{
			iniFileReader.SetBool(Section.DEFAULT, Key.IS_CONTINUOUS_MEASUREMENT_ON, value);
		}

        /// <summary>
        /// Each setter goes through SetColor, which throws unless the array holds exactly 31
        /// values.
        /// </summary>
        public void SetBlackProcessColor(double[] refls)
        {
            SetColor(Section.PROCESS_COLORS, Key.BLACK_PROC_COLOR_PREFIX , refls);
        }
        public void SetCyanProcessColor(double[] refls)
        {
            SetColor(Section.PROCESS_COLORS, Key.CYAN_PROC_COLOR_PREFIX, refls);
        }
        public void SetMagentaProcessColor(double[] refls)
        {
            SetColor(Section.PROCESS_COLORS, Key.MAGENTA_PROC_COLOR_PREFIX, refls);
        }
        public void SetYellowProcessColor(double[] refls)
        {
            SetColor(Section.PROCESS_COLORS, Key.YELLOW_PROC_COLOR_PREFIX, refls);
        }
        /// <summary>
        /// Each getter falls back to its built-in curve, and writes that curve into ProcessColors,
        /// when the stored curve is incomplete or cannot be parsed.
        /// </summary>
        public double[] GetBlackProcessColor()
        {
            return GetColor(Section.PROCESS_COLORS, Key.BLACK_PROC_COLOR_PREFIX, DefaultBlackProcessColor);
        }
        public double[] GetCyanProcessColor()
        {
            return GetColor(Section.PROCESS_COLORS, Key.CYAN_PROC_COLOR_PREFIX, DefaultCyanProcessColor);
        }
        public double[] GetMagentaProcessColor()
        {
            return GetColor(Section.PROCESS_COLORS, Key.MAGENTA_PROC_COLOR_PREFIX, DefaultMagentaProcessColor);
        }
        public double[] GetYellowProcessColor()
        {
            return GetColor(Section.PROCESS_COLORS, Key.YELLOW_PROC_COLOR_PREFIX, DefaultYellowProcessColor);
        }

		/// <summary>
		/// Rejects numbers outside 1 to 16 with a localised ArgumentException. Inkwells 1 to 4
		/// default to the black, cyan, magenta and yellow process curves. Because that fallback is
		/// passed as an argument, the process curve is read, and possibly written back, on every
		/// call even when the inkwell curve already exists.
		/// </summary>
		public double[] GetColorBarInkWellColor(int inkwell)
	    {
          if (inkwell < 1 || inkwell > NUMBER_OF_COLORBAR_INKWELLS)
            {
                throw new ArgumentException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Inkwell out of range [{0}]"), inkwell));
            }

            double[] reflectanceValues;
            switch (inkwell)
            {
                case 1:
                    // Keys are built from the prefix, "-", the inkwell number and "-", and
                    // GetColor appends 0 to 30, so the first key for inkwell 1 is
                    // ColorBarEditorInkWellColor-1-0.
                    reflectanceValues = GetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-", GetBlackProcessColor());
                    break;
                case 2:
                    reflectanceValues = GetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-", GetCyanProcessColor());
                    break;
                case 3:
                    reflectanceValues = GetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-", GetMagentaProcessColor());
                    break;
                case 4:
                    reflectanceValues = GetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-", GetYellowProcessColor());
                    break;
                default:
                    // There is no fallback here: a missing or unparsable value makes the call
                    // throw instead of writing a default.
                    reflectanceValues = GetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-");
                    break;
            }
            return reflectanceValues;
	    }

        /// <summary>
        /// Applies the same range check as the getter and stores under the same "-n-" prefix, so
        /// the getter finds exactly these keys.
        /// </summary>
        public void SetColorBarInkWellColor(int inkwell, double[] refls)
	    {
            if (inkwell < 1 || inkwell > NUMBER_OF_COLORBAR_INKWELLS)
            {
                throw new ArgumentException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Inkwell out of range [{0}]"), inkwell));
            }
			SetColor(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-", refls);
	    }

        public void RemoveColorBarInkWellColor(int inkwell)
	    {
            if (inkwell < 1 || inkwell > NUMBER_OF_COLORBAR_INKWELLS)
            {
                throw new ArgumentException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Inkwell out of range [{0}]"), inkwell));
            }

			// Passes null for each of the 31 keys, the same call StoreTags uses to clear old
			// entries.
			for (int colorIndex = 0; colorIndex < NUMBER_OF_REFLECTANCES; colorIndex++)
			{
				iniFileReader.SetValue(Section.COLORBAREDITOR_INKWELL_COLORS, Key.COLORBAREDITOR_INKWELL_COLOR_PREFIX + "-" + inkwell + "-" + colorIndex, null);
			}
		 
	    }

        /// <summary>
        /// Any exception from the strict read, whether from a missing key or from text that
        /// Double.Parse rejects, leads to writing the whole default curve and returning it. Because
        /// SetColor writes all 31 keys, one bad entry at index 10 also overwrites indices 0 to 9. A
        /// failure while writing is ignored, and the default is still returned.
        /// </summary>
        private double[] GetColor(string sectionName, string keyPrefix, double[] defaultColor)
        {
            try
            {
                return GetColor(sectionName, keyPrefix);    
            }catch(Exception)
            {
                try
                {
                    SetColor(sectionName, keyPrefix, defaultColor);                    
                }
                catch (Exception){ }
                return defaultColor;
            }
            
        }

        /// <summary>
        /// The checks run in this order, so a null array is reported before a null section. Values
        /// are written with double.ToString() and read with Double.Parse, both in the current
        /// culture. A curve written as 69,92 under a comma-decimal culture therefore reads back
        /// correctly only under a culture that accepts that form.
        /// </summary>
        private void SetColor(string sectionName, string keyPrefix, double[] refls)
	    {

            if (refls == null) { throw new ArgumentNullException("refls");  }
            if (sectionName == null) { throw new ArgumentNullException("sectionName"); }
            if (keyPrefix == null) { throw new ArgumentNullException("keyPrefix"); }
            if (refls.Length != NUMBER_OF_REFLECTANCES) { throw new ArgumentException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Array must be of size 31, was {0}."), refls.Length), "refls"); }

			for (int colorIndex = 0; colorIndex < refls.Length; colorIndex++)
           {
               // Each key is the prefix plus the index, for example BlackRefl0 through
               // BlackRefl30.
               iniFileReader.SetValue(sectionName, keyPrefix + colorIndex, refls[colorIndex].ToString());
           }
	    }

        /// <summary>
        /// Reads keys prefix0 to prefix30 in order. At the first key the reader returns as null, it
        /// stops with an ApplicationException whose localised message names the section and key. A
        /// FormatException or OverflowException from Double.Parse passes straight through to the
        /// caller.
        /// </summary>
        private double[] GetColor(string sectionName, string keyPrefix)
        {
            if (sectionName == null)
            {
                throw new ArgumentNullException("sectionName");
            }
            if (keyPrefix == null)
            {
                throw new ArgumentNullException("keyPrefix");
            }
            var colorReflectance = new double[NUMBER_OF_REFLECTANCES];
			for (int colorIndex = 0; colorIndex < colorReflectance.Length; colorIndex++)
            {
                string val = iniFileReader.GetIniValue(sectionName, keyPrefix + colorIndex);
                if (val == null)
                {

                    throw new ApplicationException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Could not read section=[{0}] key=[{1}] from ATSII.ini."), sectionName, keyPrefix + colorIndex));
                }
                colorReflectance[colorIndex] = Double.Parse(val);
            }
            return colorReflectance;
	    }

	    /// <summary>
	    /// Reads from prefix0 upward and stops at the first empty or missing value, so a gap hides
	    /// every later tag. For example, JobTag0 = A, JobTag1 empty and JobTag2 = C returns only A.
	    /// At most 18 tags come back.
	    /// </summary>
	    private ArrayList GetTags(string strKeyPrefix)
		{
			var alTags = new ArrayList();

			for (int i = 0; i < MAX_NUMBER_OF_TAGS; i++)
			{
				string strTag = iniFileReader.GetIniValue(Section.TAGS, strKeyPrefix + i, string.Empty);

				if (string.IsNullOrEmpty(strTag))
				{
					break;
				}
				alTags.Add(strTag);
			}

			return alTags;
		}

		public ArrayList GetJobTags()
		{
	        return GetTags(Key.JOB_TAG_PREFIX);
		}

		public ArrayList GetSheetTags()
		{
		    return GetTags(Key.SHEET_TAG_PREFIX);
		}

		/// <summary>
		/// Falls back to the name of the current culture; a stored name the system does not
		/// recognise makes the CultureInfo constructor throw.
		/// </summary>
		public CultureInfo GetCultureInfo()
		{
			return new CultureInfo(GetString(Section.DEFAULT, Key.CURRENT_CULTURE, CultureInfo.CurrentCulture.Name));
		}

		/// <summary>
		/// Clears all 18 numbered keys before writing, so storing a shorter list leaves no old tags
		/// behind for GetTags to find. Entries that are not strings are written as null because of
		/// the as cast, and GetTags reads back at most 18 entries.
		/// </summary>
		private void StoreTags(string strKeyPrefix, IList alTags)
		{
            if (strKeyPrefix == null)
            {
                throw new ArgumentNullException("strKeyPrefix");
            }

            if (alTags == null)
            {
                throw new ArgumentNullException("alTags");
            }
			// clear old settings
			for (int i = 0; i < MAX_NUMBER_OF_TAGS; i++)
			{
				iniFileReader.SetValue(Section.TAGS, strKeyPrefix + i, null);
			}

			// add new ones
			for (int i = 0; i < alTags.Count; i++)
			{
				iniFileReader.SetValue(Section.TAGS, strKeyPrefix + i, alTags[i] as string);
			}
		}

		public void StoreJobTags(ArrayList alTags)
		{
            StoreTags(Key.JOB_TAG_PREFIX, alTags);
		}

		public void StoreSheetTags(ArrayList alTags)
		{
            StoreTags(Key.SHEET_TAG_PREFIX, alTags);
		}

		/// <summary>
		/// Rejects null with ArgumentNullException, but an empty string is stored as given.
		/// </summary>
		public void StoreLicenseKey(string strLicenseKey)
		{
            if (strLicenseKey == null)
            {
                throw new ArgumentNullException("strLicenseKey");
            }
            iniFileReader.SetValue(Section.DEFAULT, Key.LICENSE_KEY, strLicenseKey);
		}

		public string GetLicenseKey()
		{
			return GetString(Section.DEFAULT, Key.LICENSE_KEY, DEFAULT_LICENSEKEY);
		}

		/// <summary>
		/// Stored as the enum's integer text. Non-numeric text throws FormatException from
		/// Convert.ToInt32, and the cast does not check that the number is a defined EKeyboardType
		/// member.
		/// </summary>
		public EKeyboardType GetVirtualKeyboardType()
		{
			return (EKeyboardType)Convert.ToInt32(GetString(Section.DEFAULT, Key.KEYBOARD_SETTING, DEFAULT_KEYBOARD_SETTING));
		}

		public void SetVirtualKeyBoardType(EKeyboardType keyBoardType)
		{
			iniFileReader.SetValue(Section.DEFAULT, Key.KEYBOARD_SETTING, ((int) keyBoardType).ToString());
		}

        public bool GetUseActualModeForSheetReport()
		{
			return iniFileReader.IsTrue(Section.UI, Key.USE_ACTUAL_MODE_FOR_SHEET_REPORT, DEFAULT_USE_ACTUAL_MODE_FOR_SHEET_REPORT);
		}
		
		public void SetUseActualModeForSheetReport(bool value)
		{
			iniFileReader.SetBool(Section.UI, Key.USE_ACTUAL_MODE_FOR_SHEET_REPORT, value);
		}

        /// <summary>
        /// Returns an empty array when no application is configured, and otherwise exactly one
        /// CustomProcess. When no separate path is stored, the directory part of the application
        /// name is used: tools\post.exe gives tools, and a bare post.exe gives an empty string.
        /// </summary>
        public CustomProcess[] GetCustomProcesses()
        {
			string strFileName = iniFileReader.GetString(Section.DEFAULT, Key.POST_MEASUREMENT_APPLICATION, null);
			if (strFileName == null)
			{
				return new CustomProcess[] { };
			}

			var strFilePath = iniFileReader.GetString(Section.DEFAULT, Key.POST_MEASUREMENT_APPLICATION_PATH, null);
			if (strFilePath == null)
			{
				strFilePath = Path.GetDirectoryName(strFileName);
			}

			return new[]
				{
					new CustomProcess(strFileName, strFilePath)
				};
        }

        /// <summary>
        /// The tutorial flag lives in the Default section and defaults to true; both this getter
        /// and its setter are virtual.
        /// </summary>
        public virtual bool IsLaunchEditorsTutorialOnStartup()
        {
            return IsTrue(Section.DEFAULT, Key.LAUNCH_EDITOR_TUTORIAL_ON_STARTUP, DEFAULT_LAUNCH_EDITOR_TUTORIAL_ON_STARTUP);
        }

        public virtual void SetLaunchEditorsTutorialOnStartup(bool enabled)
	    {
            SetBool(Section.DEFAULT, Key.LAUNCH_EDITOR_TUTORIAL_ON_STARTUP, enabled);
	    }
	}
}
