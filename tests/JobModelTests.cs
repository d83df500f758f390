using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.IniFile;
using ATSIICore;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.Jobs.Exceptions;
using ATSIICore.Notes;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ATSIICore.Util;
using ColorBar;
using JobData;
using NUnit.Framework;
using PressInterface;

namespace ATSIITests
{
    /// <summary>
    /// The job model: a job validated against its own colour settings and turned back into a
    /// project, and the ink key rules a job rests on.
    /// </summary>
    [TestFixture]
    public class JobModelTests
    {
        /// <summary>
        /// Answers the validator's question as told and counts the questions.
        /// </summary>
        private class AnsweringShower : GenericGUI.Shower
        {
            public bool Answer;
            public int Questions;

            public override bool PopupYesNoMessageBox(string message, string caption)
            {
                Questions++;
                return Answer;
            }
        }

        private static ColorData Refls(double dLevel, EIllumObs illumObs)
        {
            double[] darrRefls = new double[31];
            for (int i = 0; i < darrRefls.Length; i++)
            {
                darrRefls[i] = dLevel + i;
            }
            return new ColorData(darrRefls, illumObs, EDensityStatus.STATUS_T);
        }

        /// <summary>
        /// A D50/2 status T job made from a project of our own through ProjectDataSource's
        /// CreateJobFromProject (the in-memory half of making a job), on the first commit's data source
        /// mocks: cyan in well 1, magenta (measured under magentaIllumObs) in well 2, two colour bar
        /// tiers.
        /// </summary>
        private static Job CreateJob(EIllumObs magentaIllumObs)
        {
            ProjectDataSource.ProjectDataSourceTest sources = new ProjectDataSource.ProjectDataSourceTest();
            sources.SetUp();
            sources.m_colorDSMock.m_hashTargets[new ColorKey("Cyan", "Process")] = TargetColor.CreateSolid("Cyan", "Process", Refls(20, EIllumObs.D50_2));
            sources.m_colorDSMock.m_hashTargets[new ColorKey("Magenta", "Process")] = TargetColor.CreateSolid("Magenta", "Process", Refls(30, magentaIllumObs));
            sources.m_colorDSMock.m_hashTargets[new ColorKey("White", "Papers")] = TargetColor.CreatePaper("White", "Papers", Refls(80, EIllumObs.D50_2));
            Project project = new Project(false);
            project.StrPress = "Press 1";
            project.DSheetLength = 700;
            project.StrPaperReflColName = "White";
            project.StrPaperReflLibName = "Papers";
            project.StrColorBarFrontBottom = "Bar A";
            project.StrColorBarFrontTop = "Bar B";
            project.ArrStrFrontInkColorNames[0] = "Cyan";
            project.ArrStrFrontColorLibraryNames[0] = "Process";
            project.ArrStrFrontInkColorNames[1] = "Magenta";
            project.ArrStrFrontColorLibraryNames[1] = "Process";
            project.ArrSelectedForMakeOKStatusesFront[0] = true;
            project.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
            project.dWideToleranceFactorFront = 1.5;
            project.eSheetAlignment = ESheetAlignment.EsheetLay_RIGHT;
            project.dAlignmentOffsetMM = 3;
            project.EIllObs = EIllumObs.D50_2;
            project.EDensityStatus = EDensityStatus.STATUS_T;
            project.Tracker = new AttributeTracker();
            // A spectral IntelliTrax start for the job, then the mode the other tests run in.
            ApplicationOptions.SetApplicationMode(EApplicationMode.SPECTRAL_MODE, false, EApplicationType.INTELLITRAX, false);
            try
            {
                return sources.m_source.CreateJobFromProject(project, "Project 1", sources.m_pressLoaderMock, true, false, true,
                    EApplicationType.INTELLITRAX, new ProjectDataSource.ProjectDataSourceTest.InstrumentOpticsTypeMock());
            }
            finally
            {
                ApplicationOptions.SetApplicationMode(EApplicationMode.DENSITY_MODE, false, EApplicationType.NOT_SET, false);
            }
        }

        /// <summary>
        /// A job whose magenta was measured under another illuminant is validated; the user
        /// answers Yes, so that colour takes the job's settings, and the job turns back into the
        /// project it was made from.
        /// </summary>
        [Test]
        public void ValidatedJob_ConvertsBackToItsProject()
        {
            Job job = CreateJob(EIllumObs.D65_10);
            AnsweringShower shower = new AnsweringShower { Answer = true };

            new JobValidator(shower).Validate(job);

            Assert.AreEqual(1, shower.Questions);
            Assert.AreEqual(EIllumObs.D50_2, job.GetInkWellsInterface().GetInk(2).GetInkColor().GetIllumOBS());

            Project project = new JobToProjectConverter(
                new PressToolGraphOptions(new PressToolOptionsFromIniFile(new TestingINIFileFactory()))).Convert(job);
            Assert.AreEqual("Project 1", project.StrName);
            Assert.AreEqual("PressMock", project.StrPress);
            Assert.AreEqual(700, project.DSheetLength);
            Assert.AreEqual(new[] { "White", "Papers" }, new[] { project.StrPaperReflColName, project.StrPaperReflLibName });
            Assert.AreEqual(new[] { "Cyan", "Magenta", null }, new[] { project.ArrStrFrontInkColorNames[0],
                project.ArrStrFrontInkColorNames[1], project.ArrStrFrontInkColorNames[2] });
            Assert.AreEqual("Process", project.ArrStrFrontColorLibraryNames[1]);
            Assert.AreEqual(new[] { true, false }, new[] { project.ArrSelectedForMakeOKStatusesFront[0],
                project.ArrSelectedForMakeOKStatusesFront[1] });
            Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING, project.EColorBarLocationFront);
            Assert.AreEqual(1.5, project.dWideToleranceFactorFront);
            Assert.AreEqual(ESheetAlignment.EsheetLay_RIGHT, project.eSheetAlignment);
            Assert.AreEqual(3, project.dAlignmentOffsetMM);
            Assert.AreEqual(EIllumObs.D50_2, project.EIllObs);
        }

        /// <summary>
        /// Answering No to a mismatch stops the load and leaves the colour as measured.
        /// </summary>
        [Test]
        public void MismatchAnsweredNo_StopsTheJob()
        {
            Job job = CreateJob(EIllumObs.D65_10);

            Assert.Throws<ExceptionJobValidation>(() => new JobValidator(new AnsweringShower()).Validate(job));
            Assert.AreEqual(EIllumObs.D65_10, job.GetInkWellsInterface().GetInk(2).GetInkColor().GetIllumOBS());
        }

        /// <summary>
        /// Switching a key off on all inks reaches every ink well, the last ones included.
        /// </summary>
        [Test]
        public void SetAllInksEnabled_SwitchesTheKeyOnEveryWell()
        {
            InkWellKeyStatusTracker tracker = new InkWellKeyStatusTracker(4, new InkWellsInterface(1, 16));
            tracker.SetAllInksEnabled(3, false);
            for (int iWell = 1; iWell <= 16; iWell++)
            {
                Assert.IsFalse(tracker.IsEnabled(iWell, 3), "well " + iWell);
                Assert.IsTrue(tracker.IsEnabled(iWell, 2), "well " + iWell);
            }
        }
    }
}
