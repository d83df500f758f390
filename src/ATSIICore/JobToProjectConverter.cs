using System;
using ATSIICore.Jobs;
using ATSIICore.Util;
using ATSIICore.Targets;
using ATSIICore.Inks;
using ATSIICore.Util;
using AlraLio.Utility;
using AlraLio.Utility.DB;
using ProjectLibrary;
using JobData;

namespace ATSIICore
{
    /// <summary>
    /// Builds a JobData.Project from a Job. Perfecting jobs also fill every back-side field; for
    /// other jobs those fields are left as the Project constructor sets them.
    /// </summary>
    public class JobToProjectConverter
    {
        private readonly PressToolGraphOptions _pressToolGraphOptions;

        public JobToProjectConverter(PressToolGraphOptions pressToolGraphOptions)
        {
            _pressToolGraphOptions = pressToolGraphOptions;
        }

        /// <summary>
        /// Converts ATSIICore.Jobs.Job to JobData.Project
        /// </summary>
        /// <param name="job"></param>
        public JobData.Project Convert (ATSIICore.Jobs.Job job) 
        {
            // The graph options passed to the constructor go into every Project this converter
            // builds.
            JobData.Project prj = new JobData.Project(_pressToolGraphOptions);
            prj.StrName = job.Project;
            prj.StrPress = job.Press.GetPressName();
            prj.DSheetLength = job.GetSheetLength();
            
            prj.StrPaperReflLibName = job.GetPaperColorLibraryName();
            prj.StrPaperReflColName = job.GetPaperColorColorName();

            prj.EColorBarLocationFront = job.GetColorbarLocation();

            // Back-side data exists only on JobPerfecting. The casts below depend on this type
            // check.
            if (job is JobPerfecting)
            {
                prj.StrBackPaperReflLibName = (job as JobPerfecting).GetPaperColorLibraryNameBack();
                prj.StrBackPaperReflColName = (job as JobPerfecting).GetPaperColorColorNameBack();
                // The ink names and library names come from the same GetAllInks result in the same
                // order, so index i in both arrays refers to the same ink well.
                prj.ArrStrBackInkColorNames = ExtractColorNamesFromInks(
                    ((JobPerfecting)job).GetInkWellsInterfaceBack().GetAllInks());
                prj.ArrStrBackColorLibraryNames = ExtractColorGroupsFromInks(
                    ((JobPerfecting)job).GetInkWellsInterfaceBack().GetAllInks());
                // Index 0 of the colour bar definitions is always the bottom tier. This throws if
                // the back side has no definitions.
                prj.StrColorBarBackBottom = ((JobPerfecting)job).GetColorBarDefinitionsBack()[0].Name;
                prj.EColorBarAlignmentBack = ((JobPerfecting)job).GetRecognitionScanHolderBack().Alignment;

                // The tier count is read from the job as a whole, so a two-tiered job must have a
                // second back definition at index 1.
                if (job.IsTwoTieredColorBar())
                {
                    prj.StrColorBarBackTop = ((JobPerfecting)job).GetColorBarDefinitionsBack()[1].Name;
                }
                prj.EColorBarLocationBack = ((JobPerfecting)job).GetBackSideColorBarLocation();
            }

            SetWideTolerance(job, prj);
            // The front bottom bar is definition 0. The top bar at index 1 is read only when the
            // job reports two tiers.
            prj.StrColorBarFrontBottom = job.GetColorBarDefinition(0).Name;

            if (job.IsTwoTieredColorBar())
            {
                prj.StrColorBarFrontTop = job.GetColorBarDefinition(1).Name;
            }
            
            prj.dAlignmentOffsetMM = job.GetPressSheet().GetAlignmentOffsetMM();
            prj.eSheetAlignment = job.GetPressSheet().GetPressSheetAlignment();
            prj.EColorBarAlignmentFront = job.GetRecognitionScanHolder().Alignment;
            // Empty ink wells stay null in both arrays. This keeps the arrays the same length as
            // the wells and aligned by well position.
            prj.ArrStrFrontInkColorNames = ExtractColorNamesFromInks(job.GetInkWellsInterface().GetAllInks());
            prj.ArrStrFrontColorLibraryNames = ExtractColorGroupsFromInks(job.GetInkWellsInterface().GetAllInks());
            Notes.Note[] notes = job.GetJobNotes();
            // The array has one tag per job note, in note order. If there are no notes, it is an
            // empty array rather than null.
            prj.ArrStrTags = new string[notes.Length];
            for (int i = 0; i < notes.Length; i++)
            {
                prj.ArrStrTags[i] = notes[i].ToString();
            }
            prj.BReStateAllSheetOnOk = job.ReStateAllSheetOnOK();
            prj.EIllObs = job.GetIllumOBS();
            prj.EDeltaECalculation = job.GetDefaultDeltaECalculation();
            prj.EDensityStatus = job.GetDensityStatus();
            prj.BUseDensityOnlyDuringMakeReady = job.UseDensityOnlyWhenOKSheetNotSet();
            prj.Tracker = job.GetAttributeTracker();
            prj.bAssumePaperBeforeFirstPatch = job.UsePaperBeforeFirstPatch();
            prj.bMinusPaper = job.UsingMinusPaper();
            prj.dLDeltaECMC = job.GetLDeltaECMC();
            prj.dCDeltaECMC = job.GetCDeltaECMC();
            prj.dKLDeltaECIE94 = job.GetLDeltaECIE94();
            prj.dKCDeltaECIE94 = job.GetCDeltaECIE94();
            prj.dKLDeltaECIE2000 = job.GetLDeltaECIE2000();
            prj.dKCDeltaECIE2000 = job.GetCDeltaECIE2000();
            prj.dCompensationFactorForDotGain = job.GetCompensationFactorForDotGain();
            prj.eVerbalColor = job.GetVerbalColorType();
            // When there is no profiling target, the ID is stored as -1.
            prj.iProfilingTargetID = job.ProfilingTarget != null ? job.ProfilingTarget.ID : -1;
            prj.rProfilingEnvironment = job.ProfilingEnvironment;
            prj.rProfilingOptions = job.ProfilingOptions;

            SetMakeOKStatuses(job, prj);

            return prj;
        }

