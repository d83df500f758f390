/*
 * Reads and writes PressTool.ini settings through an IINIFile built by the factory. Each option is
 * a fixed section, key and fallback value, mostly taken from the nested Sections, Keys and
 * Defaults classes. Most members are a single call on the file. A few add logic: clamping the
 * graph count and the vacuum warmup sleep, converting calibration hours and vacuum shutdown
 * minutes, parsing the dot gain factor, and choosing defaults by Belrero or ITX mode. The
 * constructor also hooks the file's library-load event so the BelreroJob OTHER entry is corrected
 * after each load.
 */
using System;
using AlraLio.Utility.IniFile;

namespace ATSIICore.Util
{
    public class PressToolOptionsFromIniFile : IBelreroJobOptions, IPressToolOptions, IMeasurementOptions, IInkShiftOptions, IJobRemoveOptions
    {
        /// <summary>
        /// The only file name this class passes to the factory, in the public constructor.
        /// </summary>
        public static readonly string FILE_NAME = "PressTool.ini";

        /// <summary>
        /// Section names used in the INI file; getters and setters pair one of these with a Keys
        /// entry, though a few members pass the same strings as literals.
        /// </summary>
        public class Sections
        {
            public const String UI = "UI";
            public const String CALCULATIONS = "Calculations";
            /// <summary>
            /// Same text as the literal section name in GetMaximumSheetsAllowedInJobPerSide, which
            /// does not reference this constant.
            /// </summary>
            public const string MEASUREMENT = "Measurement";
            public const string INPUT_SOURCES = "InputSources";
            public const string CALIBRATION = "Calibration";
            public const String BELRERO_JOB = "BelreroJob";
            public const String XY = "XY";
            public const String OVERRIDE_SHEET_ALIGNMENT = "OverrideSheetAlignment";
        }

        /// <summary>
        /// Key names within the sections; changing a value here makes settings already stored under
        /// the old key unreachable through this class.
        /// </summary>
        public class Keys
        {
            public const String VISIBLEGRAPHS = "VisibleGraphs";
            public const String VISIBLECOMPACTGRAPHS = "VisibleCompactGraphs";
            public const String DELTAE = "DeltaE";
            public const String MINUSPAPERDENSITY = "MinusPaperDensity";
            public const String MINUSPAPERHUEERROR = "MinusPaperHueError";
            public const String MINUSPAPERGRAYNESS = "MinusPaperGrayness";
            public const String MINUSPAPERPRINTCONTRAST = "MinusPaperPrintContrast";
            public const String MINUSPAPERGRAYBALANCE = "MinusPaperGrayBalance";
            public const String L_CMC = "L_CMC";
            public const String C_CMC = "C_CMC";
            public const String KL_CIE94 = "Kl_CIE94";
            public const String KC_CIE94 = "KC_CIE94";
            public const String KL_CIE2000 = "Kl_CIE2000";
            public const String KC_CIE2000 = "KC_CIE2000";
            public const String ALWAYS_USE_JOB_PAPER_FOR_CALCULATIONS = "AlwaysUseJobPaperForCalculations";
            public const String COMPENSATION_FACTOR = "CompensationFactorForDotGain";
            public const String ALLOW_NEW_PROJECT_NAME = "AllowNewProjectName";
            /// <summary>
            /// The flip-zones key has no Defaults entry; GetFlipZonesOnPerfecting takes its
            /// fallback from the caller.
            /// </summary>
            public const String FLIP_ZONES_ON_PERFECTING = "FlipZonesOnPerfectingSide";
            public const String SHOW_JDF_JOB_INFO_BUTTON = "ShowJdfJobInfoButton";

            public const String VACUUM_WARMUP_SLEEP_TIME_MS = "VacuumWarmupSleepTimeMS";

            public const String AUTO_VAC_SHUTDOWN = "AutoVacuumShutDownEnabled";
            /// <summary>
            /// Holds minutes; GetAutoVacuumShutdownMilliSeconds multiplies the stored value out to
            /// milliseconds.
            /// </summary>
            public const String AUTO_VAC_SHUTDOWN_MIN = "AutoVacuumShutDownMinutes";

            /// <summary>
            /// No Defaults entry exists for this key; GetInkBumpEnabled picks false or true by job
            /// type.
            /// </summary>
            public const String INK_BUMP_ENABLED = "BumpInkwellsOnNewJob";

            public const String OK_TO_REMOVE_JOB = "OkToRemoveJob";
            
