using System;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using ATSIICore.Inks;
using ATSIICore.Profiling;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;
using PressInterface;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// A job on a press that prints both sides of the sheet: the Job members hold the front, this
    /// class adds the back (its ink wells, colour bars, paper, target colours, key statuses,
    /// tolerance factor, standard, sheet side ID and recognition scan) and the side being worked
    /// on, which starts at the front.
    /// </summary>
    public class JobPerfecting : Job
    {
        private InkWellsInterface m_inkWellsBack;
        private ColorBarDefinition[] m_colorBarDefinitionsBack;
        private InkWellKeyStatusTracker m_inkWellKeyStatusTrackerBack;
        private TargetColor m_tcPaperBack;
        private Dictionary<TPatchSignature, TargetColor> m_targetColorMapBack;
        private int m_iSheetSideIDBack;
        private ToleranceFactor m_wideToleranceFactorBack;
        private EStandardType m_eStandardTypeBack;
        /// <summary>
        /// The constructor takes no back colour bar location, so the back side stays at the gripper
        /// until SetBackSideColorBarLocation is called.
        /// </summary>
        private EColorbarLocation m_eColorbarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
        private bool m_bPaperPatchExistsInColorBarsBack;
        /// <summary>
        /// Created here rather than in the constructor, so GetRecognitionScanHolderBack returns an
        /// object even on a job built by the protected constructor.
        /// </summary>
        private RecognitionScanHolder m_recognitionScanHolderBack = new RecognitionScanHolder();
        /// <summary>
        /// The side being worked on. Only ToggleSheetFrontBack brings it back to the front once
        /// SetSheetToBack has run.
        /// </summary>
        private bool m_bSheetFront = true;

        /// <summary>
        /// For mocks; leaves everything unset.
        /// </summary>
        protected JobPerfecting()
        {
        }

        /// <summary>
        /// The front-side arguments go to Job unchanged. The back-side ones are kept here, and the
        /// base never sees them.
        /// </summary>
        public JobPerfecting(int iJobID, string strProjectName, AttributeTracker attributeTracker,
            InkWellsInterface inkWellsFront, InkWellsInterface inkWellsBack, PressSuperPerfected press,
            double dSheetLength, EDensityStatus eDensityStatus, EIllumObs eIllumObs,
            EDeltaECalculation eDeltaECalculation, bool bUseDensityOnlyWhenOKSheetNotSet, bool bReStateAllSheetOnOK,
            bool bMinusPaper, ColorBarDefinition colorBarFrontBottom, ColorBarDefinition colorBarBackBottom,
            ColorBarDefinition colorBarFrontTop, ColorBarDefinition colorBarBackTop,
            InkWellKeyStatusTracker inkWellKeyStatusTrackerFront, InkWellKeyStatusTracker inkWellKeyStatusTrackerBack,
            TargetColor tcPaperFront, TargetColor tcPaperBack,
            double dLDeltaECMC, double dCDeltaECMC, double dLDeltaECIE94, double dCDeltaECIE94,
            double dLDeltaECIE2000, double dCDeltaECIE2000, EVerbalColorType eVerbalColorType,
            double dCompensationFactorForDotGain, PressSheet pressSheet,
            Dictionary<TPatchSignature, TargetColor> targetColorMapFront,
            Dictionary<TPatchSignature, TargetColor> targetColorMapBack, int iSheetSideIDFront, int iSheetSideIDBack,
            ToleranceFactor wideToleranceFactorFront, ToleranceFactor wideToleranceFactorBack,
            ProfilingTargetItem profilingTarget, ProfilingEnvironmentItem profilingEnvironment,
            ProfilingOptionsItem profilingOptions, bool bDensityOnlyJob, bool bIsPolarized,
            EStandardType eStandardTypeFront, EStandardType eStandardTypeBack,
            bool bVerifyColorbarAlignmentInProductionMode, bool bVerifyColorbarAlignmentInMakeReadyMode,
            ATS2IniFile ats2IniFile)
            : base(iJobID, strProjectName, attributeTracker, inkWellsFront, press, dSheetLength, eDensityStatus,
            eIllumObs, eDeltaECalculation, bUseDensityOnlyWhenOKSheetNotSet, bReStateAllSheetOnOK, bMinusPaper,
            colorBarFrontBottom, colorBarFrontTop, inkWellKeyStatusTrackerFront, tcPaperFront,
            dLDeltaECMC, dCDeltaECMC, dLDeltaECIE94, dCDeltaECIE94, dLDeltaECIE2000, dCDeltaECIE2000,
            eVerbalColorType, dCompensationFactorForDotGain, pressSheet, targetColorMapFront, iSheetSideIDFront,
            wideToleranceFactorFront, profilingTarget, profilingEnvironment, profilingOptions, bDensityOnlyJob,
            bIsPolarized, eStandardTypeFront, bVerifyColorbarAlignmentInProductionMode,
            bVerifyColorbarAlignmentInMakeReadyMode, ats2IniFile)
        {
            m_inkWellsBack = inkWellsBack;
            // Bottom first, then top, the same order the front bars are handed to the base
            // constructor.
            m_colorBarDefinitionsBack = new ColorBarDefinition[] { colorBarBackBottom, colorBarBackTop };
            m_inkWellKeyStatusTrackerBack = inkWellKeyStatusTrackerBack;
            m_tcPaperBack = tcPaperBack;
            m_targetColorMapBack = targetColorMapBack;
            m_iSheetSideIDBack = iSheetSideIDBack;
            m_wideToleranceFactorBack = wideToleranceFactorBack;
            m_eStandardTypeBack = eStandardTypeBack;
        }

        /// <summary>
        /// Always true here, so callers may ask this job for back-side data.
        /// </summary>
        public override bool IsPerfecting()
        {
            return true;
        }

        public override bool IsSheetFront()
        {
            return m_bSheetFront;
        }

        /// <summary>
        /// Sets the state new sheets of the given side get.
        /// </summary>
        public void SetCurrentMode(ESheetState eSheetState, bool bFront)
        {
            // Sets the mode of the named side, whichever side is being worked on.
            m_sheetStateMode.SetCurrentMode(eSheetState, bFront);
        }

        /// <summary>
        /// CurrentSideStandardType follows this flag, so flipping it also switches the standard
        /// reported.
        /// </summary>
        public override void ToggleSheetFrontBack()
        {
            m_bSheetFront = !m_bSheetFront;
        }

        public void SetSheetToBack()
        {
            m_bSheetFront = false;
        }

        /// <summary>
        /// Chooses by the argument, not by the side being worked on. The other bFront overloads
        /// below work the same way.
        /// </summary>
        public InkWellsInterface GetInkWellsInterface(bool bFront)
        {
            return bFront ? GetInkWellsInterface() : m_inkWellsBack;
        }

        public InkWellsInterface GetInkWellsInterfaceBack()
        {
            return m_inkWellsBack;
        }

        public InkWellKeyStatusTracker GetInkWellKeyStatusTracker(bool bFront)
        {
            return bFront ? base.GetInkWellKeyStatusTracker() : m_inkWellKeyStatusTrackerBack;
        }

        public override ColorBarDefinition[] GetColorBarDefinitions(bool bFront)
        {
            return bFront ? GetColorBarDefinitions() : m_colorBarDefinitionsBack;
        }

        public ColorBarDefinition[] GetColorBarDefinitionsBack()
        {
            return m_colorBarDefinitionsBack;
        }

        /// <summary>
        /// Goes through the override of GetColorBarDefinitions(bool) above, so the back count comes
        /// from the back bars.
        /// </summary>
        public uint GetNumberOfColorbars(bool bFront)
        {
            return CountColorBars(GetColorBarDefinitions(bFront));
        }

        public EColorbarLocation GetColorbarLocation(bool bFront)
        {
            return bFront ? GetColorbarLocation() : m_eColorbarLocationBack;
        }

        public EColorbarLocation GetBackSideColorBarLocation()
        {
            return m_eColorbarLocationBack;
        }

        public void SetBackSideColorBarLocation(EColorbarLocation eColorbarLocation)
        {
            m_eColorbarLocationBack = eColorbarLocation;
        }

        public void SetPaperPatchExistsInColorBarsBack(bool bExists)
        {
            m_bPaperPatchExistsInColorBarsBack = bExists;
        }

        public TargetColor GetPaper(bool bFront)
        {
            return bFront ? GetPaperFront() : m_tcPaperBack;
        }

        public override TargetColor GetPaperBack()
        {
            return m_tcPaperBack;
        }

        public string GetPaperColorColorNameBack()
        {
            // Needs a back paper colour. On a job from the protected constructor m_tcPaperBack is
            // null and this throws.
            return m_tcPaperBack.ColorName;
        }

        public string GetPaperColorLibraryNameBack()
        {
            return m_tcPaperBack.ColorGroupName;
        }

        public Dictionary<TPatchSignature, TargetColor> GetTargetColorMap(bool bFront)
        {
            return bFront ? GetTargetColorMap() : m_targetColorMapBack;
        }

        public Dictionary<TPatchSignature, TargetColor> GetTargetColorMapBack()
        {
            return m_targetColorMapBack;
        }

        public ToleranceFactor GetWideToleranceFactor(bool bFront)
        {
            return bFront ? GetWideToleranceFactor() : m_wideToleranceFactorBack;
        }

        /// <summary>
        /// The default settings name one print contrast tint for both sides.
        /// </summary>
        public IValidPrintContrast GetValidPrintContrast(bool bFront)
        {
            return GetValidPrintContrast();
        }

        public EStandardType GetSideStandardType(bool bFront)
        {
            // For the front it uses the base property, not this class's override, because the
            // override calls back into this method and would never end.
            return bFront ? base.CurrentSideStandardType : m_eStandardTypeBack;
        }

        /// <summary>
        /// Follows the side being worked on: the front standard until the sheet is set to the back.
        /// </summary>
        public override EStandardType CurrentSideStandardType
        {
            get { return GetSideStandardType(m_bSheetFront); }
        }

        public RecognitionScanHolder GetRecognitionScanHolderBack()
        {
            return m_recognitionScanHolderBack;
        }

        public override int[] GetSheetSideIDs()
        {
            // Index 0 is the front ID and index 1 the back. Only the first ID the base returns is
            // kept.
            return new int[] { base.GetSheetSideIDs()[0], m_iSheetSideIDBack };
        }

        /// <summary>
        /// The front ID is stored by the base setter, and only the back ID is kept in this class.
        /// </summary>
        public void SetSheetSideID(int iSheetSideID, bool bFront)
        {
            if (bFront)
            {
                SetSheetSideID(iSheetSideID);
            }
            else
            {
                m_iSheetSideIDBack = iSheetSideID;
            }
        }
    }
}
