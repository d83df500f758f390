/*
 * NUnit fixture that checks how ATSIICore turns measured colour and default settings into targets
 * and tolerances. The first test feeds a cyan spectrum through TargetColor, DefaultTargetGenerator
 * and local stub settings, then reads back the rounded targets and tolerances. The second widens
 * tolerances by sheet side with TarTolFactory, then switches a retarget between its OK-sheet
 * values and its nominal target by changing the shared PerfectingSide stub part-way through. The
 * last two tests check which attributes each standard lets a user edit, and which standard a sheet
 * side gets. That last check changes the process-wide configuration settings and clears them in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using ATSIICore;
using ATSIICore.DefaultSettings;
using ATSIICore.Inks;
using ATSIICore.Standards;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using AlraLio.ColorEnumerations;
using ColorBar;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Targets and tolerances: a default ink target built from a measured solid, the
    /// run-time tolerance of a patch, and the attributes each standard lets a user edit.
    /// </summary>
    [TestFixture]
    public class TargetTests
    {
        /// <summary>
        /// A cyan ink, 400 to 700 nm every 10 nm, in percent (as in ColorTests: under D50/2 it is
        /// L* 62.288, a* -34.001, b* -43.809, status T cyan density 1.0549).
        /// </summary>
        private static readonly double[] CYAN = new double[]
        {
            35.06, 47.4, 57.32, 64.08, 70.88, 74.9, 76.04, 75.88, 74.97, 72.88, 70.16, 65.07, 58.21, 50.28, 41.13, 31.42,
            22.5, 16.59, 12.62, 10.29, 9.08, 8.34, 8.1, 8.29, 8.98, 10.56, 12.11, 12.81, 12.74, 11.84, 10.14
        };

        [Test]
        public void DefaultInkTargetCarriesTheSolidsDensityLabAndDefaultTolerances()
        {
            // The solid is derived from the spectrum under D50 with status T, and its density
            // response comes out as cyan.
            TargetColor solid = TargetColor.CreateSolid("Cyan", "Test", new ColorData(CYAN, EIllumObs.D50, EDensityStatus.STATUS_T));
            Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_C, solid.DensityResponse);
            // The generator takes its tolerances and tint list from the DefaultSettings stub, and
            // PrintContrastAt75 makes 75 the only tint with a print contrast attribute.
            DefaultTargetGenerator generator = new DefaultTargetGenerator(
                new DefaultTargetFactory(new DefaultSettings(), new PrintContrastAt75()), new TarTolTargetCalculator(1.0), false);

            TargetInk ink = generator.GenerateDefaultTargetInkForTargetColor(solid);

            Assert.AreSame(solid, ink.TargetColor);
            // Targets are the measured values rounded to two decimals: density 1.0549 gives 1.05,
            // L* 62.288 gives 62.29, a* -34.001 gives -34.0 and b* -43.809 gives -43.81.
            Assert.AreEqual(1.05, ink.SolidDensityTarTol.Target);
            Assert.AreEqual(62.29, ink.SolidLTarTol.Target);
            Assert.AreEqual(-34.0, ink.SolidATarTol.Target);
            Assert.AreEqual(-43.81, ink.SolidBTarTol.Target);
            // Density takes 0.05 and 0.1 from the density branch of the stub, and delta E takes 3
            // from the branch for every other attribute.
            Assert.AreEqual(0.05, ink.SolidDensityTarTol.ActionTolerance);
            Assert.AreEqual(0.1, ink.SolidDensityTarTol.ControlTolerance);
            Assert.AreEqual(3, ink.SolidDeltaETarTol.ActionTolerance);
            // Each attribute has its own copy of the default tolerance.
            Assert.AreNotSame(ink.SolidLTarTol, ink.SolidATarTol);

            // The 50 % tint lies between the paper and the solid, and its dot gain target is 15.
            CollectionAssert.AreEqual(new[] { 50, 75 }, ink.TintPercentages);
            // The 50 % tint's density must fall between 0.1 and the solid's 1.05.
            double dTint = ink.GetTintDensityTarTol(50).Target;
            Assert.That(dTint, Is.GreaterThan(0.1).And.LessThan(1.05));
            Assert.AreEqual(15, ink.GetTintDotGainTarTol(50).Target);
            Assert.Greater(ink.GetTintPrintContrastTarTol(75).Target, 0);
            // The stub accepts only tint 75, so tint 50 has no print contrast attribute and asking
            // for one throws.
            Assert.Throws<InvalidAttributeTypeException>(() => ink.GetTintPrintContrastTarTol(50));
        }

        [Test]
        public void TarTolFactoryWidensBySheetSideAndTakesOKSheetTargets()
        {
            PerfectingSide side = new PerfectingSide();
            OKSheetState okSheetState = new OKSheetState(side);
            // The factors 2 and 1 go to the front and back sides, as the assertions below show.
            TarTolFactory factory = new TarTolFactory(new ToleranceFactor(2), new ToleranceFactor(1), new RetargetContext());

            // On the front, a 0.1 action tolerance doubles to 0.2 and a 0.2 control tolerance
            // doubles to give a minimum of -0.4. A solid patch created with an ink well state
            // comes back as a TarTolRetarget.
            TarTol front = factory.CreateTarTol(1.5, 0.1, 0.2, okSheetState, true, ColorBar.EPatchType.SOLID, new OKSheetInkWellState(), 3);
            TarTol back = factory.CreateTarTol(1.5, 0.1, 0.2, okSheetState, false, ColorBar.EPatchType.TINT, null, 0);

            Assert.IsInstanceOf<TarTolRetarget>(front);
            Assert.AreEqual(0.2, front.ActionToleranceMax, 1e-9);
            Assert.AreEqual(-0.4, front.ControlToleranceMin, 1e-9);
            // The back side uses factor 1, so its action tolerance stays at 0.1.
            Assert.AreEqual(0.1, back.ActionToleranceMax, 1e-9);

            IntToObjectMap okValues = new IntToObjectMap();
            okValues.Add(4, new double[] { 1.62 });
            // Key 4 gets an OK value of 1.62. Once the state runs to the OK sheet, key 4 returns
            // 1.62, while key 5 has no entry and falls back to the nominal 1.5.
            front.SetOKTargets(okValues);
            okSheetState.RunToOKSheet();
            Assert.AreEqual(1.62, front.GetTarget(4));
            Assert.AreEqual(1.5, front.GetTarget(5));
            Assert.AreEqual("OK", front.ToString());

            // The back side of a perfecting job keeps running to the numbers.
            side.Front = false;
            // After the side flips to back, key 4 returns the nominal 1.5 again. A plain TarTol
            // prints its target with two decimals.
            Assert.AreEqual(1.5, front.GetTarget(4));
            Assert.AreEqual("1.50", back.ToString());

            // Asking for solid defaults with a TINT patch type raises ApplicationException.
            Assert.Throws<ApplicationException>(() => factory.CreateSolidTarTolWithDefaults(front, okSheetState, true, ColorBar.EPatchType.TINT, null, 3));
        }

        [Test]
        public void EditableTargetsPerStandard()
        {
            EditableTargetDeterminer determiner = new EditableTargetDeterminer(true);

            List<EAttributeType> all = determiner.GetEditableTargets(EStandardType.NONE);
            // With no standard, 23 distinct attributes are editable, and the INVALID and MAX
            // sentinels are left out.
            Assert.AreEqual(23, new HashSet<EAttributeType>(all).Count);
            CollectionAssert.DoesNotContain(all, EAttributeType.ATTRIBUTE_INVALID);
            CollectionAssert.DoesNotContain(all, EAttributeType.ATTRIBUTE_MAX);
            CollectionAssert.AreEquivalent(new[]
            {
                EAttributeType.ATTRIBUTE_DENSITY, EAttributeType.ATTRIBUTE_PRINT_CONTRAST, EAttributeType.ATTRIBUTE_TRAPPING,
                EAttributeType.ATTRIBUTE_HUE_ERROR, EAttributeType.ATTRIBUTE_GRAYNESS, EAttributeType.ATTRIBUTE_COLOR_AT_EQUIVALENT_DENSITY,
                EAttributeType.ATTRIBUTE_VERBAL_COLOR, EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY
            }, determiner.GetEditableTargets(EStandardType.ISO));
            // ISO narrows the list to these eight attributes and does not allow an update scan.
            Assert.IsFalse(determiner.IsUpdateScanAllowed(EStandardType.ISO));
        }

        /// <summary>
        /// A sheet side follows a standard when every ink its colour bar prints does and the
        /// edition has it: the fully licensed settings (mock) do, the unlicensed EasyTrax does not.
        /// </summary>
        [Test]
        public void SheetSideStandardIsTheOneItsInksShareWhenLicensed()
        {
            ColorData cd = new ColorData(CYAN, EIllumObs.D50, EDensityStatus.STATUS_T);
            // Wells 1 and 2 receive G7 inks. The bar's solid uses ink 1 and its overprint uses
            // inks 1 and 2, so both inks are printed.
            InkWellsInterface inkWells = new InkWellsInterface(1, 4);
            inkWells.FillInk(new Ink("Cyan", "Lib", EDensityResponse.Cyan, cd, EStandardType.G7), 1);
            inkWells.FillInk(new Ink("Magenta", "Lib", EDensityResponse.Magenta, cd, EStandardType.G7), 2);
            ColorBarDefinition bar = new ColorBarDefinition();
            bar.AddPatch(Patch.CreateSolid(1, 5, 5, true, 1));
            bar.AddPatch(Patch.CreatePatch(EPatchType.OVERPRINT, 1, 2, -1, -1, -1, -1, 5, 5, true, 2));
            TargetColor paper = TargetColor.CreatePaper("Paper", "Lib", cd);
            try
            {
                // The mock settings stand for the fully licensed edition, so a side whose printed
                // inks all share G7 is G7.
                ConfigurationSettingsFactory.SetMockConfigurationSettings();
                SheetSideStandardTypeDeterminer determiner = new SheetSideStandardTypeDeterminerFactory()
                    .CreateSheetSideStandardTypeDeterminer(ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX));
                Assert.AreEqual(EStandardType.G7, determiner.GetSheetSideStandardType(inkWells, bar, paper));

                // Putting a magenta with no standard into well 2 breaks the shared standard, and
                // the side falls back to NONE.
                inkWells.FillInk(new Ink("Magenta", "Lib", EDensityResponse.Magenta, cd, EStandardType.NONE), 2);
                Assert.AreEqual(EStandardType.NONE, determiner.GetSheetSideStandardType(inkWells, bar, paper));

                inkWells.FillInk(new Ink("Magenta", "Lib", EDensityResponse.Magenta, cd, EStandardType.G7), 2);
                // With the settings cleared, EasyTrax is unlicensed, so the side is NONE even with
                // every ink back on G7.
                ConfigurationSettingsFactory.SetConfigurationSettings(null);
                determiner = new SheetSideStandardTypeDeterminer(ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX));
                Assert.AreEqual(EStandardType.NONE, determiner.GetSheetSideStandardType(inkWells, bar, paper));
            }
            finally
            {
                // The configuration is static, so clearing it here keeps the mock settings from
                // leaking into other tests.
                ConfigurationSettingsFactory.SetConfigurationSettings(null);
            }
        }

        /// <summary>
        /// Tints 50 and 75, delta E CIE 2000; tolerances 0.05/0.1 for density, 3/6 otherwise.
        /// </summary>
        private class DefaultSettings : IDefaultSettingsDataSource
        {
            public EDeltaECalculation DefaultDeltaECalculation { get; set; } = EDeltaECalculation.CIE_2000;

            public TarTolData LoadDefaultTargetTolerance(EAttributeType eAttributeType, ColorBar.EPatchType ePatchType)
            {
                // Density gets 0.05 action and 0.1 control; every other attribute gets 3 and 6.
                return eAttributeType == EAttributeType.ATTRIBUTE_DENSITY ? new TarTolData(0.05, 0.1, 0) : new TarTolData(3, 6, 0);
            }

            public int[] LoadDefaultTintPercents()
            {
                // These percentages become the ink's TintPercentages of 50 and 75.
                return new[] { 50, 75 };
            }

            public int GetDefaultPrintContrast() { return 75; }
            /// <summary>
            /// The store methods discard their input, and the gray balance load returns null.
            /// </summary>
            public void StoreDefaultTargetTolerance(TarTolData tarTolData, EAttributeType eAttributeType, ColorBar.EPatchType ePatchType) { }
            public GrayBalanceTintValues LoadDefaultGrayBalancePercents(EGrayBalanceType eGrayBalanceType) { return null; }
            public void StoreDefaultGrayBalancePercents(GrayBalanceTintValues values, EGrayBalanceType eGrayBalanceType) { }
            public void StoreDefaultTintPercents(int[] arrPercents) { }
        }

        private class PrintContrastAt75 : IValidPrintContrast
        {
            public bool IsValidPrintContrast(int iTint)
            {
                // Only a 75 % tint counts as a valid print contrast tint.
                return iTint == 75;
            }
        }

        internal class PerfectingSide : IJobSheetSide
        {
            /// <summary>
            /// The field is public so that a test can move the side to the back without calling
            /// ToggleSheetFrontBack.
            /// </summary>
            public bool Front = true;
            public bool IsSheetFront() { return Front; }
            /// <summary>
            /// The side reports itself as perfecting, which is what lets the back of the sheet keep
            /// its nominal targets.
            /// </summary>
            public bool IsPerfecting() { return true; }
            public void ToggleSheetFrontBack() { Front = !Front; }
        }
    }
}
