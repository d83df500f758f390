/*
 * Fills a Target's cells with default target values, and optionally with default action and
 * control tolerances, computing each value from the patch color combined with a paper color.
 * UpdateTargetWithDefaultValuesWithDefaultPaper builds a default paper and calls
 * UpdateTargetWithDefaultValues. That method calls UpdateTargetWithDefaultValuesAndTarTols with no
 * settings source, and that method walks every color and attribute of the target and asks
 * GetDefaultTarget for each value. GetDefaultTarget dispatches on the attribute to
 * ColorCalculator, G7Utility, Lab components or fixed constants, with fixed gray balance density
 * and b values for three tint triples. A nested NUnit fixture checks each attribute case against
 * direct calculator calls and against the fixed values.
 */
using System;
using NUnit.Framework;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.Calculators;
using ATSIICore.DefaultSettings;
using ATSIICore.Standards.G7;
using ATSIICore.Targets;
using ATSIICore.Util;

namespace ATSIICore.TargetTolerance
{
    /// <summary>
    /// RDTCA-823: Tar/Tol: "Hardcode" targets in ATSIICore to our CURRENT multi-client
    /// supported default values for target and tolerance calculation, much like the
    /// equivalent values in the existing U-576 Calibration Target Plug-in.
    /// </summary>
    public class TarTolTargetCalculator : ITarTolTargetCalculator
    {
        /// <summary>
        /// Shared by every calculator-based case in GetDefaultTarget. The nested tests also read it
        /// directly to compute their expected values with exactly the same call.
        /// </summary>
        private readonly ColorCalculator m_colorCalculator;
        /// <summary>
        /// Set once by the public constructor; testConstructor checks that the value passed in is
        /// kept unchanged.
        /// </summary>
        private readonly double m_dCompensationFactorForDotGain;
        /// <summary>
        /// Supplies the two G7 neutral density targets. It is given the TargetColor itself rather
        /// than the combined color, so the paper does not affect those values.
        /// </summary>
        private readonly G7Utility _g7Utility;

        /// <summary>
        /// Creates its own ColorCalculator and G7Utility, so an instance built this way never has
        /// null helpers. The dot gain factor is stored as given, with no range check. The protected
        /// parameterless constructor leaves all three fields null, so any path that reaches
        /// m_colorCalculator or _g7Utility would then throw NullReferenceException.
        /// </summary>
        public TarTolTargetCalculator(double dCompensationFactorForDotGain)
        {
            m_colorCalculator = new ColorCalculator();
            m_dCompensationFactorForDotGain = dCompensationFactorForDotGain;
            _g7Utility = new G7Utility();
        }

        // for testing purposes only
        protected TarTolTargetCalculator()
        {
        }

        /// <summary>
        /// Overwrites the Target value of every cell with GetDefaultTarget's result, for every
        /// color of the target and every attribute type that color has. Tolerances are copied only
        /// when a settings source is given; with null, existing action and control tolerances stay
        /// as they were. The source is queried once per color-attribute pair, keyed by attribute
        /// and the color's patch type, so 3 colors with 4 attributes each make 12 lookups.
        /// </summary>
        public void UpdateTargetWithDefaultValuesAndTarTols(Target target, TargetColor paperColor, IDefaultSettingsDataSource defaultSettingsDs)
        {
            // Both checks run before any cell is written, so a null argument leaves the target
            // untouched. The paper check would otherwise only fire inside GetDefaultTarget, on the
            // first cell.
            if (target == null)
                throw new ArgumentNullException("target");
            if (paperColor == null)
                throw new ArgumentNullException("paperColor");

            foreach (var tc in target.GetTargetColors())
            {
                foreach (var atrt in target.GetAttributeTypes(tc))
                {
                    // Passing the paper through means each value comes from the patch combined
                    // with the paper, not from the bare patch. If GetDefaultTarget throws for an
                    // attribute, the cells already visited stay updated.
                    target[tc, atrt].Target = GetDefaultTarget(tc, atrt, paperColor);
                    if (defaultSettingsDs != null)
                    {
                        // The returned object is used without a null check, so the source must
                        // return one for every attribute and patch type pair the target contains.
                        var tar_tol = defaultSettingsDs.LoadDefaultTargetTolerance(atrt, tc.ColorType);
                        target[tc, atrt].ActionTolerance = tar_tol.ActionTolerance;
                        target[tc, atrt].ControlTolerance = tar_tol.ControlTolerance;
                    }
                }
            }
        }