            public const String CALIBRATION_INTERVAL = "CalibrationInterval";
            public const String CALIBRATION_SNOOZE = "CalibrationSnooze";
            public const String STD_LIBRARY = "STD";
            public const String USR_LIBRARY = "USR";
            public const String OTHER_LIBRARY = "OTHER";
            public const String FAILONERROR = "FailOnError";
            public const String ALLOW_USER_SELECTION_FOR_MISSING_INKS = "AllowUserSelectionForMissingInks";
            public const String BELRERO_INBOX_DIR = "BelreroInboxDirectory";
            public const String CALIBRATE_NEW_JOB = "calibrationOnNewJob";
            public const String X1_POSITION = "X1Position";
            public const String X2_POSITION = "X2Position";
            public const String Y1_POSITION = "Y1Position";
            public const String Y2_POSITION = "Y2Position";
            public const String DEFAULT_MANUAL_TRACKING_POSITION = "ManualTrackingPosition";

            public const String IS_RENAMING_HANDHELD_SCAN_ALLOWED = "IsRenamingHandheldScanAllowed";

            /// <summary>
            /// Same text as the literal key in GetMaximumSheetsAllowedInJobPerSide, which does not
            /// reference this constant.
            /// </summary>
            public const String MAX_SHEETS_PER_SIDE_PER_JOB = "MaximumSheetsAllowedInJobPerSide";
        
            public const String GENERATE_PROFILING_STATS_FILE = "GenerateProfilingStatsFile";

            public const string VERIFY_ALIGNMENT_PRODUCTION_MODE = "VerifyCBAlignmentProductionMode";
            public const string VERIFY_ALIGNMENT_MAKEREADY_MODE = "VerifyCBAlignmentMakeReadyMode";

            /// <summary>
            /// These four short key names are read only under the OverrideSheetAlignment section in
            /// the getters shown.
            /// </summary>
            public const String SHEET_ALIGNMENT_OVERRIDE_ENABLED = "IsEnabled";
            public const String SHEET_ALIGNMENT_CENTERED = "IsCentered";
            public const String SHEET_ALIGNMENT_ZONE_OFFSET = "ZoneOffset";
            public const String SHEET_ALIGNMENT_PARTIAL_ZONE_OFFSET = "PartialZoneOffset";

            /// <summary>
            /// Lower-case keys under UI; both warning boxes count as shown while the key is absent.
            /// </summary>
            public const string SHOW_POLARIZATION_WARNING_BOX = "show_polarization_warning_box";
            public const string SHOW_MINUSPAPER_WARNING_BOX = "show_minuspaper_warning_box";
        }
        /// <summary>
        /// Fallback values for missing keys. Many getters pass these, but some pass literals
        /// instead, such as 13 and 0 for the sheet alignment offsets and 0 for the vacuum shutdown
        /// minutes.
        /// </summary>
        public class Defaults
        {
            public const bool USEMINUSPAPER = false;
            public const int VISIBLEGRAPHS = 6;
            public const int VISIBLECOMPACTGRAPHS = 6;
            /// <summary>
            /// static readonly rather than const because it comes from a method call at type
            /// initialization; GetDeltaECalculation reads it as text and converts it back to the
            /// enum.
            /// </summary>
            public static readonly String DELTAE = DeltaECalculationNameConverter.GetDeltaEStringFromEnum(EDeltaECalculation.LABCH);
            public const double DELTAE_L_CMC = 2.0;
            public const double DELTAE_C_CMC = 1.0;
            public const double DELTAE_L_CIE94 = 1.0;
            public const double DELTAE_C_CIE94 = 1.0;
            public const double DELTAE_L_CIE2000 = 1.0;
            public const double DELTAE_C_CIE2000 = 1.0;
            public const double COMPENSATIONFACTOR = 1.0;
            public const bool ALWAYS_USE_JOB_PAPER_FOR_CALCULATIONS = false;
            public const bool ALLOW_NEW_PROJECT_NAME = true;
            /// <summary>
            /// The JDF button default depends on mode: shown for ITX and hidden for Belrero;
            /// GetIsJdfJobInfoButtonShown picks one.
            /// </summary>
            public const bool SHOW_JDF_JOB_INFO_BUTTON_ITX = true;
            public const bool SHOW_JDF_JOB_INFO_BUTTON_BELRERO = false;
            public const bool SHOW_GRAPHS = true;

            /// <summary>
            /// Used as the fallback by IsAutoVacuumShutdownModeEnabled, so shutdown is on while the
            /// key is missing.
            /// </summary>
            public const bool AUTO_VAC_SHUT_DOWN_ON = true;
            public const int AUTO_VAC_SHUT_DOWN = 0;
            public const int AUTO_VAC_SHUT_DOWN_MIN = 0;
            public const int AUTO_VAC_SHUT_DOWN_MAX = 9;

