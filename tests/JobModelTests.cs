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
        /// A D50/2 status T job on a 24-zone press: cyan in well 1, magenta (measured under
        /// magentaIllumObs) in well 2, two colour bar tiers, two tags.
        /// </summary>
        private static Job CreateJob(EIllumObs magentaIllumObs)
        {
            InkWellsInterface inkWells = new InkWellsInterface(1, 16);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Cyan", "Process", Refls(20, EIllumObs.D50_2))), 1);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Magenta", "Process", Refls(30, magentaIllumObs))), 2);
            inkWells.SetSelectedForMakeOK(new bool[] { true, false });
            ColorBarDefinition bottom = new ColorBarDefinition();
            bottom.Name = "Bar A";
            ColorBarDefinition top = new ColorBarDefinition();
            top.Name = "Bar B";
            Press press = PressFactory.Create("Press 1", "", EPressType.PRESS_NONPERFECTED, 4, 32.5, 32.5, 24, true, false, -1);
            Job job = new Job(7, "Project 1", new AttributeTracker(), inkWells, press, 700, EDensityStatus.STATUS_T,
                EIllumObs.D50_2, EDeltaECalculation.CMC, true, false, true, bottom, top,
                new InkWellKeyStatusTracker(24, inkWells),
                TargetColor.CreatePaper("White", "Papers", Refls(80, EIllumObs.D50_2)),
                2, 1, 1, 1, 1, 1, EVerbalColorType.LCH, 1.2, new PressSheet(ESheetAlignment.EsheetLay_RIGHT, 700, 3),
                new Dictionary<TPatchSignature, TargetColor>(), 11, new ToleranceFactor(1.5), null, null, null,
                false, false, EStandardType.NONE, true, true, new ATS2IniFile(new TestingINIFileFactory()));
            job.SetFrontSideColorBarLocation(EColorbarLocation.COLORBAR_TRAILING);
            job.AddJobNote(new Note("Rush", 1, ENoteType.JobNote));
            job.AddJobNote(new Note("Proofed", 2, ENoteType.JobNote));
            return job;
        }

        /// <summary>
        /// J11: a job whose magenta was measured under another illuminant is validated; the user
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
            Assert.AreEqual("Press 1", project.StrPress);
            Assert.AreEqual(700, project.DSheetLength);
            Assert.AreEqual(new[] { "White", "Papers" }, new[] { project.StrPaperReflColName, project.StrPaperReflLibName });
            Assert.AreEqual(new[] { "Cyan", "Magenta", null }, new[] { project.ArrStrFrontInkColorNames[0],
                project.ArrStrFrontInkColorNames[1], project.ArrStrFrontInkColorNames[2] });
            Assert.AreEqual("Process", project.ArrStrFrontColorLibraryNames[1]);
            Assert.AreEqual(new[] { true, false }, new[] { project.ArrSelectedForMakeOKStatusesFront[0],
                project.ArrSelectedForMakeOKStatusesFront[1] });
            Assert.AreEqual(new[] { "Bar A", "Bar B" }, new[] { project.StrColorBarFrontBottom, project.StrColorBarFrontTop });
            Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING, project.EColorBarLocationFront);
            Assert.AreEqual(new[] { "Rush", "Proofed" }, project.ArrStrTags);
            Assert.AreEqual(1.5, project.dWideToleranceFactorFront);
            Assert.AreEqual(ESheetAlignment.EsheetLay_RIGHT, project.eSheetAlignment);
            Assert.AreEqual(3, project.dAlignmentOffsetMM);
            Assert.AreEqual(EIllumObs.D50_2, project.EIllObs);
            Assert.AreEqual(EDeltaECalculation.CMC, project.EDeltaECalculation);
            Assert.IsTrue(project.bMinusPaper);
            Assert.IsTrue(project.bAssumePaperBeforeFirstPatch);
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