        /// <summary>
        /// Virtual, like the other update methods and GetDefaultTarget, so a subclass can replace
        /// any step. The paper is built from the target's own TargetColor using the handheld flag.
        /// Tolerances are not loaded on this path.
        /// </summary>
        public virtual void UpdateTargetWithDefaultValuesWithDefaultPaper(Target target, bool bIsHandheldSpectroEye)
        {
            // GetDefaultTarget() uses the combination of a patch with the 
            // paper to get some of its values.
            UpdateTargetWithDefaultValues(target, target.TargetColor.CreateDefaultPaper(bIsHandheldSpectroEye));          
        }
        
        /// <summary>
        /// Equivalent to the full update with a null settings source, so only Target values change
        /// and tolerances keep whatever they held before.
        /// </summary>
        public virtual void UpdateTargetWithDefaultValues(Target target, TargetColor paperColor)
        {
            UpdateTargetWithDefaultValuesAndTarTols(target, paperColor, null);
        }

        /// <summary>
        /// Returns the default target for one attribute of one patch. Most cases work on cd, the
        /// patch combined with the paper; print contrast and trapping also read the patch's
        /// component colors, and the G7 densities read the TargetColor itself. The delta E kinds,
        /// color at equivalent density, G7 delta E ab and verbal color leave retval at 0.0. Any
        /// attribute without a case, such as ATTRIBUTE_INVALID, throws
        /// InvalidAttributeTypeException.
        /// </summary>
        public virtual double GetDefaultTarget(TargetColor tc, EAttributeType attr, TargetColor paperColor)
        {
            if (tc == null)
                throw new ArgumentNullException("tc");
            if (paperColor == null)
                throw new ArgumentNullException("paperColor");

            // Computed before the switch, so it is built even for the cases that end up returning
            // 0.0 or a fixed constant.
            var cd = tc.GetCombinedColor(paperColor);
            // Starting value returned unchanged by every case that only breaks.
            var retval = 0.0;

            switch (attr)
            {
                case EAttributeType.ATTRIBUTE_BRIGHTNESS:
                    retval = m_colorCalculator.GetBrightness(cd);
                    break;

                case EAttributeType.ATTRIBUTE_L:
                    retval = cd.GetLab().L;
                    break;

                case EAttributeType.ATTRIBUTE_A:
                    // Gray tints get a fixed a of 0, whatever their measured color. Every other
                    // patch type uses the a component of the combined color.
                    if (tc.ColorType == ColorBar.EPatchType.GRAYTINT)
                        retval = 0.0;
                    else
                        retval = cd.GetLab().a;
                    break;

                case EAttributeType.ATTRIBUTE_B:
                    // GetBTarget returns fixed b values for known gray tint triples and the
                    // measured b for every other patch type.
                    retval = GetBTarget(cd, tc);
                    break;

                // All five of these attributes return 0.0 from this method.
                case EAttributeType.ATTRIBUTE_DELTAE_LAB:
                case EAttributeType.ATTRIBUTE_DELTAE_CMC:
                case EAttributeType.ATTRIBUTE_DELTAE_CIE94:
                case EAttributeType.ATTRIBUTE_DELTAE_CIE2000:
                case EAttributeType.ATTRIBUTE_COLOR_AT_EQUIVALENT_DENSITY:
                    // these are already being initialized in TargetColor
                    break;

                case EAttributeType.ATTRIBUTE_DENSITY:
                    // Density uses the patch's own density response. ColorData.GetNull() is passed
                    // as the second color, as in the other single-color calculator calls in this
                    // switch.
                    retval = m_colorCalculator.GetDensity(cd, ColorData.GetNull(), tc.DensityResponse);
                    break;

                case EAttributeType.ATTRIBUTE_DOT_GAIN:
                    // Fixed default of 15 for every patch, independent of the patch color, the
                    // paper and the constructor's dot gain factor.
                    retval = 15;
                    break;

                case EAttributeType.ATTRIBUTE_GRAY_BALANCE:
                    // Uses only the combined color, not the separate components of the gray
                    // balance patch.
                    retval = m_colorCalculator.GetGrayBalanceRange(cd, ColorData.GetNull());
                    break;

                case EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1:
                    // All three density responses go through GetGrayBalanceDensity. When the tints
                    // match a known triple it returns the same fixed value for every response; for
                    // example, 50/40/40 gives 0.54 for RESPONSE_1, RESPONSE_2 and RESPONSE_3
                    // alike.
                    retval = GetGrayBalanceDensity(tc, cd, EDensityResponse.RESPONSE_1);
                    break;

                case EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2:
                    retval = GetGrayBalanceDensity(tc, cd, EDensityResponse.RESPONSE_2);
                    break;

                case EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3:
                    retval = GetGrayBalanceDensity(tc, cd, EDensityResponse.RESPONSE_3);
                    break;

                case EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY:
                    // Both G7 density targets come from G7Utility with the whole TargetColor. The
                    // tests expect 0 for patches that are not G7 gray patches.
                    retval = _g7Utility.GetNeutralDensityCMYTarget(tc);
                    break;

                case EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY:
                    retval = _g7Utility.GetNeutralTintDensityTarget(tc);
                    break;

                case EAttributeType.ATTRIBUTE_G7_DELTAE_AB:
                    // G7 LA and A Tar is always 0
                    break;

                // Grayness and hue error follow the same pattern as density: the combined color
                // against ColorData.GetNull().
                case EAttributeType.ATTRIBUTE_GRAYNESS:
                    retval = m_colorCalculator.GetGrayness(cd, ColorData.GetNull());
                    break;

                case EAttributeType.ATTRIBUTE_HUE_ERROR:
                    retval = m_colorCalculator.GetHueError(cd, ColorData.GetNull());
                    break;

                case EAttributeType.ATTRIBUTE_PRINT_CONTRAST:
                    // Compares the first component's own color data with the combined patch, using
                    // that component's density response rather than the patch's own.
                    retval = m_colorCalculator.GetPrintContrast(tc.Color1.ColorData, cd, ColorData.GetNull(), tc.Color1.DensityResponse);
                    break;

                // The trap value is computed from the combined overprint, both component colors
                // and the raw paper ColorData. The density response is taken from the second
                // component.
                case EAttributeType.ATTRIBUTE_TRAPPING:
                    // Trap calculation requires a paper patch
                    retval = m_colorCalculator.GetTrap(cd, tc.Color1.ColorData, tc.Color2.ColorData, paperColor.ColorData, tc.Color2.DensityResponse);
                    break;

                case EAttributeType.ATTRIBUTE_VERBAL_COLOR:
                    // verbal color is determined by analysis, not by target
                    break;

                // Any attribute not listed above ends here. A new EAttributeType value therefore
                // needs its own case before targets can be filled for it; otherwise
                // UpdateTargetWithDefaultValuesAndTarTols stops at the first such cell, with the
                // earlier cells already written.
                default:
                    throw new InvalidAttributeTypeException(string.Format("Could not calculate target for attribute [{0}].", attr));
            }

            return retval;
        }