            /// <summary>
            /// Warmup sleep default also depends on mode: 2000 ms for ITX and 0 for Belrero, both
            /// inside the 0..5000 clamp applied by GetVacuumWarmupSleepMS.
            /// </summary>
            public const int VACUUM_WARMUP_SLEEP_TIME_MS_ITX = 2000;
            public const int VACUUM_WARMUP_SLEEP_TIME_MS_BELRERO = 0;
            //The maximum amount, in milliseconds, that the PressTool will sleep
            //before beginning a closed-loop or spectro measurement.  This will
            //apply after bumping the inkwells, before beginning measurements.
            // 0....(5000)<-- max
            public const int VACUUM_WARMUP_SLEEP_TIME_MS_MAX = 5000;

            public const bool OK_TO_REMOVE_JOB = true;

            public const int CALIBRATION_INTERVAL = 24 * 60;         //24hrs  minute interval
            public const int CALIBRATION_INTERVAL_MIN = 1;
            /// <summary>
            /// Read and written unchanged, without conversion, by GetCalSnooze and SetCalSnooze.
            /// </summary>
            public const int CALIBRATION_SNOOZE = 5;        //5 minutes
            public const bool CALIBRATION_NEW_JOB = false;

            public const string DEFAULT_STD_LIBRARY = "";
            public const string DEFAULT_USR_LIBRARY = "";
            public const string DEFAULT_OTHER_LIBRARY = "";
            public const bool FAILONERROR_DEFAULT = false;
            /// <summary>
            /// Read by GetBelreroInboxDirectory under the BelreroJob section despite the
            /// constant's name.
            /// </summary>
            public const string DEFAULT_KOMORIINBOX_DIR = "C:\\Belrero\\kms4\\status";

            public const double X1_POSITION = 0.0;
            public const double X2_POSITION = 500.0;
            public const double Y1_POSITION = 1.5;
            public const double Y2_POSITION = 1.5;
            public const bool DEFAULT_MANUAL_TRACKING_POSITION = false;
            public const bool IS_RENAMING_HANDHELD_SCAN_ALLOWED = false;

            /// <summary>
            /// Equals the literal 300 in GetMaximumSheetsAllowedInJobPerSide; changing one does not
            /// change the other.
            /// </summary>
            public const int MAX_SHEETS_PER_SIDE_PER_JOB_DEFAULT = 300;

            public const bool GENERATE_PROFILING_STATS_FILE = false;

            /// <summary>
            /// Both colorbar alignment checks are on until the key is written as false.
            /// </summary>
            public const bool VERIFY_ALIGNMENT_PRODUCTION_MODE = true;
            public const bool VERIFY_ALIGNMENT_MAKEREADY_MODE = true;
        }

        /// <summary>
        /// Assigned once by the public constructor and never replaced; every read and write goes to
        /// this one file object.
        /// </summary>
        private readonly IINIFile m_iniFile;
        private const String SHOW_SETTING_PREFIX = "Show_"; //prefix for per channel INI settings
        /// <summary>
        /// Upper cap applied only to the full graph count; the compact graph count is returned
        /// uncapped.
        /// </summary>
        private const Int32 MAX_VISIBLE_GRAPHS = 8;

        /// <summary>
        /// A null factory throws NullReferenceException here. The file is stored before the load
        /// handler is attached, and the handler captures m_iniFile.
        /// </summary>
        public PressToolOptionsFromIniFile(INIFileFactory iniFileFactory)
        {
            m_iniFile = iniFileFactory.CreateINIFile(FILE_NAME);
            // Runs on every library load of the INI file, so the correction is reapplied to the
            // BelreroJob OTHER entry each time, not once per construction.
            m_iniFile.IniLibraryLoaded += delegate
            {
                // These literals equal Sections.BELRERO_JOB and Keys.OTHER_LIBRARY, the same entry
                // GetBelreroOTHERLibraryName reads.
                RegistrationMarkCorrector.Correct(m_iniFile, "BelreroJob", "OTHER");
            };
        }

        /// <summary>
        /// m_iniFile stays null here, so any member that a mock does not override throws
        /// NullReferenceException when it touches the file.
        /// </summary>
        protected PressToolOptionsFromIniFile()
        {
            //Don't allow this constructor used.  It's just to support mocking in unit tests.
        }

        /// <summary>
        /// Exposes the underlying file, so callers can read or write keys directly, without this
        /// class's defaults, clamps or conversions.
        /// </summary>
        public IINIFile PressToolIniFile
        {
            get
            {
                return m_iniFile;
            }
        }

