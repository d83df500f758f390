/*
 * Tests that build a one-sided job, or a bare SheetsModel, and feed it measurements through the
 * calls the scanner path makes: OnNewMeasurement, then OnNewZoneEvent for each zone, then
 * OnMeasurementDoneEvent. They then check what the model, its sheets, the SheetStateController and
 * the IteratorLoaderController report back. Refls, CreateJob and Zone build small synthetic inputs
 * whose numbers can be traced by hand, since patch numbers encode zone and well. The last two
 * tests check averaging arithmetic: zone averages pooled into a sheet average, and per-sheet
 * colour results pooled into one job result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.IniFile;
using ATSIICore;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.Report;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;
using NUnit.Framework;
using PressInterface;

namespace ATSIITests
{
    /// <summary>
    /// The measured sheets of a job in memory, their zones, ink keys,
    /// states, navigation and averages, and a job's colour results pooled over its sheets.
    /// </summary>
    [TestFixture]
    public class SheetTests
    {
        /// <summary>
        /// Builds a 31-value reflectance curve that starts at dLevel and rises by 1 per entry, so
        /// Refls(20) runs from 20 to 50; different levels keep the inks and the paper apart.
        /// </summary>
        internal static ColorData Refls(double dLevel)
        {
            double[] darrRefls = new double[31];
            for (int i = 0; i < darrRefls.Length; i++)
            {
                darrRefls[i] = dLevel + i;
            }
            return new ColorData(darrRefls, EIllumObs.D50_2, EDensityStatus.STATUS_T);
        }

        /// <summary>
        /// A one-sided job on a 24-zone press, cyan in well 1 and magenta in well 2.
        /// </summary>
        internal static Job CreateJob(int iJobID = 7)
        {
            InkWellsInterface inkWells = new InkWellsInterface(1, 16);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Cyan", "Process", Refls(20))), 1);
            inkWells.FillInk(new Ink(TargetColor.CreateSolid("Magenta", "Process", Refls(30))), 2);
            Press press = PressFactory.Create("Press 1", "", EPressType.PRESS_NONPERFECTED, 4, 32.5, 32.5, 24, true, false, -1);
            // Most arguments are fixed settings. The tests below rely on the job ID, the ink
            // wells, the key status tracker built over those wells, and the INI file made by the
            // testing factory.
            return new Job(iJobID, "Project 1", new AttributeTracker(), inkWells, press, 700, EDensityStatus.STATUS_T,
                EIllumObs.D50_2, EDeltaECalculation.CMC, true, true, true, new ColorBarDefinition(), null,
                new InkWellKeyStatusTracker(24, inkWells), TargetColor.CreatePaper("White", "Papers", Refls(80)),
                2, 1, 1, 1, 1, 1, EVerbalColorType.LCH, 1.2, new PressSheet(ESheetAlignment.EsheetLay_RIGHT, 700, 3),
                new Dictionary<TPatchSignature, TargetColor>(), 11, new ToleranceFactor(1.5), null, null, null,
                false, false, EStandardType.NONE, true, true, new ATS2IniFile(new TestingINIFileFactory()));
        }

        /// <summary>
        /// A zone as the scanner hands it on: one segment with a solid of each given ink well,
        /// patch numbers following the zone (zone 3, well 2 is patch 32).
        /// </summary>
        private static MeasuredColorBarSegment[] Zone(int iZoneNumber, params int[] iarrInkWells)
        {
            MeasuredColorBarSegment segment = new MeasuredColorBarSegment();
            foreach (int iInkWell in iarrInkWells)
            {
                // Patch number is zone * 10 + well, so zone 4, well 2 gives 42; the assertions use
                // these numbers to tell which patches survive.
                Patch patch = Patch.CreateSolid(iInkWell, 5.0, 5.0, true, iZoneNumber * 10 + iInkWell);
                // Each well's reflectance level is 10 times its number, so cyan and magenta
                // patches differ.
                segment.AddPatchMeasured(new PatchMeasured(patch, Refls(10 * iInkWell), 0, 5.0, false, iZoneNumber));
            }
            // Only the first segment is filled; the second slot of the pair stays null.
            return new MeasuredColorBarSegment[] { segment, null };
        }

        /// <summary>
        /// Feeds the model a measurement of the given zones, each with cyan and magenta.
        /// </summary>
        private static void Measure(SheetsModel model, params int[] iarrZones)
        {
            // The three calls bracket the zones as one measurement, and their order matters.
            model.OnNewMeasurement();
            foreach (int iZone in iarrZones)
            {
                model.OnNewZoneEvent(iZone, Zone(iZone, 1, 2));
            }
            model.OnMeasurementDoneEvent();
        }

        [Test]
        public void SheetsModel_RecordsTheZonesOfAMeasurementAndTellsListeners()
        {
            Job job = CreateJob();
            SheetsModel model = job.GetSheetsModelVisitor();
            List<string> heard = new List<string>();
            model.eSheetsModelBroadcastSheetAddedDelegate += delegate { heard.Add("added"); };
            model.eSheetsModelBroadcastLoadSheet += delegate(DateTime time, ESheetState state, int iNumber, int iCount)
            {
                heard.Add("sheet " + iNumber + " of " + iCount);
            };
            model.eSheetsModelBroadcastZoneDelegate += delegate(int iZone, MeasuredColorBarSegment[] zone)
            {
                heard.Add("zone " + iZone + ": " + zone[0].Count + " patches");
            };

            // No OnMeasurementDoneEvent here: the sheet already exists and is announced once the
            // first zone has arrived.
            model.OnNewMeasurement();
            model.OnNewZoneEvent(4, Zone(4, 1, 2));
            model.OnNewZoneEvent(3, Zone(3, 1));

            // The sheet-added and load-sheet events come before any zone event, and zones are
            // broadcast in arrival order, 4 before 3.
            CollectionAssert.AreEqual(new[] { "added", "sheet 1 of 1", "zone 4: 2 patches", "zone 3: 1 patches" }, heard);
            Sheet sheet = model.GetSheet(0);
            Assert.AreEqual(1, model.GetNumOfElement());
            // Min and max printed zone follow the zone numbers, not the order in which the zones
            // arrived.
            Assert.AreEqual(3, sheet.GetMinPrintedZone());
            Assert.AreEqual(4, sheet.GetMaxPrintedZone());
            // Index [0] is the first segment, and its second patch is magenta: 4 * 10 + 2 = 42.
            Assert.AreEqual(42, sheet.GetZone(4)[0][1].PatchNumber);
            Assert.IsTrue(sheet.IsReflsAvailable());
            // Three patches in all: two from zone 4 and one from zone 3.
            Assert.AreEqual(3, sheet.GetAllZones()[0].Count);
        }

        /// <summary>
        /// Perfecting in continuous measurement: a front measured after a row that holds only a
        /// back sheet joins that row.
        /// </summary>
        [Test]
        public void ContinuousPerfecting_AFrontJoinsTheBackOnlyRowBeforeIt()
        {
            ATS2IniFile ats2IniFile = new ATS2IniFile(new TestingINIFileFactory());
            ats2IniFile.SetContinuousMeasurementModeOn(true);
            // The side starts on the back; the toggle before the second measurement turns it to
            // the front.
            TargetTests.PerfectingSide side = new TargetTests.PerfectingSide { Front = false };
            SheetsModel model = new SheetsModel(side, ats2IniFile);
            Measure(model, 1);
            side.ToggleSheetFrontBack();
            Measure(model, 1);
            // The front measurement joins the back-only row, so the model still holds one sheet.
            Assert.AreEqual(1, model.GetNumOfElement());
            Assert.AreEqual(1, model.GetSheet(0).GetMinPrintedZone());
        }

        [Test]
        public void SwitchingInkKeysOff_DropsTheirPatchesAndZonesLeftEmpty()
        {
            Job job = CreateJob();
            SheetsModel model = job.GetSheetsModelVisitor();
            model.OnNewMeasurement();
            model.OnNewZoneEvent(1, Zone(1, 1, 2));
            model.OnNewZoneEvent(2, Zone(2, 2));
            model.OnNewZoneEvent(3, Zone(3, 1, 2));
            Sheet sheet = model.GetSheet(0);

            // Magenta (well 2) off at keys 1 and 2: zone 1 keeps its cyan, zone 2 is left empty.
            InkWellKeyStatusTracker tracker = job.GetInkWellKeyStatusTracker();
            // The status array is indexed [well - 1][key - 1]. So status[1][0] and status[1][1]
            // are magenta at keys 1 and 2, giving patches 12 and 22 in the assertions.
            bool[][] status = tracker.GetInkKeyStatus();
            status[1][0] = false;
            status[1][1] = false;
            tracker.SetInkKeyStatus(status);
            // The new status is stored on the tracker first, because the sheet reads it from the
            // tracker.
            sheet.UpdateInMemoryOnKeysOnOffStatusChange(tracker);

            Assert.AreEqual(1, sheet.GetZone(1)[0].Count);
            Assert.AreEqual(11, sheet.GetZone(1)[0][0].PatchNumber);
            // Removed patch numbers are kept per zone, with one list per segment: zone 1, segment
            // 0 lost patch 12.
            CollectionAssert.AreEqual(new[] { 12 }, (ArrayList)((ArrayList)sheet.ToBeDeletedPatchNumbersPerZone[1])[0]);
            CollectionAssert.AreEqual(new[] { 22 }, (ArrayList)((ArrayList)sheet.ToBeDeletedPatchNumbersPerZone[2])[0]);
            // Zone 2 held only magenta, so it is left empty and listed for deletion.
            CollectionAssert.AreEqual(new[] { 2 }, sheet.ToBeDeletedZones);
            Assert.IsFalse(sheet.ZoneExists(2));
            Assert.AreEqual(2, sheet.GetZone(3)[0].Count);
            // Three patches remain: 11 from zone 1, and 31 and 32 from zone 3.
            Assert.AreEqual(3, sheet.GetAllZones()[0].Count);
        }

        [Test]
        public void SheetStateController_MarksTheOKSheetAndChangesModes()
        {
            Job job = CreateJob();
            job.SetCurrentMode(ESheetState.EMakeReady);
            SheetsModel model = job.GetSheetsModelVisitor();
            // The restate-all-on-OK flag comes from the job. Here it leads every sheet to be
            // restated around the OK sheet.
            SheetStateController controller = new SheetStateController(model, job.ReStateAllSheetOnOK(), job.GetSheetStateMode());
            List<ESheetState> modes = new List<ESheetState>();
            controller.eSheetStateModeChanged += modes.Add;
            // All four sheets are measured while the mode is make-ready.
            for (int i = 0; i < 4; i++)
            {
                Measure(model, 1);
                controller.OnNewSheetEvent();
            }

            Assert.IsFalse(controller.HasOKSheet());
            // Index 1 is the second sheet.
            Assert.IsTrue(controller.SetSheetAsOKSheet(1, false));

            // All sheets restated around the OK sheet; new sheets are production now.
            Assert.AreEqual(1, controller.GetOKSheetIndex());
            // Sheets before the OK sheet keep make-ready, and those after it become production.
            CollectionAssert.AreEqual(new[] { ESheetState.EMakeReady, ESheetState.EOKSheet, ESheetState.EProduction, ESheetState.EProduction },
                new[] { model.GetSheet(0).GetState(), model.GetSheet(1).GetState(), model.GetSheet(2).GetState(), model.GetSheet(3).GetState() });
            // Marking the OK sheet raises exactly one mode change, to production.
            CollectionAssert.AreEqual(new[] { ESheetState.EProduction }, modes);
            // The OK sheet cannot be turned back to make-ready.
            Assert.IsFalse(controller.SetSheetAsMakeReady(1));

            controller.SetCurrentModeAsMakeReady();
            Measure(model, 1);
            controller.OnNewSheetEvent();
            // Index 4 is the fifth sheet, measured after the mode was set back, so it is
            // make-ready.
            Assert.AreEqual(ESheetState.EMakeReady, model.GetSheet(4).GetState());
            Assert.AreEqual(ESheetState.EMakeReady, controller.GetCurrentMode());
        }

        /// <summary>
        /// A job run again carries its OK sheet in as imported (index -1); without restating all
        /// sheets, a new OK sheet only turns the previous one back to production.
        /// </summary>
        [Test]
        public void ImportedOKSheet_ComesFirstAndAnOKSheetOnlyRestatesThePreviousOne()
        {
            Job job = CreateJob();
            job.SetCurrentMode(ESheetState.EProduction);
            SheetsModel model = job.GetSheetsModelVisitor();
            Sheet imported = new Sheet(ESheetState.EOKSheet, DateTime.Now, false, "");
            imported.AppendNewZone(7, Zone(7, 1));
            // The imported sheet goes into the model next to the measured sheets, not among them,
            // as the indices below show.
            model.AddImportedOKSheet(imported, true);
            // Passing false means a new OK sheet restates only the previous OK sheet.
            SheetStateController controller = new SheetStateController(model, false, job.GetSheetStateMode());
            for (int i = 0; i < 3; i++)
            {
                Measure(model, 1);
                controller.OnNewSheetEvent();
            }

            Assert.AreEqual(SheetStateController.IMPORTED_OK_SHEET_INDEX, controller.GetOKSheetIndex());
            IteratorLoaderController iterator = new IteratorLoaderController(model);
            // LoadFirst starts at the imported sheet, which sits before model sheet 0 at index -1.
            Assert.IsTrue(iterator.LoadFirst());
            Assert.AreEqual(-1, iterator.GetCurrentIndex());
            Assert.AreSame(imported, iterator.GetCurrentElement());

            // Sheet 0 becomes OK, then goes back to production when sheet 2 is marked. Sheet 1 was
            // measured in production mode and is never touched.
            controller.SetSheetAsOKSheet(0, false);
            controller.SetSheetAsOKSheet(2, false);
            // Marked again, it stays the OK sheet.
            Assert.IsTrue(controller.SetSheetAsOKSheet(2, false));
            CollectionAssert.AreEqual(new[] { ESheetState.EProduction, ESheetState.EProduction, ESheetState.EOKSheet },
                new[] { model.GetSheet(0).GetState(), model.GetSheet(1).GetState(), model.GetSheet(2).GetState() });
            Assert.AreEqual(2, controller.GetOKSheetIndex());
        }

        [Test]
        public void IteratorLoaderController_WalksTheSheets()
        {
            Job job = CreateJob();
            SheetsModel model = job.GetSheetsModelVisitor();
            // Three sheets, printing zones 1–2, 2–4 and 5.
            Measure(model, 1, 2);
            Measure(model, 2, 3, 4);
            Measure(model, 5);
            List<string> loaded = new List<string>();
            model.eSheetLoadEnd += delegate(int iMin, int iMax, bool bEmpty, bool bLast)
            {
                loaded.Add(iMin + "-" + iMax + (bLast ? " last" : ""));
            };

            IteratorLoaderController iterator = new IteratorLoaderController(model);
            // A new iterator starts on the last sheet. Loading that sheet already raises the first
            // "5-5 last" event.
            Assert.AreEqual(2, iterator.GetCurrentIndex());
            Assert.IsFalse(iterator.HasNext());
            Assert.IsTrue(iterator.LoadPrevious());
            Assert.IsTrue(iterator.LoadPrevious());
            // A third step back from index 0 fails and raises no load event.
            Assert.IsFalse(iterator.LoadPrevious());
            Assert.AreEqual(0, iterator.GetCurrentIndex());
            iterator.LoadElement(9);
            // The four events come from the constructor, the two successful LoadPrevious calls and
            // LoadElement(9). Number 9 is past the three sheets, so the last sheet is loaded.
            CollectionAssert.AreEqual(new[] { "5-5 last", "2-4", "1-2", "5-5 last" }, loaded);

            // Deleting the middle sheet shows the one before it.
            iterator.LoadElement(2);
            Assert.IsTrue(iterator.DeleteCurrentElement());
            Assert.AreEqual(0, iterator.GetCurrentIndex());
            Assert.AreEqual(2, iterator.GetNumberOfElement());
            // The sheet printing zone 5 has moved down to index 1.
            Assert.AreEqual(5, model.GetSheet(1).GetMinPrintedZone());
        }

        [Test]
        public void ZoneAndSheetAverages_ComeOutAsTheArithmeticGives()
        {
            Job job = CreateJob();
            SheetsModel model = job.GetSheetsModelVisitor();
            ColorKey cyan = new ColorKey("Cyan", "Process");
            AveragedCalculationItem density = new AveragedCalculationItem(EAttributeType.ATTRIBUTE_DENSITY, cyan);
            density.NewCalculatedZoneEvent(1, new AverageCalculatedValue(1.20));
            // Zone 2 is recorded as having no density value.
            density.NewCalculatedNullZoneEvent(2);
            density.NewCalculatedZoneEvent(3, new AverageCalculatedValue(1.60));
            density.NewCalculatedZoneEvent(4, new AverageCalculatedValue(1.30));
            AveragedCalculationItem lab = new AveragedCalculationItem(EAttributeType.ATTRIBUTE_L, cyan);
            lab.NewCalculatedZoneEvent(1, new AverageCalculatedValue(50, 10, -40, 2));
            lab.NewCalculatedZoneEvent(3, new AverageCalculatedValue(56, 16, -46, 4));

            // The calculation hands its items to the model; the end of the measurement puts them on the sheet.
            model.OnNewMeasurement();
            // The items are handed over after OnNewMeasurement and before the done event, which
            // puts them on the sheet.
            model.SetAveragedCalculationItems(new[] { density, lab });
            foreach (int iZone in new[] { 1, 2, 3, 4 })
            {
                model.OnNewZoneEvent(iZone, Zone(iZone, 1));
            }
            model.OnMeasurementDoneEvent();

            ZoneAverages zoneAverages = model.GetSheet(0).ZoneAverages;
            TColorKeyAndEAttribute densityKey = new TColorKeyAndEAttribute(cyan, EAttributeType.ATTRIBUTE_DENSITY);
            Assert.AreEqual(1.60, ((AverageCalculatedValue)zoneAverages.GetHashtableForZoneNumber(3)[densityKey]).ActualValue.DValue1);
            // Six entries: four density zones, counting the null zone 2, plus two L zones.
            Assert.AreEqual(6, zoneAverages.Count);

            // The sheet average is taken over zones 1 to 4.
            Hashtable sheetAverages = new SheetAverages().GetSheetAverages(zoneAverages, 1, 4);
            TAverageCalculatedValue densityMean = ((AverageCalculatedValue)sheetAverages[densityKey]).ActualValue;
            Assert.AreEqual(EAverageCalculatedValueType.SINGLE_VALUE, densityMean.EValueType);
            // (1.20 + 1.60 + 1.30) / 3 = 1.366667. The null zone 2 is skipped, not counted as
            // zero.
            Assert.AreEqual(1.366667, densityMean.DValue1, 1e-6);
            TAverageCalculatedValue labMean = ((AverageCalculatedValue)sheetAverages[new TColorKeyAndEAttribute(cyan, EAttributeType.ATTRIBUTE_L)]).ActualValue;
            // Each component is averaged on its own: (50 + 56) / 2 = 53, (10 + 16) / 2 = 13, (-40
            // - 46) / 2 = -43, and (2 + 4) / 2 = 3.
            CollectionAssert.AreEqual(new[] { 53.0, 13.0, -43.0, 3.0 }, new[] { labMean.DValue1, labMean.DValue2, labMean.DValue3, labMean.DValue4 });
        }

        [Test]
        public void JobColorResults_PoolPerSheetResultsIntoMeanMinMaxAndDeviation()
        {
            JobColorResults results = new JobColorResults();
            results.AddColorResult(1, "Process", "Cyan", EAttributeType.ATTRIBUTE_DENSITY, 1.0, false, 0.1, 0.2, 1.2);
            results.AddColorResult(1, "Process", "Cyan", EAttributeType.ATTRIBUTE_DENSITY, 1.2, false, 0.1, 0.2, 1.2);
            results.AddColorResult(2, "Process", "Cyan", EAttributeType.ATTRIBUTE_DENSITY, 1.4, true, 0.1, 0.2, 1.4);
            results.AddColorResult(2, "Process", "Magenta", EAttributeType.ATTRIBUTE_DENSITY, 1.6, true, 0.1, 0.2, 1.4);
            results.AddColorResult(2, "Process", "Magenta", EAttributeType.ATTRIBUTE_DOT_GAIN, 14, false, 2, 4, 15);

            ColorKey cyan = new ColorKey("Cyan", "Process");
            // Results are grouped by the first argument, so there are two sheets, 1 and 2.
            Assert.AreEqual(2, results.NumberSheets);
            CollectionAssert.AreEqual(new[] { 1, 2 }, results.SheetNumbers);
            // Sheet 1 holds two cyan density results.
            Assert.AreEqual(2, results.GetJobAttributeColorResultsFor(1, cyan).GetColorResultFor(EAttributeType.ATTRIBUTE_DENSITY).TotalKeys);
            TarTolData cyanTarget = results.GetTargetFor(cyan, EAttributeType.ATTRIBUTE_DENSITY);
            // The cyan targets 1.2, 1.2 and 1.4 average to 1.2667, reported as 1.27.
            Assert.AreEqual(1.27, cyanTarget.Target);
            // The control tolerance is the second of the two tolerance arguments.
            Assert.AreEqual(0.2, cyanTarget.ControlTolerance);

            JobAttributeColorResults job = new JobColorResultsAverager().AverageAttributeResults(results);
            JobColorResult density = job.GetColorResultFor(EAttributeType.ATTRIBUTE_DENSITY);
            // Density is pooled across colours: three cyan results and one magenta give 4.
            Assert.AreEqual(4, density.TotalKeys);
            // The two results passed with true count as out.
            Assert.AreEqual(2, density.KeysOut);
            // (1.0 + 1.2 + 1.4 + 1.6) / 4 = 1.3.
            Assert.AreEqual(1.3, density.AverageValue, 1e-9);
            Assert.AreEqual(1.0, density.MinimumActualValue);
            Assert.AreEqual(1.6, density.MaximumActualValue);
            // The deviations are ±0.1 and ±0.3, whose squares sum to 0.2. That sum is divided by n
            // - 1 = 3, making this the sample standard deviation.
            Assert.AreEqual(Math.Sqrt(0.2 / 3), density.StandardDeviation, 1e-9);
            // Dot gain is pooled apart from density; its single value 14 is its mean.
            Assert.AreEqual(14, job.GetColorResultFor(EAttributeType.ATTRIBUTE_DOT_GAIN).AverageValue);
        }
    }
}