        /// <summary>
        /// For GRAYTINT patches, returns a fixed b chosen by tint triple: 50/40/40 or 50/39/39
        /// gives -1.0, 25/19/19 gives -1.5, 75/66/66 or 75/64/64 gives -0.5, and any other gray
        /// tint gives 0. Every other patch type returns b of the combined color. At most one of the
        /// three checks can match, because each needs a different first tint, so their order does
        /// not matter.
        /// </summary>
        private static double GetBTarget(ColorData cd, TargetColor tc)
        {
            if (tc.ColorType == ColorBar.EPatchType.GRAYTINT)
            {
                if (Is50_40_40(tc))
                    return -1.0;
                if (Is25_19_19(tc))
                    return -1.5;
                if (Is75_66_66(tc))
                    return -0.5;
                return 0;
            }
            return cd.GetLab().b;
        }

        /// <summary>
        /// Unlike GetBTarget, this does not check the patch type. Any patch whose three tints match
        /// a known triple gets the fixed density for every response; for example, 25/19/19 returns
        /// 0.25. For other tints the calculator works from the combined color and the requested
        /// response.
        /// </summary>
        private double GetGrayBalanceDensity(TargetColor tc, ColorData cd, EDensityResponse response)
        {
            if (Is50_40_40(tc))
                return 0.54;
            if (Is25_19_19(tc))
                return 0.25;
            if (Is75_66_66(tc))
                return 0.9;
            return m_colorCalculator.GetGrayBalanceDensity(cd, ColorData.GetNull(), response);
        }

        /// <summary>
        /// Matches a first tint of 75 with second and third tints both 66 or both 64. A mixed
        /// triple such as 75/66/64 does not match.
        /// </summary>
        private static bool Is75_66_66(TargetColor tc)
        {
            return (tc.TintPercent1 == 75 && tc.TintPercent2 == 66 && tc.TintPercent3 == 66) ||
                   (tc.TintPercent1 == 75 && tc.TintPercent2 == 64 && tc.TintPercent3 == 64);
        }

        /// <summary>
        /// Exact match only: 25, 19 and 19.
        /// </summary>
        private static bool Is25_19_19(TargetColor tc)
        {
            return tc.TintPercent1 == 25 && tc.TintPercent2 == 19 && tc.TintPercent3 == 19;
        }

