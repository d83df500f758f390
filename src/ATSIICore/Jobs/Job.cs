using System;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using ATSIICore.Inks;
using ATSIICore.Notes;
using ATSIICore.Profiling;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;
using PressInterface;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// A job in memory: what is printed (the inks in the ink wells, the paper and a target colour
    /// for every patch signature of the colour bars), on which press and sheet, and how colour is
    /// measured and judged (illuminant/observer, density status, delta E formula and weights).
    /// A Job prints one side of the sheet, the front; a JobPerfecting prints both. Getters
    /// without a side give the front.
    /// </summary>
    public class Job : IJobInfo, IJobSheetSide, IJobColorSettings, IPaperRefls, IDeltaEParameters
    {
        private int m_iJobID;
        private string m_strProjectName;
        /// <summary>
        /// Protected fields are set by subclasses as well as by this class.
        /// </summary>
        protected string m_strJobName;
        private AttributeTracker m_attributeTracker;
        private InkWellsInterface m_inkWells;
        private Press m_press;
        private double m_dSheetLength;
        protected EDensityStatus m_densityStatus;
        private EIllumObs m_eIllumObs;
        private bool m_bUseDensityOnlyWhenOKSheetNotSet;
        private bool m_bReStateAllSheetOnOK;
        protected bool m_bMinusPaper;
        private ColorBarDefinition[] m_colorBarDefinitions;
        private InkWellKeyStatusTracker m_inkWellKeyStatusTracker;
        private TargetColor m_tcPaper;
        private DeltaEParameters m_deltaEParameters;
        private EVerbalColorType m_eVerbalColorType;
        private double m_dCompensationFactorForDotGain;
        private PressSheet m_pressSheet;
        private Dictionary<TPatchSignature, TargetColor> m_targetColorMap;
        private int m_iSheetSideID;
        private ToleranceFactor m_wideToleranceFactor;
        private ProfilingTargetItem m_profilingTarget;
        private ProfilingEnvironmentItem m_profilingEnvironment;
        private ProfilingOptionsItem m_profilingOptions;
        private bool m_bDensityOnlyJob;
        private bool m_bIsPolarized;
        private EStandardType m_eStandardType;
        private bool m_bVerifyColorbarAlignmentInProductionMode;
        private bool m_bVerifyColorbarAlignmentInMakeReadyMode;
        private ATS2IniFile m_ats2IniFile;
        private TarTolsWrapper m_tarTolsWrapper;
        /// <summary>
        /// A new job opens its home view on density.
        /// </summary>
        protected EAttributeType m_homeViewAttributeType = EAttributeType.ATTRIBUTE_DENSITY;
        /// <summary>
        /// The front bar sits at the gripper until SetFrontSideColorBarLocation says otherwise.
        /// </summary>
        private EColorbarLocation m_eColorbarLocation = EColorbarLocation.COLORBAR_GRIPPER;
        private bool m_bPaperPatchExistsInColorBars;
        /// <summary>
        /// Field initializers run for the mock constructor too, so the recognition holder and the
        /// notes list are never null.
        /// </summary>
        private RecognitionScanHolder m_recognitionScanHolder = new RecognitionScanHolder();
        private List<Note> m_jobNotes = new List<Note>();
        private SheetsModel m_sheetsModel;
        /// <summary>
        /// With the mock constructor the sheets model and the sheet state mode stay null.
        /// </summary>
        protected SheetStateMode m_sheetStateMode;

        /// <summary>
        /// For mocks; leaves everything unset.
        /// </summary>
        protected Job()
        {
        }

        /// <summary>
        /// A job on the front side only. strProjectName is the name of the job's project; the
        /// job's own name is set with SetJobName.
        /// </summary>
        public Job(int iJobID, string strProjectName, AttributeTracker attributeTracker, InkWellsInterface inkWells,
            Press press, double dSheetLength, EDensityStatus eDensityStatus, EIllumObs eIllumObs,
            EDeltaECalculation eDeltaECalculation, bool bUseDensityOnlyWhenOKSheetNotSet, bool bReStateAllSheetOnOK,
            bool bMinusPaper, ColorBarDefinition colorBarBottom, ColorBarDefinition colorBarTop,
            InkWellKeyStatusTracker inkWellKeyStatusTracker, TargetColor tcPaper,
            double dLDeltaECMC, double dCDeltaECMC, double dLDeltaECIE94, double dCDeltaECIE94,
            double dLDeltaECIE2000, double dCDeltaECIE2000, EVerbalColorType eVerbalColorType,
            double dCompensationFactorForDotGain, PressSheet pressSheet,
            Dictionary<TPatchSignature, TargetColor> targetColorMap, int iSheetSideID, ToleranceFactor wideToleranceFactor,
            ProfilingTargetItem profilingTarget, ProfilingEnvironmentItem profilingEnvironment,
            ProfilingOptionsItem profilingOptions, bool bDensityOnlyJob, bool bIsPolarized, EStandardType eStandardType,
            bool bVerifyColorbarAlignmentInProductionMode, bool bVerifyColorbarAlignmentInMakeReadyMode,
            ATS2IniFile ats2IniFile)
        {
            m_iJobID = iJobID;
            m_strProjectName = strProjectName;
            m_attributeTracker = attributeTracker;
            m_inkWells = inkWells;
            m_press = press;
            m_dSheetLength = dSheetLength;
            m_densityStatus = eDensityStatus;
            m_eIllumObs = eIllumObs;
            m_bUseDensityOnlyWhenOKSheetNotSet = bUseDensityOnlyWhenOKSheetNotSet;
            m_bReStateAllSheetOnOK = bReStateAllSheetOnOK;
            m_bMinusPaper = bMinusPaper;
            // Index 0 is the bottom bar and 1 the top; GetColorBarDefinition, IsTwoTieredColorBar
            // and the counting depend on that order. colorBarTop is null on a one-tier job.
            m_colorBarDefinitions = new ColorBarDefinition[] { colorBarBottom, colorBarTop };
            m_inkWellKeyStatusTracker = inkWellKeyStatusTracker;
            m_tcPaper = tcPaper;
            // The default formula and the L and C weights of CMC, CIE94 and CIE2000 are kept
            // together and read through the getters below.
            m_deltaEParameters = new DeltaEParameters(eDeltaECalculation, dLDeltaECMC, dCDeltaECMC, dLDeltaECIE94,
                dCDeltaECIE94, dLDeltaECIE2000, dCDeltaECIE2000);
            m_eVerbalColorType = eVerbalColorType;
            m_dCompensationFactorForDotGain = dCompensationFactorForDotGain;
            m_pressSheet = pressSheet;
            m_targetColorMap = targetColorMap;
            m_iSheetSideID = iSheetSideID;
            m_wideToleranceFactor = wideToleranceFactor;
            m_profilingTarget = profilingTarget;
            m_profilingEnvironment = profilingEnvironment;
            m_profilingOptions = profilingOptions;
            m_bDensityOnlyJob = bDensityOnlyJob;
            m_bIsPolarized = bIsPolarized;
            m_eStandardType = eStandardType;
            m_bVerifyColorbarAlignmentInProductionMode = bVerifyColorbarAlignmentInProductionMode;
            m_bVerifyColorbarAlignmentInMakeReadyMode = bVerifyColorbarAlignmentInMakeReadyMode;
            m_ats2IniFile = ats2IniFile;
            // Both objects receive the job itself, so they are created last, after every field is
            // assigned.
            m_sheetsModel = new SheetsModel(this, ats2IniFile);
            m_sheetStateMode = new SheetStateMode(this);
        }

        public int JobID
        {
            get { return m_iJobID; }
            // JobID and GetJobID share one field; setting it does not change the sheet side ID.
            set { m_iJobID = value; }
        }

        public int GetJobID()
        {
            return m_iJobID;
        }

        /// <summary>
        /// The name of the job's project.
        /// </summary>
        public string Project
        {
            get { return m_strProjectName; }
            set { m_strProjectName = value; }
        }

        public string GetProjectName()
        {
            return m_strProjectName;
        }

        public string GetJobName()
        {
            return m_strJobName;
        }

        public void SetJobName(string strJobName)
        {
            // The job name is not a constructor argument, so it stays null until this is called.
            m_strJobName = strJobName;
        }

        public virtual Press Press
        {
            get { return m_press; }
        }

        public AttributeTracker GetAttributeTracker()
        {
            return m_attributeTracker;
        }

        public virtual bool DensityOnlyJob
        {
            get { return m_bDensityOnlyJob; }
        }

        public bool IsPolarized
        {
            get { return m_bIsPolarized; }
            set { m_bIsPolarized = value; }
        }

        public virtual bool IsPerfecting()
        {
            // A one-sided job is never perfecting and always on the front.
            return false;
        }

        public virtual bool IsSheetFront()
        {
            return true;
        }

        /// <summary>
        /// A job on one side has no other side to turn to.
        /// </summary>
        public virtual void ToggleSheetFrontBack()
        {
        }

        public double GetSheetLength()
        {
            return m_dSheetLength;
        }

        public PressSheet GetPressSheet()
        {
            return m_pressSheet;
        }

        public void SetPressSheetAlignment(ESheetAlignment eSheetAlignment, double dAlignmentOffsetMM)
        {
            // The PressSheet is the instance given to the constructor, not a copy, so anyone
            // holding it sees the change.
            m_pressSheet.SetPressSheetAlignment(eSheetAlignment, dAlignmentOffsetMM);
        }

        public EDensityStatus GetDensityStatus()
        {
            return m_densityStatus;
        }

        public EIllumObs GetIllumOBS()
        {
            return m_eIllumObs;
        }

        public EDeltaECalculation GetDefaultDeltaECalculation()
        {
            return m_deltaEParameters.GetDefaultDeltaECalculation();
        }

        public double GetLDeltaECMC()
        {
            return m_deltaEParameters.GetLDeltaECMC();
        }

        public double GetCDeltaECMC()
        {
            return m_deltaEParameters.GetCDeltaECMC();
        }

        public double GetLDeltaECIE94()
        {
            return m_deltaEParameters.GetLDeltaECIE94();
        }

        public double GetCDeltaECIE94()
        {
            return m_deltaEParameters.GetCDeltaECIE94();
        }

        public double GetLDeltaECIE2000()
        {
            return m_deltaEParameters.GetLDeltaECIE2000();
        }

        public double GetCDeltaECIE2000()
        {
            return m_deltaEParameters.GetCDeltaECIE2000();
        }

        public EVerbalColorType GetVerbalColorType()
        {
            return m_eVerbalColorType;
        }

        public double GetCompensationFactorForDotGain()
        {
            return m_dCompensationFactorForDotGain;
        }

        public bool UseDensityOnlyWhenOKSheetNotSet()
        {
            return m_bUseDensityOnlyWhenOKSheetNotSet;
        }

        public bool ReStateAllSheetOnOK()
        {
            return m_bReStateAllSheetOnOK;
        }

        public bool UsingMinusPaper()
        {
            return m_bMinusPaper;
        }

        public void SetPaperPatchExistsInColorBars(bool bExists)
        {
            // False until set, so UsePaperBeforeFirstPatch is true on a new job.
            m_bPaperPatchExistsInColorBars = bExists;
        }

        /// <summary>
        /// Without a paper patch in the colour bars the paper is measured before the first patch.
        /// </summary>
        public bool UsePaperBeforeFirstPatch()
        {
            return !m_bPaperPatchExistsInColorBars;
        }

        public InkWellsInterface GetInkWellsInterface()
        {
            return m_inkWells;
        }

        public virtual InkWellKeyStatusTracker GetInkWellKeyStatusTracker()
        {
            return m_inkWellKeyStatusTracker;
        }

        /// <summary>
        /// The bottom (0) or top (1) colour bar; null when the job has none there.
        /// </summary>
        public ColorBarDefinition GetColorBarDefinition(int iTier)
        {
            // An iTier outside 0 and 1 throws IndexOutOfRangeException.
            return m_colorBarDefinitions[iTier];
        }

        /// <summary>
        /// Which tint carries a print contrast: the one the default settings name.
        /// </summary>
        public IValidPrintContrast GetValidPrintContrast()
        {
            // Each call creates a new default-settings source and reads the value again; nothing
            // is cached. A print contrast never stored reads as 0.
            return new ValidPrintContrast(new ATSIICore.DefaultSettings.DefaultSettingsDataSourceFactory().CreateDefaultSettingsDataSource().GetDefaultPrintContrast());
        }

        /// <summary>
        /// Bottom and top colour bar, the top one null on a job with one tier.
        /// </summary>
        public ColorBarDefinition[] GetColorBarDefinitions()
        {
            // The job's own array, not a copy: writing into it changes the job's colour bars.
            return m_colorBarDefinitions;
        }

        public virtual ColorBarDefinition[] GetColorBarDefinitions(bool bFront)
        {
            // bFront is ignored here; on one side both sides share the same bars.
            return m_colorBarDefinitions;
        }

        public bool IsTwoTieredColorBar()
        {
            return m_colorBarDefinitions[1] != null;
        }

        public uint GetNumberOfColorbars()
        {
            // Only non-null bars count, so the result is 0, 1 or 2.
            return CountColorBars(m_colorBarDefinitions);
        }

        protected static uint CountColorBars(ColorBarDefinition[] colorBars)
        {
            uint uiCount = 0;
            foreach (ColorBarDefinition colorBar in colorBars)
            {
                if (colorBar != null)
                {
                    uiCount++;
                }
            }
            return uiCount;
        }

        public EColorbarLocation GetColorbarLocation()
        {
            return m_eColorbarLocation;
        }

        public void SetFrontSideColorBarLocation(EColorbarLocation eColorbarLocation)
        {
            m_eColorbarLocation = eColorbarLocation;
        }

        public RecognitionScanHolder GetRecognitionScanHolder()
        {
            return m_recognitionScanHolder;
        }

        public virtual TargetColor GetPaper()
        {
            // On one side the front and the back paper are the same target colour.
            return m_tcPaper;
        }

        public TargetColor GetPaperFront()
        {
            return m_tcPaper;
        }

        public virtual TargetColor GetPaperBack()
        {
            return m_tcPaper;
        }

        public ColorData GetPaperColorData()
        {
            // Throws NullReferenceException when the job was given no paper target.
            return m_tcPaper.ColorData;
        }

        public string GetPaperColorColorName()
        {
            return m_tcPaper.ColorName;
        }

        public string GetPaperColorLibraryName()
        {
            return m_tcPaper.ColorGroupName;
        }

        /// <summary>
        /// The target colour of every patch signature of the colour bars.
        /// </summary>
        public Dictionary<TPatchSignature, TargetColor> GetTargetColorMap()
        {
            // The map itself, not a copy.
            return m_targetColorMap;
        }

        public ToleranceFactor GetWideToleranceFactor()
        {
            return m_wideToleranceFactor;
        }

        public virtual EStandardType CurrentSideStandardType
        {
            get { return m_eStandardType; }
        }

        public virtual int[] GetSheetSideIDs()
        {
            // One element, because one side has one sheet side.
            return new int[] { m_iSheetSideID };
        }

        public void SetSheetSideID(int iSheetSideID)
        {
            // Changes only the ID that GetSheetSideIDs reports.
            m_iSheetSideID = iSheetSideID;
        }

        /// <summary>
        /// The job's targets and tolerances per colour and attribute; set by whoever makes or loads
        /// the job.
        /// </summary>
        public TarTolsWrapper GetTarTolsWrapper()
        {
            // Null until SetTarTolsWrapper is called.
            return m_tarTolsWrapper;
        }

        public void SetTarTolsWrapper(TarTolsWrapper tarTolsWrapper)
        {
            m_tarTolsWrapper = tarTolsWrapper;
        }

        public ProfilingTargetItem ProfilingTarget
        {
            get { return m_profilingTarget; }
        }

        public ProfilingEnvironmentItem ProfilingEnvironment
        {
            get { return m_profilingEnvironment; }
        }

        public ProfilingOptionsItem ProfilingOptions
        {
            get { return m_profilingOptions; }
        }

        /// <summary>
        /// The job's measured sheets, of both sides.
        /// </summary>
        public virtual SheetsModel GetSheetsModelVisitor()
        {
            return m_sheetsModel;
        }

        /// <summary>
        /// The state new sheets of each side get, which the job's SheetStateController keeps.
        /// </summary>
        public SheetStateMode GetSheetStateMode()
        {
            return m_sheetStateMode;
        }

        /// <summary>
        /// Sets the state new sheets of the current side get.
        /// </summary>
        public void SetCurrentMode(ESheetState eSheetState)
        {
            m_sheetStateMode.SetCurrentMode(eSheetState);
        }

        public void AddJobNote(Note note)
        {
            m_jobNotes.Add(note);
        }

        public Note[] GetJobNotes()
        {
            // A copy: changing the returned array does not add or remove the job's notes.
            return m_jobNotes.ToArray();
        }
    }
}
