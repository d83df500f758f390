using ATSIICore;
using ATSIICore.ColorLookUp;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Colour data and colour maths: ColorData works out Lab and densities from a spectrum,
    /// and the colour look-up finds the nearest colour by each delta-E formula.
    /// </summary>
    [TestFixture]
    public class ColorTests
    {
        /// <summary>
        /// A cyan ink, 400 to 700 nm every 10 nm, in percent.
        /// </summary>
        private static readonly double[] CYAN = new double[]
        {
            35.06, 47.4, 57.32, 64.08, 70.88, 74.9, 76.04, 75.88, 74.97, 72.88, 70.16, 65.07, 58.21, 50.28, 41.13, 31.42,
            22.5, 16.59, 12.62, 10.29, 9.08, 8.34, 8.1, 8.29, 8.98, 10.56, 12.11, 12.81, 12.74, 11.84, 10.14
        };

        /// <summary>
        /// The expected values were worked out apart from this code (numpy) from CIE 15 (D50,
        /// 2 degree observer, 10 nm sums) and the ISO 5-3 status T and visual spectral products.
        /// </summary>
        [Test]
        public void SpectrumGivesStandardLabAndStatusTDensities()
        {
            ColorData cd = new ColorData(CYAN, EIllumObs.D50, EDensityStatus.STATUS_T);

            CIELABCOORD lab = cd.GetLab();
            Assert.AreEqual(62.288, lab.L, 0.005);
            Assert.AreEqual(-34.001, lab.a, 0.005);
            Assert.AreEqual(-43.809, lab.b, 0.005);
            Assert.AreEqual(0.5998, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL), 0.0005);
            Assert.AreEqual(1.0549, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T), 0.0005);
            Assert.AreEqual(0.3328, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E), 0.0005);
            Assert.AreEqual(0.1487, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A), 0.0005);
        }

        /// <summary>
        /// A colour given as Lab alone gets the densities of the smoothest spectrum with that
        /// colour. For a neutral that is the flat spectrum at the colour's Y (L* 50: Y 18.419 %),
        /// so every density is -log10(0.18419) = 0.7347.
        /// </summary>
        [Test]
        public void LabAloneGetsDensitiesOfItsSmoothestSpectrum()
        {
            ColorData cd = new ColorData(new CIELABCOORD(50, 0, 0), EIllumObs.D65_10, EDensityStatus.STATUS_E);

            Assert.AreEqual(0.7347, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL), 0.0005);
            Assert.AreEqual(0.7347, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T), 0.0005);
            Assert.AreEqual(0.7347, cd.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A), 0.0005);
        }

        /// <summary>
        /// The published reference values: Sharma, Wu and Dalal's test data for CIEDE2000, and
        /// for the pair (0.9, 16.3, -2.22) / (0.7, 14.2, -1.80) CIE76 2.151, CIE94 (graphic arts)
        /// 1.249, CMC(1:1) 1.482 and CMC(2:1) 1.443.
        /// </summary>
        [Test]
        public void DeltaEFormulasGiveReferenceValues()
        {
            ColorData standard = Lab(0.9, 16.3, -2.22);
            ColorData sample = Lab(0.7, 14.2, -1.80);

            Assert.AreEqual(2.151, DeltaE(standard, sample, EDEType.LABCH, 1, 1), 0.0005);
            Assert.AreEqual(1.249, DeltaE(standard, sample, EDEType.CIE_94, 1, 1), 0.0005);
            Assert.AreEqual(1.482, DeltaE(standard, sample, EDEType.CMC, 1, 1), 0.0005);
            Assert.AreEqual(1.443, DeltaE(standard, sample, EDEType.CMC, 2, 1), 0.0005);
            Assert.AreEqual(1.523, DeltaE(standard, sample, EDEType.CIE_2000, 1, 1), 0.0005);
            Assert.AreEqual(2.0425, DeltaE(Lab(50, 2.6772, -79.7751), Lab(50, 0, -82.7485), EDEType.CIE_2000, 1, 1), 0.00005);
            Assert.AreEqual(27.1492, DeltaE(Lab(50, 2.5, 0), Lab(73, 25, -18), EDEType.CIE_2000, 1, 1), 0.00005);
        }

        /// <summary>
        /// One candidate is 3 units lighter, the other 3.5 units off in chroma at high chroma.
        /// The plain distance picks the first; CIE94, CMC and CIEDE2000, which forgive chroma
        /// differences of saturated colours, pick the second.
        /// </summary>
        [Test]
        public void FinderPicksNearestColourByEachFormula()
        {
            ColorData target = Lab(50, 60, 0);
            ColorKeyColorDataItem[] items = new ColorKeyColorDataItem[]
            {
                new ColorKeyColorDataItem(new ColorKey("Far", "Lib"), Lab(60, 40, 30)),
                new ColorKeyColorDataItem(new ColorKey("Lighter", "Lib"), Lab(53, 60, 0)),
                new ColorKeyColorDataItem(new ColorKey("Duller", "Lib"), Lab(50, 56.5, 0))
            };
            ColorKeyFinder finder = new ColorKeyFinder(items, new ColorDataDeltaEComparer());

            Assert.AreEqual(new ColorKey("Lighter", "Lib"), finder.GetBestMatchFor(target, EDEType.LABCH, 1, 1));
            Assert.AreEqual(new ColorKey("Duller", "Lib"), finder.GetBestMatchFor(target, EDEType.CIE_94, 1, 1));
            Assert.AreEqual(new ColorKey("Duller", "Lib"), finder.GetBestMatchFor(target, EDEType.CMC, 2, 1));
            Assert.AreEqual(new ColorKey("Duller", "Lib"), finder.GetBestMatchFor(target, EDEType.CIE_2000, 1, 1));
        }

        private static ColorData Lab(double dL, double da, double db)
        {
            return new ColorData(new CIELABCOORD(dL, da, db), 0, 0, 0, 0, EIllumObs.D50, EDensityStatus.STATUS_T);
        }

        private static double DeltaE(ColorData cd1, ColorData cd2, EDEType eDEType, double dL, double dC)
        {
            double dDE = 0;
            Assert.IsTrue(new ColorDataDeltaEComparer().Compare(cd1, cd2, eDEType, dL, dC, ref dDE));
            return dDE;
        }
    }
}