        /// <summary>
        /// Matches 50 followed by 40/40 or 39/39.
        /// </summary>
        private static bool Is50_40_40(TargetColor tc)
        {
            return (tc.TintPercent1 == 50 && tc.TintPercent2 == 40 && tc.TintPercent3 == 40) ||
                   (tc.TintPercent1 == 50 && tc.TintPercent2 == 39 && tc.TintPercent3 == 39);
        }

        /// <summary>
        /// This NUnit fixture is nested in the class so it can read the private fields
        /// m_colorCalculator and m_dCompensationFactorForDotGain. Most tests compute the expected
        /// value with the same ColorCalculator call that GetDefaultTarget makes. They therefore
        /// check dispatch and arguments rather than the calculator's numeric results.
        /// </summary>
        [TestFixture]
        public class TarTolTargetCalculatorTest
        {
            public TarTolTargetCalculator m_tarTolTargetCalculator;
            private ColorData m_PaperColor;
            private TargetColor m_tcPaper;
            private TargetColor m_tcYellow;
            private ValidPrintContrastMock m_validPrintContrast;

            [SetUp]
            public void SetUp()
            {
                // SetUp runs before each test, so every test gets a fresh calculator and fresh
                // paper and yellow patches.
                m_validPrintContrast = new ValidPrintContrastMock();
                m_tarTolTargetCalculator = new TarTolTargetCalculator(3.3);
                // Builds a flat paper spectrum with all 31 samples set to 80, under the same
                // illuminant, observer and density status as the ink spectra at the end of the
                // fixture.
                var da = new double[31];
                for (var x = 0; x < da.Length; x++)
                    da[x] = 80;
                m_PaperColor = new ColorData(da,
                    EIllumObs.ILLUMOBS_D50_ALRALIO2DEGREE, EDensityStatus.STATUS_T);
                m_tcPaper = TargetColor.CreatePaper("paper", "whatever", m_PaperColor, EDensityResponse.RESPONSE_1);
                // m_YellowColor is already set here. Field initializers run when the fixture
                // object is created, which is before NUnit calls SetUp.
                m_tcYellow = TargetColor.CreateSolid("solid", "color", m_YellowColor, EDensityResponse.RESPONSE_1);
            }

            [Test]
            public void testConstructor()
            {
                // Only the public constructor creates the calculator, so this check would fail for
                // an instance made with the protected constructor.
                Assert.IsNotNull(m_tarTolTargetCalculator.m_colorCalculator);
                Assert.AreEqual(3.3, m_tarTolTargetCalculator.m_dCompensationFactorForDotGain);
            }
            [Test, ExpectedException(typeof(ArgumentNullException))]
            public void testUpdateTargetWithDefaultValues_NullTarget()
            {
                // Goes through UpdateTargetWithDefaultValues to the null check in
                // UpdateTargetWithDefaultValuesAndTarTols.
                m_tarTolTargetCalculator.UpdateTargetWithDefaultValues(null, m_tcPaper);
            }
            [Test]
            public void testUpdateTargetWithDefaultValues_NullPaperColor()
            {
                // An empty tint array is enough here, since the paper check fires before any cell
                // is visited.
                var target = Target.CreateTargetInk(
                    m_tcYellow, new int[] { }, EDeltaECalculation.CIE_2000, m_validPrintContrast);
                try
                {
                    m_tarTolTargetCalculator.UpdateTargetWithDefaultValues(target, null);
                    Assert.Fail("Should have thrown");
                }
                catch (Exception e)
                {
                    Assert.IsNotNull(e);
                }
            }