        /// <summary>
        /// A perfecting job sets both the front and back make-OK statuses. Otherwise only the front
        /// is set.
        /// </summary>
        private static void SetMakeOKStatuses(Job job, Project project)
        {
            if (job is JobPerfecting)
            {
                // The argument true selects the front ink wells and false selects the back.
                project.ArrSelectedForMakeOKStatusesFront = ((JobPerfecting) job).GetInkWellsInterface(true).GetSelectedMakeOKInkStatuses();
                project.ArrSelectedForMakeOKStatusesBack = ((JobPerfecting)job).GetInkWellsInterface(false).GetSelectedMakeOKInkStatuses();
            }
            else
            {
                project.ArrSelectedForMakeOKStatusesFront = job.GetInkWellsInterface().GetSelectedMakeOKInkStatuses();
            }
        }

        /// <summary>
        /// The wide tolerance factor is kept separately per side. The argument true means front.
        /// </summary>
        private static void SetWideTolerance(Job job, Project project)
        {
            if (job is JobPerfecting)
            {
                project.dWideToleranceFactorFront = ((JobPerfecting)job).GetWideToleranceFactor(true).GetWideTolerance();
                project.dWideToleranceFactorBack = ((JobPerfecting)job).GetWideToleranceFactor(false).GetWideTolerance();
            }
            else
            {
                project.dWideToleranceFactorFront = job.GetWideToleranceFactor().GetWideTolerance();
            }
        }

        /// <summary>
        /// Returns an array of the same length as inks. Null wells give null entries, so the
        /// positions still line up with the ink wells.
        /// </summary>
        private static string[] ExtractColorGroupsFromInks(Ink[] inks)
        {
            string[] arrStrInkColorGroups = new string[inks.Length];
            for (int i = 0; i < inks.Length; i++)
            {
                if (inks[i] != null)
                {
                    arrStrInkColorGroups[i] = inks[i].GetColorGroupName();
                }
            }
            return arrStrInkColorGroups;

        }

        /// <summary>
        /// Same length and null rules as ExtractColorGroupsFromInks, but this returns the unique
        /// ink names.
        /// </summary>
        private static string[] ExtractColorNamesFromInks(Ink[] inks)
        {
            string[] arrStrInkNames = new string[inks.Length];
            for (int i = 0; i < inks.Length; i++)
            {
                if (inks[i] != null)
                {
                    arrStrInkNames[i] = inks[i].InkUniqueName;
                }
            }
            return arrStrInkNames;
        }
    }
}