        /// <summary>
        /// Delegates to INI.GetBool, not to INI.IsTrue, which several getters call instead.
        /// </summary>
        private bool IsTrue(string strSection, string strKey, bool bDefault)
        {
            return INI.GetBool(strSection, strKey, bDefault);
        }

        /// <summary>
        /// Only the upper bound is applied. A stored 10 returns 8 and a missing key returns the
        /// default 6; smaller values, including zero or negatives, pass through unchanged.
        /// </summary>
        public int GetNumberOfVisibleGraphs()
        {
            return Math.Min(INI.GetInt(Sections.UI, Keys.VISIBLEGRAPHS, Defaults.VISIBLEGRAPHS), MAX_VISIBLE_GRAPHS);
        }

        /// <summary>
        /// Writes a raw string under any section and key; the parameter named defaultValue is
        /// simply the value stored.
        /// </summary>
        public void SetValue(string section, String key, String defaultValue)
        {
            INI.SetValue(section, key, defaultValue);
        }

        /// <summary>
        /// Stores the value without the cap, so writing 10 reads back as 8 through
        /// GetNumberOfVisibleGraphs.
        /// </summary>
        public void SetNumberOfVisibleGraphs(int value)
        {
            INI.SetValue(Sections.UI, Keys.VISIBLEGRAPHS, value.ToString());
        }

        public int GetNumberOfVisibleCompactGraphs()
        {
            return INI.GetInt(Sections.UI, Keys.VISIBLECOMPACTGRAPHS, Defaults.VISIBLECOMPACTGRAPHS);
        }

        public bool GetAllowNewProjectName()
        {
            return INI.IsTrue(Sections.UI, Keys.ALLOW_NEW_PROJECT_NAME, Defaults.ALLOW_NEW_PROJECT_NAME);
        }

        /// <summary>
        /// The caller supplies the fallback, so the default can differ from one call site to
        /// another.
        /// </summary>
        public virtual bool GetFlipZonesOnPerfecting(bool bDefault)
        {
            return INI.IsTrue(Sections.UI, Keys.FLIP_ZONES_ON_PERFECTING, bDefault);
        }

        /// <summary>
        /// Renaming handheld scans is off until the key is set.
        /// </summary>
        public virtual bool GetIsRenamingHandheldScanAllowed()
        {
            return INI.GetBool(Sections.UI, Keys.IS_RENAMING_HANDHELD_SCAN_ALLOWED, Defaults.IS_RENAMING_HANDHELD_SCAN_ALLOWED);
        }

        /// <summary>
        /// isBelrero true falls back to hidden and false to shown; a stored key overrides either.
        /// </summary>
        public bool GetIsJdfJobInfoButtonShown(bool isBelrero)
        {
            bool defaultValue = isBelrero 
                ? Defaults.SHOW_JDF_JOB_INFO_BUTTON_BELRERO
                : Defaults.SHOW_JDF_JOB_INFO_BUTTON_ITX;
            return INI.GetBool(Sections.UI, Keys.SHOW_JDF_JOB_INFO_BUTTON, defaultValue);
        }

        /// <summary>
        /// The override is disabled, and not centered, while its keys are missing.
        /// </summary>
        public bool IsSheetAlignmentOverrideEnabled()
        {
            return IsTrue(Sections.OVERRIDE_SHEET_ALIGNMENT, Keys.SHEET_ALIGNMENT_OVERRIDE_ENABLED, false);
        }

        public bool IsSheetAlignmentCentered()
        {
            return IsTrue(PressToolOptionsFromIniFile.Sections.OVERRIDE_SHEET_ALIGNMENT,
                PressToolOptionsFromIniFile.Keys.SHEET_ALIGNMENT_CENTERED, false);
        }

        /// <summary>
        /// Falls back to the literal 13 when the key is absent; no Defaults constant holds this
        /// value.
        /// </summary>
        public int GetSheetAlignmentZoneOffset()
        {
            return INI.GetInt(Sections.OVERRIDE_SHEET_ALIGNMENT, PressToolOptionsFromIniFile.Keys.SHEET_ALIGNMENT_ZONE_OFFSET, 13);
        }

        public int GetSheetAlignmentPartialZoneOffset()
        {
            return INI.GetInt(Sections.OVERRIDE_SHEET_ALIGNMENT, PressToolOptionsFromIniFile.Keys.SHEET_ALIGNMENT_PARTIAL_ZONE_OFFSET, 0);
        }

        /// <summary>
        /// The key is built from names: attribute ATTRIBUTE_DENSITY gives Show_ATTRIBUTE_DENSITY_
        /// followed by the patch type name. A missing key means the graph is shown.
        /// </summary>
        public Boolean ShowGraphFor(EAttributeType attributeType, ColorBar.EPatchType patchType)
        {
            return INI.IsTrue(Sections.UI, (SHOW_SETTING_PREFIX + attributeType + "_" + patchType), true);
        }