            [Test]
            public void UpdateTargetWithDefaultValuesAndTarTols()
            {
                var target = Target.CreateTargetInk(
                    m_tcYellow, new[] { 25, 50, 75 }, EDeltaECalculation.CIE_2000, m_validPrintContrast);
                // Uses Rhino Mocks record and replay: expectations are recorded first, and
                // ReplayAll then switches the mock to answering calls.
                var mockRepository = new Rhino.Mocks.MockRepository();
                var defaultSettings = mockRepository.CreateMock<IDefaultSettingsDataSource>();
                var act_tol = new TarTolData(0.5, 1, 99);
                // Although the call names density and SOLID, IgnoreArguments with Repeat.Any makes
                // every lookup return act_tol. This holds for whatever attribute and patch type
                // the calculator passes and however many times it asks.
                Rhino.Mocks.Expect
                    .Call(defaultSettings.LoadDefaultTargetTolerance(EAttributeType.ATTRIBUTE_DENSITY, 
                                                                    ColorBar.EPatchType.SOLID))
                                                                    .Return(act_tol)
                                                                    .IgnoreArguments().Repeat.Any();
                mockRepository.ReplayAll();
                m_tarTolTargetCalculator.UpdateTargetWithDefaultValuesAndTarTols(target, m_tcPaper,
                                                                                 defaultSettings);

                foreach (var tc in target.GetTargetColors())
                {
                    foreach (var atrt in target.GetAttributeTypes(tc))
                    {
                        // The test expects the stored Target to equal the freshly computed default
                        // rounded to two decimals.
                        Assert.AreEqual(
                            (MathEx.Round(m_tarTolTargetCalculator.GetDefaultTarget(tc, atrt, m_tcPaper), 2)),
                            target[tc, atrt].Target);
                        // 0.5 and 1 are the first two TarTolData values, and they are read back as
                        // the action and control tolerances of every cell.
                        Assert.AreEqual(0.5, target[tc, atrt].ActionTolerance);
                        Assert.AreEqual(1, target[tc, atrt].ControlTolerance);
                    }
                }
                // Confirms that the recorded expectation was satisfied.
                mockRepository.VerifyAll();
            }

            [Test]
            public void testUpdateTargetWithDefaultValues()
            {
                var target = Target.CreateTargetInk(
                    m_tcYellow, new[] { 25, 50, 75 }, EDeltaECalculation.CIE_2000, m_validPrintContrast);
                // Without a settings source, only targets are checked; tolerances are not
                // asserted.
                m_tarTolTargetCalculator.UpdateTargetWithDefaultValues(target, m_tcPaper);

                foreach (var tc in target.GetTargetColors())
                {
                    foreach (var atrt in target.GetAttributeTypes(tc))
                    {
                        Assert.AreEqual(
                            (MathEx.Round(m_tarTolTargetCalculator.GetDefaultTarget(tc, atrt, m_tcPaper), 2)),
                            target[tc, atrt].Target);
                    }
                }
            }

            [Test, ExpectedException(typeof(ArgumentNullException))]
            public void testGetDefaultTargetNullTargetColor()
            {
                m_tarTolTargetCalculator.GetDefaultTarget(null, EAttributeType.ATTRIBUTE_DENSITY, 
                    m_tcPaper);
            }

            [Test, ExpectedException(typeof(ArgumentNullException))]
            public void testGetDefaultTargetNullPaperColor()
            {
                // The paper patch is passed as the color so that only the null paper can trigger
                // the exception.
                m_tarTolTargetCalculator.GetDefaultTarget(m_tcPaper, EAttributeType.ATTRIBUTE_DENSITY, 
                    null);
            }

            [Test]
            public void testGetDefaultTarget_brightness()
            {
                // Combining the paper with itself keeps this test independent of the ink spectra.
                var cdCombined = m_tcPaper.GetCombinedColor(m_tcPaper);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetBrightness(cdCombined), 
                    m_tarTolTargetCalculator.GetDefaultTarget(m_tcPaper, EAttributeType.ATTRIBUTE_BRIGHTNESS, m_tcPaper));
            }                

