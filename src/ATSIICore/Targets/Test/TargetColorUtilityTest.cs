/*
 * NUnit tests checking that TargetColorUtility.GetTintPercentages returns one entry per supported
 * tint percentage, in order. Each test builds a color through a TargetColor factory method with a
 * 31-element spectral array and then checks only the returned array.
 */
using System;
using NUnit.Framework;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;

namespace ATSIICore.Targets.Test
{
    [TestFixture()]
    public class TargetColorUtilityTest
    {
        private TargetColorUtility m_tcUtil;

        /// <summary>
        /// Runs before each test, so every test gets its own utility instance.
        /// </summary>
        [SetUp()]
        public void SetUp()
        {
            m_tcUtil = new TargetColorUtility();
        }

        [Test()]
        public void testGetTintPercentagesSolid()
        {
            String nameOut = "";
            String libraryOut = "";
            TargetColor blackTc = TargetColor.CreateSolid(nameOut, libraryOut,
                new ColorData(new double[31], EIllumObs.ILLOBS_D50_2, EDensityStatus.DENSITY_STATUS_A));
            // The method returns an empty, non-null array only at its first check, when
            // SupportsTintPercent1 is false, which is what this solid is expected to give.
            int[] tint = m_tcUtil.GetTintPercentages(blackTc);
            Assert.IsNotNull(tint);
            Assert.AreEqual(0, tint.Length);
        }

        [Test()]
        public void test_GetTintPercentageTint()
        {
            String nameOut = "";
            String libraryOut = "";

            TargetColor tint50 = TargetColor.CreateTint(nameOut, libraryOut,
                new ColorData(new double[31], EIllumObs.ILLOBS_D50_2, EDensityStatus.DENSITY_STATUS_A), 50);
            // Only the first tint is supported, so the second check returns a one-element array
            // holding the 50 passed in.
            int[] tint = m_tcUtil.GetTintPercentages(tint50);
            Assert.AreEqual(1, tint.Length);
            Assert.AreEqual(50, tint[0]);
        }

        [Test()]
        public void test_GetTintPercentagesGrayBalance()
        {
            String nameOut = "";
            String libraryOut = "";

            TargetColor grayBalance = TargetColor.CreateGrayBalance(nameOut, libraryOut, nameOut,
                new ColorData(new double[31], EIllumObs.ILLOBS_D50_2, EDensityStatus.DENSITY_STATUS_A), 20, nameOut, libraryOut,
                new ColorData(new double[31], EIllumObs.ILLOBS_D50_2, EDensityStatus.DENSITY_STATUS_A), 40, nameOut, libraryOut,
                new ColorData(new double[31], EIllumObs.ILLOBS_D50_2, EDensityStatus.DENSITY_STATUS_A), 60);
            // All three tints are supported, so the full array comes back in the order given: 20,
            // 40, 60.
            int[] tint = m_tcUtil.GetTintPercentages(grayBalance);
            Assert.AreEqual(3, tint.Length);
            Assert.AreEqual(20, tint[0]);
            Assert.AreEqual(40, tint[1]);
            Assert.AreEqual(60, tint[2]);
        }
    }
}