        /// <summary>
        /// Literal key in UI with the same Show_ prefix; defaults to shown.
        /// </summary>
        public Boolean ShowActualDataAverages()
        {
            return INI.IsTrue(Sections.UI, "Show_Actual_Data_Averages", true);
        }

        /// <summary>
        /// Reads the stored name and maps it to the enum through the converter;
        /// SetDeltaECalculation writes the same text form.
        /// </summary>
        public EDeltaECalculation GetDeltaECalculation()
        {
            return DeltaECalculationNameConverter.GetDeltaCalculationFromString(INI.GetString(Sections.CALCULATIONS, Keys.DELTAE, Defaults.DELTAE));
        }

        /// <summary>
        /// Off by default, so the job paper is used only when the key says so.
        /// </summary>
        public bool GetAlwaysUseJobPaperForCalculations()
        {
            return INI.GetBool(Sections.CALCULATIONS, Keys.ALWAYS_USE_JOB_PAPER_FOR_CALCULATIONS, Defaults.ALWAYS_USE_JOB_PAPER_FOR_CALCULATIONS);
        }

        public void SetDeltaECalculation(EDeltaECalculation dECalc)
        {
            var deltaEString = DeltaECalculationNameConverter.GetDeltaEStringFromEnum(dECalc);
            INI.SetValue(Sections.CALCULATIONS, Keys.DELTAE, deltaEString);
        }

        /// <summary>
        /// Private alias for m_iniFile used by most members; the later GetBool and warning-box
        /// members use the field directly, with the same target.
        /// </summary>
        private IINIFile INI
        {
            get
            {
                return m_iniFile;
            }
        }

        /// <summary>
        /// Dispatches to the per-attribute getters; any other attribute type returns false without
        /// reading the file.
        /// </summary>
        public Boolean IsUsingMinusPaperFor(EAttributeType attributeType)
        {
            switch (attributeType)
            {
                case EAttributeType.ATTRIBUTE_DENSITY:
                    return IsUsingMinusPaperForDensity();
                case EAttributeType.ATTRIBUTE_HUE_ERROR:
                    return IsUsingMinusPaperForHueError();
                case EAttributeType.ATTRIBUTE_GRAYNESS:
                    return IsUsingMinusPaperForGrayness();
                case EAttributeType.ATTRIBUTE_PRINT_CONTRAST:
                    return IsUsingMinusPaperForPrintContrast();
                case EAttributeType.ATTRIBUTE_GRAY_BALANCE:
                    return IsUsingMinusPaperForGrayBalance();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every minus-paper flag defaults to false; density and hue error go through GetBool, the
        /// other three through IsTrue.
        /// </summary>
        public Boolean IsUsingMinusPaperForDensity()
        {
            return INI.GetBool(Sections.CALCULATIONS, Keys.MINUSPAPERDENSITY, Defaults.USEMINUSPAPER);
        }

        public bool IsUsingMinusPaperForHueError()
        {
            return INI.GetBool(Sections.CALCULATIONS, Keys.MINUSPAPERHUEERROR, Defaults.USEMINUSPAPER);
        }

        public Boolean IsUsingMinusPaperForGrayness()
        {
            return INI.IsTrue(Sections.CALCULATIONS, Keys.MINUSPAPERGRAYNESS, Defaults.USEMINUSPAPER);
        }

        public Boolean IsUsingMinusPaperForPrintContrast()
        {
            return INI.IsTrue(Sections.CALCULATIONS, Keys.MINUSPAPERPRINTCONTRAST, Defaults.USEMINUSPAPER);
        }

        public Boolean IsUsingMinusPaperForGrayBalance()
        {
            return INI.IsTrue(Sections.CALCULATIONS, Keys.MINUSPAPERGRAYBALANCE, Defaults.USEMINUSPAPER);
        }

        public double GetCompensationFactorForDotGain()
        {
            // The default is turned into text with ToString, so a missing key yields "1", which
            // parses back to 1.0.
            string strCompensationFactor = INI.GetString(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.COMPENSATION_FACTOR, Defaults.COMPENSATIONFACTOR.ToString());
            var compensationFactor = Defaults.COMPENSATIONFACTOR;
            try
            {
                compensationFactor = Convert.ToDouble(strCompensationFactor);
            }
            catch
            {
                compensationFactor = Defaults.COMPENSATIONFACTOR;
            }
            return compensationFactor;
        }

        /// <summary>
        /// The six k-factor getters share the Calculations section; CMC defaults to 2.0 for
        /// lightness and 1.0 for chroma, and every other factor defaults to 1.0.
        /// </summary>
        public double GetKLValueForDeltaECIE94()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.KL_CIE94, Defaults.DELTAE_L_CIE94);
        }