            [Test]
            public void testGetDefaultTarget_colorAtEquDensity()
            {
                // This and the four delta E tests pin the 0.0 that GetDefaultTarget returns for
                // attributes that have no calculation.
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_COLOR_AT_EQUIVALENT_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_deltaECIE2000()
            {
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_DELTAE_CIE2000, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_deltaECIE94()
            {
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_DELTAE_CIE94, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_deltaECMC()
            {
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_DELTAE_CMC, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_deltaELAB()
            {
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_DELTAE_LAB, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_density()
            {
                var cd = m_tcYellow.GetCombinedColor(m_tcPaper);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetDensity(cd, 
                    ColorData.GetNull(), m_tcYellow.DensityResponse), 
                    m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, EAttributeType.ATTRIBUTE_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_dotGain()
            {
                // A 50% tint is used, but the fixed 15 does not depend on the patch.
                var tint = TargetColor.CreateTint("tinty", "tintolacous", m_YellowColor, 50, m_tcYellow.DensityResponse);
                Assert.AreEqual(15, m_tarTolTargetCalculator.GetDefaultTarget(tint, 
                    EAttributeType.ATTRIBUTE_DOT_GAIN, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_grayBalance()
            {
                // Tints 50/30/20 match none of the fixed triples, so this test and the three gray
                // balance density tests below reach the calculator.
                var gb = TargetColor.CreateGrayBalance("graybalance",
                    EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 30,
                    EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 20,
                    EDensityResponse.RESPONSE_1);

                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetGrayBalanceRange(gb.GetCombinedColor(m_tcPaper),
                    ColorData.GetNull()), m_tarTolTargetCalculator.GetDefaultTarget(gb, 
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_grayBalanceDensity1()
            {
                var gb = TargetColor.CreateGrayBalance("graybalance",
                    EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 30,
                    EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 20,
                    EDensityResponse.RESPONSE_1);

                // The expected value uses the same response that the attribute maps to; the
                // density 2 and 3 tests repeat this with RESPONSE_2 and RESPONSE_3.
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetGrayBalanceDensity(
                    gb.GetCombinedColor(m_tcPaper), ColorData.GetNull(),
                    EDensityResponse.RESPONSE_1), 
                    m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_grayBalanceDensity2()
            {
                var gb = TargetColor.CreateGrayBalance("graybalance",
                    EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 30,
                    EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 20,
                    EDensityResponse.RESPONSE_1);

                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetGrayBalanceDensity(
                    gb.GetCombinedColor(m_tcPaper), ColorData.GetNull(),
                    EDensityResponse.RESPONSE_2),
                    m_tarTolTargetCalculator.GetDefaultTarget(gb, 
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_grayBalanceDensity3()
            {
                var gb = TargetColor.CreateGrayBalance("graybalance",
                    EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 30,
                    EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 20,
                    EDensityResponse.RESPONSE_1);

                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetGrayBalanceDensity(
                    gb.GetCombinedColor(m_tcPaper), ColorData.GetNull(),
                    EDensityResponse.RESPONSE_3),
                    m_tarTolTargetCalculator.GetDefaultTarget(gb, 
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_NeutralDensityNonG7()
            {
                // 25/25/25 without G7 standard types. The test expects G7Utility to give 0 for
                // this patch.
                var graybalance = TargetColor.CreateGrayBalance("graybalance",
                    EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 25,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 25,
                    EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 25,
                    EDensityResponse.RESPONSE_1);

                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(graybalance,
                    EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_HighlightRange()
            {
                var graybalance = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 40, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 40, EDensityResponse.RESPONSE_1);
                // Every component is marked G7 before the neutral density is requested. The
                // expected 0.54 comes through G7Utility, not GetGrayBalanceDensity, even though
                // that method gives 0.54 for the same tints.
                graybalance.Color1.StandardType = EStandardType.G7;
                graybalance.Color2.StandardType = EStandardType.G7;
                graybalance.Color3.StandardType = EStandardType.G7;

                Assert.AreEqual(0.54, m_tarTolTargetCalculator.GetDefaultTarget(graybalance, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_HighlightRange_DeltaEab()
            {
                var graybalance = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 50,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 40, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 40, EDensityResponse.RESPONSE_1);

                // G7 delta E ab returns 0 for any patch, whether or not its components are marked
                // G7.
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(graybalance, EAttributeType.ATTRIBUTE_G7_DELTAE_AB, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_ShadowContrast()
            {
                // 75/66/66 with G7 marking; the expected neutral density is 0.9.
                var graybalance = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 75,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 66, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 66, EDensityResponse.RESPONSE_1);
                graybalance.Color1.StandardType = EStandardType.G7;
                graybalance.Color2.StandardType = EStandardType.G7;
                graybalance.Color3.StandardType = EStandardType.G7;

                Assert.AreEqual(0.9, m_tarTolTargetCalculator.GetDefaultTarget(graybalance, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_ShadowContrast_DeltaEab()
            {
                var gb = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 75,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 66, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 66, EDensityResponse.RESPONSE_1);

                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(gb, EAttributeType.ATTRIBUTE_G7_DELTAE_AB, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_HighlightContrast()
            {
                // 25/19/19 with G7 marking; the expected neutral density is 0.25.
                var graybalance = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 25,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 19, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 19, EDensityResponse.RESPONSE_1);
                graybalance.Color1.StandardType = EStandardType.G7;
                graybalance.Color2.StandardType = EStandardType.G7;
                graybalance.Color3.StandardType = EStandardType.G7;

                Assert.AreEqual(0.25, m_tarTolTargetCalculator.GetDefaultTarget(graybalance, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_HighlightContrast_DeltaEab()
            {
                var gb = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 25,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 19, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 19, EDensityResponse.RESPONSE_1);

                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(gb, EAttributeType.ATTRIBUTE_G7_DELTAE_AB, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_g7_InvalidG7GrayPatch()
            {
                // 99/99/99 matches no known gray patch, so the expected neutral density is 0.
                var graybalance = TargetColor.CreateGrayBalance("graybalance", EDensityResponse.RESPONSE_1, "yellow", "color", m_YellowColor, 99,
                    m_tcYellow.DensityResponse, "magenta", "color", m_MagentaColor, 99, EDensityResponse.RESPONSE_2, "cyan", "color", m_CyanColor, 99, EDensityResponse.RESPONSE_1);

                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(graybalance, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_grayness()
            {
                var cd = m_tcYellow.GetCombinedColor(m_tcPaper);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetGrayness(
                    cd, ColorData.GetNull()), m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_GRAYNESS, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_hueError()
            {
                var cd = m_tcYellow.GetCombinedColor(m_tcPaper);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetHueError(
                    cd, ColorData.GetNull()), m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_HUE_ERROR, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_printContrast()
            {
                // A 75% tint; its expected value uses the tint's first component color and density
                // response, exactly as GetDefaultTarget does.
                var tint = TargetColor.CreateTint("tinty", "tintolacous", m_YellowColor, 75, m_tcYellow.DensityResponse);
                var tintCombinedColor = tint.GetCombinedColor(m_tcPaper);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetPrintContrast(tint.Color1.ColorData, tintCombinedColor,
                    ColorData.GetNull(), tint.Color1.DensityResponse), m_tarTolTargetCalculator.GetDefaultTarget(tint, 
                    EAttributeType.ATTRIBUTE_PRINT_CONTRAST, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_trapping()
            {
                // A two-color overprint; the expected trap is computed with the same arguments,
                // including the raw paper ColorData.
                var overPrint = TargetColor.CreateOverprint("overprint", EDensityResponse.RESPONSE_1,
                    "yellow", "color", m_YellowColor, m_tcYellow.DensityResponse,
                    "magenta", "color", m_MagentaColor, EDensityResponse.RESPONSE_2);
                Assert.AreEqual(m_tarTolTargetCalculator.m_colorCalculator.GetTrap(
                    overPrint.GetCombinedColor(m_tcPaper),
                    overPrint.Color1.ColorData,
                    overPrint.Color2.ColorData,
                    m_tcPaper.ColorData,
                    overPrint.Color2.DensityResponse),
                                m_tarTolTargetCalculator.GetDefaultTarget(overPrint,
                                                                          EAttributeType.ATTRIBUTE_TRAPPING,
                                                                          m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_verbalColor()
            {
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, 
                    EAttributeType.ATTRIBUTE_VERBAL_COLOR, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_L()
            {
                // These three tests compare against the yellow patch's own Lab. They therefore
                // expect that combining a solid with this paper leaves its L, a and b unchanged.
                Assert.AreEqual(m_tcYellow.ColorData.GetLab().L, 
                    m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, EAttributeType.ATTRIBUTE_L, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_a()
            {
                Assert.AreEqual(m_tcYellow.ColorData.GetLab().a, 
                    m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, EAttributeType.ATTRIBUTE_A, m_tcPaper));
            }

            [Test]
            public void testGetDefaultTarget_b()
            {
                Assert.AreEqual(m_tcYellow.ColorData.GetLab().b, 
                    m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, EAttributeType.ATTRIBUTE_B, m_tcPaper));
            }

            [Test, ExpectedException(typeof(InvalidAttributeTypeException))]
            public void testGetDefaultTarget_invalid()
            {
                // ATTRIBUTE_INVALID has no case, so it reaches the default branch.
                m_tarTolTargetCalculator.GetDefaultTarget(m_tcYellow, EAttributeType.ATTRIBUTE_INVALID, 
                    m_tcPaper);
            }

            /// <summary>
            /// Builds a gray balance patch with the overload that takes cyan first, then checks all
            /// three gray balance densities plus a and b. The expected a of 0 and fixed b hold only
            /// for a GRAYTINT patch, so this overload is expected to produce that type.
            /// </summary>
            private void AssertGBDensityAndAB(int tintC, int tintM, int tintY, double expectedCDensity,
                double expectedMDensity, double expectedYDensity, double expectedA, double expectedB)
            {
                var gb = TargetColor.CreateGrayBalance("graybalance", "cyan", "color", m_CyanColor, tintC,
                    "magenta", "color", m_MagentaColor, tintM, "yellow", "color", m_YellowColor, tintY);

                Assert.AreEqual(expectedCDensity, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1, m_tcPaper));
                Assert.AreEqual(expectedMDensity, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2, m_tcPaper));
                Assert.AreEqual(expectedYDensity, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3, m_tcPaper));
                Assert.AreEqual(expectedA, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_A, m_tcPaper));
                Assert.AreEqual(expectedB, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_B, m_tcPaper));
            }

            [Test]
            public void test_GetGrayBalance_50_40_40_LA_and_GraybalanceDensities()
            {
                // 50/40/40 gives 0.54 for every density, an a of 0 and a b of -1.0.
                AssertGBDensityAndAB(50, 40, 40, 0.54, 0.54, 0.54, 0, -1.0);
            }

            [Test]
            public void test_GetGrayBalance_50_39_39_AB_and_GraybalanceDensities()
            {
                // 50/39/39 is the alternate form matched by Is50_40_40 and gives the same values.
                AssertGBDensityAndAB(50, 39, 39, 0.54, 0.54, 0.54, 0, -1.0);
            }

            [Test]
            public void test_GetGrayBalance_25_19_19_AB_and_GraybalanceDensities()
            {
                // 25/19/19 gives 0.25 for every density and a b of -1.5.
                AssertGBDensityAndAB(25, 19, 19, 0.25, 0.25, 0.25, 0, -1.5);
            }

            [Test]
            public void test_GetGrayBalance_75_66_66_AB_and_GraybalanceDensities()
            {
                // 75/66/66 gives 0.9 for every density and a b of -0.5.
                AssertGBDensityAndAB(75, 66, 66, 0.9, 0.9, 0.9, 0, -0.5);
            }

            [Test]
            public void test_GetGrayBalance_75_64_64_AB_and_GraybalanceDensities()
            {
                // 75/64/64 is the alternate form matched by Is75_66_66 and gives the same values.
                AssertGBDensityAndAB(75, 64, 64, 0.9, 0.9, 0.9, 0, -0.5);
            }

            [Test]
            public void test_GetGrayBalance_75_75_75_AB_and_GraybalanceDensities()
            {
                // 75/75/75 matches no triple, so both a and b come out as 0 on the gray tint path.
                var gb = TargetColor.CreateGrayBalance("graybalance", "cyan", "color", m_CyanColor, 75,
                    "magenta", "color", m_MagentaColor, 75, "yellow", "color", m_YellowColor, 75);

                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_A, m_tcPaper));
                Assert.AreEqual(0, m_tarTolTargetCalculator.GetDefaultTarget(gb,
                    EAttributeType.ATTRIBUTE_B, m_tcPaper));
            }

            /// <summary>
            /// Fixed 31-sample spectral data for the ink patches. They are declared after SetUp but
            /// are set when the fixture is constructed.
            /// </summary>
            private readonly ColorData m_YellowColor = new ColorData(
                new double[] { 3.63, 3.34, 3.33, 3.46, 3.73, 4.65, 5.56, 8.74, 13.44, 27.42, 48.03, 63.89, 
                    73.97, 77.26, 77.08, 76.58, 76.15, 76.47, 76.99, 77.32, 77.71, 78.41, 78.98, 78.88, 78.66, 
                    78.70, 78.98, 79.76, 80.57, 80.99, 81.14}, EIllumObs.ILLUMOBS_D50_ALRALIO2DEGREE, EDensityStatus.STATUS_T);
            private readonly ColorData m_MagentaColor = new ColorData(
                new double[] { 21.44, 28.24, 33.52, 33.63, 30.99, 24.85, 21.43, 16.39, 12.89, 10.50, 8.43, 
                    6.34, 4.85, 4.56, 4.57, 4.14, 4.59, 7.07, 13.45, 28.17, 44.69, 57.83, 67.86, 72.37, 74.21, 75.34, 
                    75.96, 77.17, 78.27, 78.93, 79.26}, EIllumObs.ILLUMOBS_D50_ALRALIO2DEGREE, EDensityStatus.STATUS_T);
            private readonly ColorData m_CyanColor = new ColorData(
                new double[] { 24.70, 35.45, 45.69, 55.35, 60.93, 65.6, 66.16, 66.61, 65.27, 64.66, 61.21, 
                    56.48, 50.04, 41.48, 32.46, 23.87, 16.7, 12.84, 10.66, 9.11, 8.24, 7.77, 7.65, 7.71, 8.05, 8.9, 9.70, 
                    9.91, 9.75, 9.29, 8.50}, EIllumObs.ILLUMOBS_D50_ALRALIO2DEGREE, EDensityStatus.STATUS_T);

            /// <summary>
            /// Returns false for every tint. It is only needed as an argument when the tests build
            /// ink targets.
            /// </summary>
            public class ValidPrintContrastMock : IValidPrintContrast
            {
                public bool IsValidPrintContrast(int iTint)
                {
                    return false;
                }
            }
        }
    }
}
