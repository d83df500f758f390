using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility.IniFile;
using ATSIICore;
using ATSIICore.Density;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.OutputGenerator;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;
using NUnit.Framework;
using PressInterface;

namespace ATSIITests
{
    /// <summary>
    /// The files written after a scan, for a job of our own with one measured sheet, and the
    /// closed-loop program started after the CLF file.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class OutputFileTests
    {
        private string m_directory;

        [SetUp]
        public void SetUp()
        {
            m_directory = Path.Combine(Path.GetTempPath(), "OutputFileTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_directory);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(m_directory, true);
        }

        private static ColorData Refls(double dLevel)
        {
            double[] darrRefls = new double[31];
            for (int i = 0; i < darrRefls.Length; i++)
            {
                darrRefls[i] = dLevel + i;
            }
            return new ColorData(darrRefls, EIllumObs.D50_2, EDensityStatus.STATUS_T);
        }

        /// <summary>
        /// A one-sided job on a 24-zone press, cyan in well 1 and magenta in well 2, each with its
        /// solid target, and one sheet measured in zones 3 and 4: the solid of well w in zone z is
        /// patch 10z+w at 10z mm, reflectances from 10w %.
        /// </summary>
        private static Job CreateMeasuredJob()
        {
            InkWellsInterface inkWells = new InkWellsInterface(1, 16);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Cyan", "Process", Refls(10))), 1);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Magenta", "Process", Refls(20))), 2);
            Press press = PressFactory.Create("Press 1", "", EPressType.PRESS_NONPERFECTED, 4, 32.5, 32.5, 24, true, false, -1);
            Job job = new Job(7, "Project 1", new AttributeTracker(), inkWells, press, 700, EDensityStatus.STATUS_T,
                EIllumObs.D50_2, EDeltaECalculation.CMC, true, true, true, new ColorBarDefinition(), null,
                new InkWellKeyStatusTracker(24, inkWells), TargetColor.CreatePaper("White", "Papers", Refls(80)),
                2, 1, 1, 1, 1, 1, EVerbalColorType.LCH, 1.2, new PressSheet(ESheetAlignment.EsheetLay_RIGHT, 700, 3),
                new Dictionary<TPatchSignature, TargetColor>(), 11, new ToleranceFactor(1.5), null, null, null,
                false, false, EStandardType.NONE, true, true, new ATS2IniFile(new TestingINIFileFactory()));
            job.SetJobName("Job 1");
            job.SetTarTolsWrapper(new TarTolsWrapper(job, new TarTolFactory(new ToleranceFactor(1), new ToleranceFactor(1), new RetargetContext()), null));
            for (int iWell = 1; iWell <= 2; iWell++)
            {
                Ink ink = inkWells.GetInk(iWell);
                job.GetTarTolsWrapper().AddTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_DENSITY, 1.2 + iWell / 10.0, 0.1, 0.2, EPatchType.SOLID, iWell, true);
                job.GetTarTolsWrapper().AddTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_L, 50, 2, 4, EPatchType.SOLID, iWell, true);
                job.GetTarTolsWrapper().AddTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_A, 10, 2, 4, EPatchType.SOLID, iWell, true);
                job.GetTarTolsWrapper().AddTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_B, -20, 2, 4, EPatchType.SOLID, iWell, true);
                job.GetTargetColorMap().Add(new TPatchSignature(EPatchType.SOLID, iWell, -1, -1, 100, -1, -1),
                    TargetColor.CreateSolid(ink.GetColorName(), ink.GetColorGroupName(), ink.GetInkColor()));
            }
            SheetsModel model = job.GetSheetsModelVisitor();
            model.OnNewMeasurement();
            foreach (int iZone in new int[] { 3, 4 })
            {
                MeasuredColorBarSegment segment = new MeasuredColorBarSegment();
                for (int iWell = 1; iWell <= 2; iWell++)
                {
                    Patch patch = Patch.CreateSolid(iWell, 5.0, 5.0, true, iZone * 10 + iWell);
                    segment.AddPatchMeasured(new PatchMeasured(patch, Refls(10 * iWell), iZone * 10, 5.0, false, iZone));
                }
                model.OnNewZoneEvent(iZone, new MeasuredColorBarSegment[] { segment, null });
            }
            model.OnMeasurementDoneEvent();
            return job;
        }

        /// <summary>
        /// Job > Write output files with ATSII.ini's OutputFileGeneration section set to the
        /// given keys and every file in the test folder; the lines of the file of that kind.
        /// </summary>
        private List<string> WriteOutputFiles(Job job, string strKeys, string strExtension)
        {
            ReadSettings(strKeys);
            ATSII.FrmMain.WriteOutputFiles(job);
            string[] astrFiles = Directory.GetFiles(m_directory, "*" + strExtension);
            Assert.AreEqual(1, astrFiles.Length, strExtension);
            return new List<string>(File.ReadAllLines(astrFiles[0]));
        }

        /// <summary>
        /// The settings the program reads from the test folder, with ATSII.ini's OutputFileGeneration section set to the
        /// given keys, DIR standing for the test folder.
        /// </summary>
        private void ReadSettings(string strKeys)
        {
            File.WriteAllText(Path.Combine(m_directory, "ATSII.ini"), "[OutputFileGeneration]\n" + strKeys.Replace("DIR", m_directory) + "\n");
            ATSII.Program.ReadSettings(new[] { m_directory });
        }

        private static TargetColor Target(Job job, int iWell)
        {
            return job.GetTargetColorMap()[new TPatchSignature(EPatchType.SOLID, iWell, -1, -1, 100, -1, -1)];
        }

        private static string Channel(DENSITYSTRUCT density, EDensityResponse response)
        {
            switch (response)
            {
                case EDensityResponse.CYAN: return "C\t" + FileWriterUtil.FormatDouble(density.c);
                case EDensityResponse.MAGENTA: return "M\t" + FileWriterUtil.FormatDouble(density.m);
                case EDensityResponse.YELLOW: return "Y\t" + FileWriterUtil.FormatDouble(density.y);
                default: return "V\t" + FileWriterUtil.FormatDouble(density.v);
            }
        }

        /// <summary>
        /// The SDF file of the job's sheet: the job header, the sheet's block and one row per
        /// solid with its key, position and density in its target's response.
        /// </summary>
        [Test]
        public void SdfFile_HoldsTheSheetsDensitiesPerKey()
        {
            Job job = CreateMeasuredJob();

            List<string> lines = WriteOutputFiles(job, "IsSDFOnAfterScan=1\nSdfPath=DIR", ".sdf");

            Assert.AreEqual("ProjectName:\tProject 1", lines[1]);
            Assert.AreEqual("DenStatus:\tT", lines[3]);
            Assert.AreEqual("[Sheet 1]", lines[5]);
            Assert.Contains("4\t40\t42\tSOLID\t" + Channel(Refls(20).GetDensity(), Target(job, 2).DensityResponse), lines);
            Assert.AreEqual(4, lines.FindAll(delegate(string s) { return s.Contains("\tSOLID\t"); }).Count);
        }

        /// <summary>
        /// The CLF file: per key of the printed zones, the measured densities and Lab of each
        /// unit's solid, the reference density from its tolerance and its limits.
        /// </summary>
        [Test]
        public void ClfFile_HoldsMeasuredAndReferenceValuesPerKey()
        {
            Job job = CreateMeasuredJob();

            List<string> lines = WriteOutputFiles(job, "IsCLFOnAfterScan=1\nCLFFileName=DIR", ".clf");

            // Its lines end in "\r\r\n", which reads as a line and an empty one.
            lines.RemoveAll(delegate(string s) { return s.Length == 0; });
            int iLab = lines.IndexOf("[LAB vs. keys]");
            CIELABCOORD cyan = Refls(10).GetLab();
            StringAssert.StartsWith(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "3     {0:0.000}  {1:0.000}  {2:0.000}  ", cyan.L, cyan.a, cyan.b), lines[iLab + 2]);
            int iDensity = lines.IndexOf("[Reference Density vs. keys]");
            StringAssert.Contains(Target(job, 1).DensityResponse == EDensityResponse.CYAN ? "0.000  1.300  0.000" : "1.300",
                lines[iDensity + 2]);
            int iLimits = lines.IndexOf("[Limits vs. keys]");
            StringAssert.StartsWith("3     -0.100  0.100  -0.200  0.200  -0.100  0.100  -0.200  0.200  0.000  ", lines[iLimits + 1]);
        }

        /// <summary>
        /// The SVF file: the sheet header and, per measured patch, its key, position, type and
        /// unit, the density difference from its target and its measured Lab.
        /// </summary>
        [Test]
        public void SvfFile_HoldsThePatchesOfTheLatestSheet()
        {
            Job job = CreateMeasuredJob();

            List<string> lines = WriteOutputFiles(job, "IsSVFOnAfterScan=1\nSVFFileName=DIR", ".svf");

            Assert.AreEqual("JobName:\tJob 1", lines[3]);
            Assert.AreEqual("SheetNumber:\t1", lines[4]);
            string strRow = lines.Find(delegate(string s) { return s.StartsWith("31\t3\t30\tSolid\t1\tFALSE\t"); });
            Assert.IsNotNull(strRow);
            CIELABCOORD cyan = Refls(10).GetLab();
            StringAssert.Contains("\t" + FileWriterUtil.FormatDouble(cyan.L) + "\t" + FileWriterUtil.FormatDouble(cyan.a) + "\t", strRow);
        }

        /// <summary>
        /// The TVF setup file: no sheet, and per ink its unit, name and target density from its
        /// tolerance.
        /// </summary>
        [Test]
        public void TvfFile_HoldsTheInkTargets()
        {
            Job job = CreateMeasuredJob();

            List<string> lines = WriteOutputFiles(job, "IsTVFOnAfterScan=1\nTVFFileName=DIR", ".tvf");

            Assert.AreEqual("SheetNumber:\t--", lines[4]);
            Assert.Contains("Mode:\tSetup", lines);
            string strRow = lines.Find(delegate(string s) { return s.StartsWith("2\tMagenta\t"); });
            Assert.IsNotNull(strRow);
            StringAssert.Contains("1.4", strRow);
        }

        /// <summary>
        /// Job > Write output files for a job made by New job with two stored sheets and opened by Open job, with every
        /// file and the closed-loop program on, in the Belrero edition, the one that starts the closed-loop program: the
        /// SDF, SVF, CLF and TVF files are written and the closed-loop program stand-in is started with the " /fb" argument.
        /// </summary>
        [Test]
        public void WriteOutputFiles_OfAnOpenedJob_WritesEveryFileAndStartsTheClosedLoopProgram()
        {
            string strClc = Path.Combine(m_directory, "clc.exe");
            File.Copy(Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../stubs/Hosts/Clc/bin/Debug/net48/clc.exe")), strClc);
            using (ATSII.FrmMain main = JobTests.OpenMainWindow())
            {
                JobTests.OpenJobWithTwoSheets(main);
                ReadSettings("IsSDFOnAfterScan=1\nSdfPath=DIR\nIsSVFOnAfterScan=1\nSVFFileName=DIR\nIsCLFOnAfterScan=1\nCLFFileName=DIR\n"
                    + "IsTVFOnAfterScan=1\nTVFFileName=DIR\nProduceCLCFile=1\nCLCProgram=" + strClc);
                ApplicationOptions.SetApplicationMode(EApplicationMode.DENSITY_MODE, true, EApplicationType.NOT_SET, false);
                try
                {
                    JobTests.ClickJobMenu(main, "&Write output files");
                }
                finally
                {
                    ApplicationOptions.SetApplicationMode(EApplicationMode.DENSITY_MODE, false, EApplicationType.NOT_SET, false);
                }
            }

            foreach (string strExtension in new[] { ".sdf", ".svf", ".clf", ".tvf" })
            {
                Assert.AreEqual(1, Directory.GetFiles(m_directory, "*" + strExtension).Length, strExtension);
            }
            string strLog = Path.Combine(m_directory, "clc.log");
            for (int i = 0; i < 100 && !File.Exists(strLog); i++)
            {
                Thread.Sleep(100);
            }
            StringAssert.EndsWith("\t" + strClc + "\t/fb", File.ReadAllText(strLog).TrimEnd());
        }
    }
}