        public double GetKCValueForDeltaECIE94()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.KC_CIE94, Defaults.DELTAE_C_CIE94);
        }

        public double GetKLValueForDeltaECIE2000()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.KL_CIE2000, Defaults.DELTAE_L_CIE2000);
        }

        public double GetKCValueForDeltaECIE2000()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.KC_CIE2000, Defaults.DELTAE_C_CIE2000);
        }

        public double GetKLValueForDeltaECMC()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.L_CMC, Defaults.DELTAE_L_CMC);
        }

        public double GetKCValueForDeltaECMC()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.CALCULATIONS, PressToolOptionsFromIniFile.Keys.C_CMC, Defaults.DELTAE_C_CMC);
        }

        public bool IsAutoVacuumShutdownModeEnabled()
        {
            return IsTrue(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.AUTO_VAC_SHUTDOWN, PressToolOptionsFromIniFile.Defaults.AUTO_VAC_SHUT_DOWN_ON);
        }

        /// <summary>
        /// Writes the same key that IsAutoVacuumShutdownModeEnabled reads.
        /// </summary>
        public void SetAutoVacuumShutdownModeEnabled(bool value)
        {
            INI.SetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.AUTO_VAC_SHUTDOWN, value);
        }

        /// <summary>
        /// Converts stored minutes to milliseconds with int arithmetic: 5 gives 300000 and a
        /// missing key gives 0. Values above 35791 minutes exceed the Int32 range.
        /// </summary>
        public int GetAutoVacuumShutdownMilliSeconds()
        {
            return INI.GetInt(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.AUTO_VAC_SHUTDOWN_MIN, 0) * 60 * 1000;
        }

        /// <summary>
        /// Stores minutes, the unit that GetAutoVacuumShutdownMilliSeconds multiplies out.
        /// </summary>
        public void SetAutoVacuumShutdownMinutes(int value)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.AUTO_VAC_SHUTDOWN_MIN, value);
        }

        public int GetAutoVacuumShutdownMinutes()
        {
            return INI.GetInt(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.AUTO_VAC_SHUTDOWN_MIN, 0);
        }

        public virtual int GetMaximumSheetsAllowedInJobPerSide()
        {
            // This preference can be set in an ini file under the [Measurement] header and the key will be put at the end of the section:
            // MaximumSheetsAllowedInJobPerSide=300
            return INI.GetInt("Measurement", "MaximumSheetsAllowedInJobPerSide", 300);
        }

        /// <summary>
        /// Clamps the value read into 0..5000: -10 gives 0, 6000 gives 5000, and 2000 stays 2000.
        /// The mode only chooses the fallback used when the key is missing or not a number.
        /// </summary>
        public int GetVacuumWarmupSleepMS(bool isBelrero)
        {
            int defaultValue = isBelrero
                                   ? PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_BELRERO
                                   : PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_ITX;
            int itxVacuumWarmupSleepMS = INI.GetInt(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.VACUUM_WARMUP_SLEEP_TIME_MS, defaultValue);
            return Math.Min(PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_MAX, Math.Max(0, itxVacuumWarmupSleepMS));
        }

        public bool GetInkBumpEnabled(bool isBelreroJob)
        {
            // Belrero jobs default to no ink bump, other jobs to bumping; an explicit key
            // overrides both.
            if (isBelreroJob)
            {
                return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.INK_BUMP_ENABLED, false);
            }

            return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.INK_BUMP_ENABLED, true);
        }

        public bool GetOkToRemoveJob()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.OK_TO_REMOVE_JOB,
                               PressToolOptionsFromIniFile.Defaults.OK_TO_REMOVE_JOB);
        }

        /// <summary>
        /// Generating the profiling statistics file is off by default.
        /// </summary>
        public bool GetGenerateProfilingStatisticsFile()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.GENERATE_PROFILING_STATS_FILE,
                               PressToolOptionsFromIniFile.Defaults.GENERATE_PROFILING_STATS_FILE);
        }

        /// <summary>
        /// Paired with SetVerifyColorbarAlignmentInProductionMode, which writes the same key with
        /// SetBool.
        /// </summary>
        public bool GetVerifyColorbarAlignmetInProductionMode()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.VERIFY_ALIGNMENT_PRODUCTION_MODE, PressToolOptionsFromIniFile.Defaults.VERIFY_ALIGNMENT_PRODUCTION_MODE);
        }

        public bool GetVerifyColorbarAlignmetInMakeReadyMode()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.VERIFY_ALIGNMENT_MAKEREADY_MODE, PressToolOptionsFromIniFile.Defaults.VERIFY_ALIGNMENT_MAKEREADY_MODE);
        }
        
        public void SetVerifyColorbarAlignmentInProductionMode(bool isEnabled)
        {
            INI.SetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.VERIFY_ALIGNMENT_PRODUCTION_MODE, isEnabled);
        }
       
        public void SetVerifyColorbarAlignmentInMakeReadyMode(bool isEnabled)
        {
            INI.SetBool(PressToolOptionsFromIniFile.Sections.MEASUREMENT, PressToolOptionsFromIniFile.Keys.VERIFY_ALIGNMENT_MAKEREADY_MODE, isEnabled);
        }

        /// <summary>
        /// Each XY getter pairs by key with the setter below it; the setters hand the double to the
        /// file's SetValue, which decides how it is written as text.
        /// </summary>
        public double GetDefaultX1Position()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.X1_POSITION, PressToolOptionsFromIniFile.Defaults.X1_POSITION);
        }

        public void SetDefaultX1Position(double dValue)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.X1_POSITION, dValue);
        }

        public double GetDefaultX2Position()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.X2_POSITION, PressToolOptionsFromIniFile.Defaults.X2_POSITION);
        }

        public void SetDefaultX2Position(double dValue)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.X2_POSITION, dValue);
        }

        public double GetDefaultY1Position()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.Y1_POSITION, PressToolOptionsFromIniFile.Defaults.Y1_POSITION);
        }

        public void SetDefaultY1Position(double dValue)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.Y1_POSITION, dValue);
        }

        public double GetDefaultY2Position()
        {
            return INI.GetDouble(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.Y2_POSITION, PressToolOptionsFromIniFile.Defaults.Y2_POSITION);
        }

        public void SetDefaultY2Position(double dValue)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.Y2_POSITION, dValue);
        }

        public Boolean GetDefaultManualTrackingPosition()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.XY, PressToolOptionsFromIniFile.Keys.DEFAULT_MANUAL_TRACKING_POSITION, Defaults.DEFAULT_MANUAL_TRACKING_POSITION);
        }

        /// <summary>
        /// Reads from the BelreroJob section, falling back to the directory constant described in
        /// Defaults.
        /// </summary>
        public String GetBelreroInboxDirectory()
        {
            return INI.GetString(PressToolOptionsFromIniFile.Sections.BELRERO_JOB, PressToolOptionsFromIniFile.Keys.BELRERO_INBOX_DIR, PressToolOptionsFromIniFile.Defaults.DEFAULT_KOMORIINBOX_DIR);
        }

        /// <summary>
        /// The three library-name getters read the STD, USR and OTHER keys of BelreroJob; OTHER is
        /// also the entry corrected on each library load.
        /// </summary>
        public String GetBelreroSTDLibraryName()
        {
            return INI.GetString(PressToolOptionsFromIniFile.Sections.BELRERO_JOB, PressToolOptionsFromIniFile.Keys.STD_LIBRARY, PressToolOptionsFromIniFile.Defaults.DEFAULT_STD_LIBRARY);
        }

        public String GetBelreroUSRLibraryName()
        {
            return INI.GetString(PressToolOptionsFromIniFile.Sections.BELRERO_JOB, PressToolOptionsFromIniFile.Keys.USR_LIBRARY, PressToolOptionsFromIniFile.Defaults.DEFAULT_USR_LIBRARY);
        }

        public String GetBelreroOTHERLibraryName()
        {
            return INI.GetString(PressToolOptionsFromIniFile.Sections.BELRERO_JOB, PressToolOptionsFromIniFile.Keys.OTHER_LIBRARY, PressToolOptionsFromIniFile.Defaults.DEFAULT_OTHER_LIBRARY);
        }

        /// <summary>
        /// Goes through INI.IsTrue with default false.
        /// </summary>
        public Boolean GetBelreroFailOnError()
        {
            return INI.IsTrue(PressToolOptionsFromIniFile.Sections.BELRERO_JOB, PressToolOptionsFromIniFile.Keys.FAILONERROR, PressToolOptionsFromIniFile.Defaults.FAILONERROR_DEFAULT);
        }

        /// <summary>
        /// A missing key means the user is not offered a choice for missing inks.
        /// </summary>
        public Boolean AllowUserSelectionOfMissingInks()
        {
            return INI.GetBool(Sections.BELRERO_JOB, Keys.ALLOW_USER_SELECTION_FOR_MISSING_INKS, false);
        }

        /// <summary>
        /// Raw minutes, default 1440; GetCalIntervalHours gives the hour view of the same key.
        /// </summary>
        public int GetCalIntervalMinutes()
        {
            return INI.GetInt(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_INTERVAL, PressToolOptionsFromIniFile.Defaults.CALIBRATION_INTERVAL);
        }

        /// <summary>
        /// Integer division truncates: 1440 gives 24 and 90 gives 1. Anything under 60 minutes,
        /// including zero or negatives, is reported as 1 hour.
        /// </summary>
        public int GetCalIntervalHours()
        {
            var iCalInterval = INI.GetInt(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_INTERVAL, PressToolOptionsFromIniFile.Defaults.CALIBRATION_INTERVAL);
            iCalInterval = iCalInterval / 60;
            if (iCalInterval <= 0)
            {
                return 1;
            }
            return iCalInterval;
        }

        /// <summary>
        /// Stores minutes unchanged; pair it with GetCalIntervalMinutes rather than
        /// GetCalIntervalHours.
        /// </summary>
        public void SetCalIntervalMinutes(int iCalInterval)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_INTERVAL, iCalInterval);
        }

        /// <summary>
        /// Stored in minutes: 2 is stored as 120.
        /// </summary>
        public void SetCalIntervalHours(int iCalInterval)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_INTERVAL, iCalInterval*60);
        }

        public int GetCalSnooze()
        {
            return INI.GetInt(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_SNOOZE, PressToolOptionsFromIniFile.Defaults.CALIBRATION_SNOOZE);
        }

        public void SetCalSnooze(int iCalSnooze)
        {
            INI.SetValue(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATION_SNOOZE, iCalSnooze);
        }

        /// <summary>
        /// Calibrating on a new job is off until the key is set.
        /// </summary>
        public bool GetCalibrationOnNewJob()
        {
            return INI.GetBool(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATE_NEW_JOB, PressToolOptionsFromIniFile.Defaults.CALIBRATION_NEW_JOB);
        }

        public void SetCalibrationOnNewJob(bool value)
        {
            INI.SetBool(PressToolOptionsFromIniFile.Sections.CALIBRATION, PressToolOptionsFromIniFile.Keys.CALIBRATE_NEW_JOB, value);
        }

        /// <summary>
        /// Forwards to GetOkToRemoveJob, so the property and the method always read the same key
        /// and default.
        /// </summary>
        public bool OkToRemoveJob
        {
            get
            {
                return GetOkToRemoveJob();
            }
        }
        
        /// <summary>
        /// Generic accessor with default false, for keys without a dedicated getter.
        /// </summary>
        public bool GetBool(string section, string key)
        {
            return m_iniFile.GetBool(section, key, false);   
        }

        public bool GetBool(string section, string key, bool defaultValue)
        {
            return m_iniFile.GetBool(section, key, defaultValue);
        }

        public void SetBool(string section, string key, bool value)
        {
            m_iniFile.SetBool(section, key, value);
        }

        /// <summary>
        /// Protected, so subclasses can read arbitrary strings with their own default.
        /// </summary>
        protected string GetString(string section, string key, string defaultValue)
        {
            return m_iniFile.GetString(section, key, defaultValue);
        }

        /// <summary>
        /// The box shows until the key is set false, for example by
        /// SetShowPolarizationWarning(false).
        /// </summary>
        public virtual bool ShowPolarizationWarning()
        {
            return m_iniFile.GetBool(
                PressToolOptionsFromIniFile.Sections.UI,
                PressToolOptionsFromIniFile.Keys.SHOW_POLARIZATION_WARNING_BOX,
                true);
        }

        /// <summary>
        /// Reads the key that SetShowMinusPaperSettingsWarning writes; defaults to shown.
        /// </summary>
        public virtual bool GetShowMinusPaperWarning()
        {
            return m_iniFile.GetBool(
                PressToolOptionsFromIniFile.Sections.UI,
                PressToolOptionsFromIniFile.Keys.SHOW_MINUSPAPER_WARNING_BOX,
                true);
        }

        public virtual void SetShowPolarizationWarning(bool show)
        {
            m_iniFile.SetBool(
                PressToolOptionsFromIniFile.Sections.UI,
                PressToolOptionsFromIniFile.Keys.SHOW_POLARIZATION_WARNING_BOX,
                show);
        }

        public virtual void SetShowMinusPaperSettingsWarning(bool show)
        {
            m_iniFile.SetBool(
                PressToolOptionsFromIniFile.Sections.UI,
                PressToolOptionsFromIniFile.Keys.SHOW_MINUSPAPER_WARNING_BOX,
                show);
        }
    }
}
