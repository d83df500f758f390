using System;
using AlraLio.ColorEnumerations;
using ATSIICore;
using ATSIICore.Jobs;
using ATSIICore.Profiling;
using ATSIICore.Util;
using ColorBar;

namespace JobData
{
    /// <summary>
    /// A project: the stored settings a job is made from (its press, sheet, colour bars, paper,
    /// inks, tags and colour settings), and what a job is turned back into to be stored. A plain
    /// holder whose members are public fields, as the data sources read them into with out.
    /// Front values are the top ink wells' side, back values the bottom ink wells' side, which
    /// only perfecting presses print.
    /// </summary>
    [Serializable]
    public class Project
    {
        /// <summary>
        /// Ink wells a side has room for.
        /// </summary>
        public const int NUMBER_OF_INK_WELLS = 16;

        /// <summary>
        /// Tags a project can carry.
        /// </summary>
        public const int NUMBER_OF_TAGS = 18;

        public int iProjectID = -1;
        public int iJobID = -1;
        public string StrName;
        public string StrPress;
        public double DSheetLength;
        public ESheetAlignment eSheetAlignment = ESheetAlignment.ESheetLay_CENTER;
        public double dAlignmentOffsetMM;

        public string StrPaperReflColName;
        public string StrPaperReflLibName;
        public string StrBackPaperReflColName;
        public string StrBackPaperReflLibName;

        public string StrColorBarFrontBottom;
        public string StrColorBarFrontTop;
        public string StrColorBarBackBottom;
        public string StrColorBarBackTop;
        public EColorbarLocation EColorBarLocationFront = EColorbarLocation.COLORBAR_GRIPPER;
        public EColorbarLocation EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
        public EAlignment EColorBarAlignmentFront = EAlignment.AutoAlignment;
        public EAlignment EColorBarAlignmentBack = EAlignment.AutoAlignment;
        public int iSheetSideIDFront = -1;
        public int iSheetSideIDBack = -1;
        public double dWideToleranceFactorFront = 1.0;
        public double dWideToleranceFactorBack = 1.0;

        /// <summary>
        /// One entry an ink well, from the side's first well; null where the well is empty.
        /// </summary>
        public string[] ArrStrFrontInkColorNames = new string[NUMBER_OF_INK_WELLS];
        public string[] ArrStrFrontColorLibraryNames = new string[NUMBER_OF_INK_WELLS];
        public bool[] ArrSelectedForMakeOKStatusesFront = new bool[NUMBER_OF_INK_WELLS];
        public string[] ArrStrBackInkColorNames = new string[NUMBER_OF_INK_WELLS];
        public string[] ArrStrBackColorLibraryNames = new string[NUMBER_OF_INK_WELLS];
        public bool[] ArrSelectedForMakeOKStatusesBack = new bool[NUMBER_OF_INK_WELLS];

        /// <summary>
        /// The note texts of the job's tags; null entries are unused.
        /// </summary>
        public string[] ArrStrTags = new string[NUMBER_OF_TAGS];

        public EIllumObs EIllObs = EIllumObs.D50_2;
        public EDensityStatus EDensityStatus = EDensityStatus.ANSIT;
        public EDeltaECalculation EDeltaECalculation = EDeltaECalculation.CIE_2000;
        public double dLDeltaECMC;
        public double dCDeltaECMC;
        public double dKLDeltaECIE94;
        public double dKCDeltaECIE94;
        public double dKLDeltaECIE2000;
        public double dKCDeltaECIE2000;
        public double dCompensationFactorForDotGain;
        public EVerbalColorType eVerbalColor = EVerbalColorType.LCH;
        public bool bMinusPaper;
        public bool bAssumePaperBeforeFirstPatch;
        public bool BReStateAllSheetOnOk;
        public bool BUseDensityOnlyDuringMakeReady;

        public AttributeTracker Tracker;
        public int iProfilingTargetID = -1;
        public ProfilingEnvironmentItem rProfilingEnvironment;
        public ProfilingOptionsItem rProfilingOptions;

        /// <summary>
        /// A project to be filled from a store or from a job, with its attribute tracker.
        /// </summary>
        public Project(PressToolGraphOptions pressToolGraphOptions)
            : this(true)
        {
        }

        /// <summary>
        /// A project with default settings; without a tracker the caller sets one.
        /// </summary>
        public Project(bool bCreateTracker)
        {
            if (bCreateTracker)
            {
                Tracker = new AttributeTracker();
            }
        }
    }
}
