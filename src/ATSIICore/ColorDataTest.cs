/*
 * Checks how ColorData stores, derives and compares its colour data: reflectance, D65 and
 * polarized reflectance, CIELAB, and density for the VISUAL, ANSI_T, ANSI_E and ANSI_A responses.
 * Each test builds an instance through one of the constructor overloads. It then reads the
 * instance back through the getters, the Is...Available checks, Clone or Equals. ColorDataMock is
 * used where a test needs to see which reflectance array reached the Lab or density calculation.
 * Its behavior is switched by static flags, which SetUp restores before each test. Tests marked
 * ExpectedException pass only when the getter call throws ExceptionColorDataNotFound.
 */
using System;
using NUnit.Framework;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorEnumerations;
using AlraLio.ColorMath;
using AlraLio.Utility;

namespace ATSIICore
{
	/// <summary>
	/// NUnit fixture; the tests share no instance fields, but they do share ColorDataMock's static
	/// switches.
	/// </summary>
	[TestFixture]
	public class ColorDataTest
	{
		[SetUp]
		public void SetUp()
		{
			// These flags are static on ColorDataMock, so a value left false by
			// TestPolarizedUseCorrectLabAndDensity would leak into whichever test runs next.
			// Setting both to true here puts the mock back on the base Lab and density behavior
			// before each test.
			ColorDataMock.UseBaseSetLABFromReflsBehavior = true;
			ColorDataMock.UseBaseGetDensityStructBehavior = true;
		}

		/// <summary>
		/// Tests the clone method of ColorData.
		/// </summary>
		[Test]
		public void test_CloneFunction()
		{
			// Three 31-element arrays with distinct constant values (1, 5, 3), so each getter's
			// result can be traced to the argument it came from.
			double[] refls1 = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			double[] refls2 = new double[31] { 5.0, 5.0, 5.0, 5.0, 5.0, 5.0,
													  5.0, 5.0, 5.0, 5.0, 5.0, 5.0,
													  5.0, 5.0, 5.0, 5.0, 5.0, 5.0,
													  5.0, 5.0, 5.0, 5.0, 5.0, 5.0,
													  5.0, 5.0, 5.0, 5.0, 5.0, 5.0, 
													  5.0};

			double[] refls3 = new double[31] { 3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0, 3.0 };

			// The three-array constructor takes (refls, polarized, d65). The later checks expect
			// the original's D65 to read 3.0 and its polarized reflectance to read 5.0.
			ColorDataMock testColor = new ColorDataMock(refls1, refls2, refls3);
			// Clone returns object, so the result is cast back to the mock type to reach its
			// setters.
			ColorDataMock testClone = (ColorDataMock)testColor.Clone();

			//Make sure that they all return the same..
			Assert.AreEqual(testColor.GetRefls(), testClone.GetRefls());
			// NUnit's AreEqual on arrays compares element by element, so these lines show equal
			// contents only; the setter-and-check blocks below are what show that changing the
			// clone leaves the original alone.
			Assert.AreEqual(testColor.GetD65Refls(), testClone.GetD65Refls());
			Assert.AreEqual(testColor.GetPolarizedRefls(), testClone.GetPolarizedRefls());

			//Change the Clone's refls, D65 & Polarizes..
			testClone.SetRefls(new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 
													  2.0});

			//Check the actual clone
			for (int i = 0; i < testClone.GetRefls().Length; i++)
			{
				// The values are whole numbers, so a 0.1 tolerance is ample; this confirms
				// SetRefls replaced the clone's reflectance.
				Assert.AreEqual(2.0, testClone.GetRefls()[i], 0.1);
			}

			//Check that the original DIDNT change
			for (int i = 0; i < testColor.GetRefls().Length; i++)
			{
				// The original still reads 1.0, so setting the clone's reflectance did not reach
				// the original object.
				Assert.AreEqual(1.0, testColor.GetRefls()[i], 0.1);
			}

			//Change the clone's D65.
			testClone.SetD65Refls(new double[31] { 4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0, 4.0 });

			//Check the actual clone
			for (int i = 0; i < testClone.GetD65Refls().Length; i++)
			{
				// The clone now reads 4.0 everywhere after SetD65Refls.
				Assert.AreEqual(4.0, testClone.GetD65Refls()[i], 0.1);
			}

			//Check that the original DIDNT change
			for (int i = 0; i < testColor.GetD65Refls().Length; i++)
			{
				// The original's D65 stays at the 3.0 it was built with.
				Assert.AreEqual(3.0, testColor.GetD65Refls()[i], 0.1);
			}

			//Change the clone's polarized.
			testClone.SetPolarizedRefls(new double[31] { 3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0, 3.0 });

			//Check the actual clone
			for (int i = 0; i < testClone.GetPolarizedRefls().Length; i++)
			{
				// The clone's new polarized values (3.0) happen to equal the original's D65
				// values; the check against 5.0 below is what tells the two objects apart.
				Assert.AreEqual(3.0, testClone.GetPolarizedRefls()[i], 0.1);
			}

			//Check that the original DIDNT change
			for (int i = 0; i < testColor.GetPolarizedRefls().Length; i++)
			{
				// The original's polarized reflectance stays at its constructor value of 5.0.
				Assert.AreEqual(5.0, testColor.GetPolarizedRefls()[i], 0.1);
			}

			//Test CIELAB Cloning
			ColorDataMock cieLabColor = new ColorDataMock(new CIELABCOORD(60.51, -34.11, -46.08), EIllumObs.D50, EDensityStatus.STATUS_T);
			// A Lab-only instance covers the clone path where no reflectance is held at all.
			testClone = (ColorDataMock)cieLabColor.Clone();
			// The struct is read from both objects and compared per component with a 0.001
			// tolerance rather than as a whole.
			CIELABCOORD testCloneCIELAB = testClone.GetLab();
			CIELABCOORD cieLabCIELAB = cieLabColor.GetLab();
			Assert.AreEqual(cieLabCIELAB.L, testCloneCIELAB.L, 0.001);
			Assert.AreEqual(cieLabCIELAB.a, testCloneCIELAB.a, 0.001);
			Assert.AreEqual(cieLabCIELAB.b, testCloneCIELAB.b, 0.001);

			CIELABCOORD newCieLab = new CIELABCOORD(45.25, -57.94, 18.92);
			// SetLab takes an illuminant/observer along with the coordinates; D50 matches what the
			// source instance was built with.
			testClone.SetLab(newCieLab, EIllumObs.D50);


			testCloneCIELAB = testClone.GetLab();
			cieLabCIELAB = cieLabColor.GetLab();
			// After the clone's Lab was replaced, the original still holds its first coordinates.
			Assert.AreEqual(60.51, cieLabCIELAB.L, 0.001);
			Assert.AreEqual(-34.11, cieLabCIELAB.a, 0.001);
			Assert.AreEqual(-46.08, cieLabCIELAB.b, 0.001);

			// The clone holds the newly set coordinates.
			Assert.AreEqual(45.25, testCloneCIELAB.L, 0.001);
			Assert.AreEqual(-57.94, testCloneCIELAB.a, 0.001);
			Assert.AreEqual(18.92, testCloneCIELAB.b, 0.001);

			//Density Clone Test.
			ColorData densityColor = new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), 1.0, 2.0, 3.0, 4.0, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Plain ColorData rather than the mock, built with Lab plus four explicit densities,
			// so cloning of stored density is covered too.
			ColorData densityClone = (ColorData)densityColor.Clone();
			Assert.AreEqual(densityColor.GetLab(), densityClone.GetLab());
			// GetDensity() with no argument returns the whole density value, compared as a unit
			// here; the per-response reads below check each channel on its own.
			Assert.AreEqual(densityColor.GetDensity(), densityClone.GetDensity());

			Assert.AreEqual(60.51, densityClone.GetLab().L, 0.001);
			Assert.AreEqual(-34.11, densityClone.GetLab().a, 0.001);
			Assert.AreEqual(-46.08, densityClone.GetLab().b, 0.001);

			// The density arguments after the Lab map in order to VISUAL, ANSI_T, ANSI_E and
			// ANSI_A; with inputs 1.0 to 4.0, each read returns its position's value.
			Assert.AreEqual(1, densityClone.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL)); //VISUAL index is 0.
			Assert.AreEqual(2, densityClone.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T)); //ANSI_T index is 1.
			Assert.AreEqual(3, densityClone.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E)); //ANSI_E index is 2.
			Assert.AreEqual(4, densityClone.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A)); //ANSI_A index is 3.
		}

		/// <summary>
		/// Tests the equals method
		/// </summary>
		[Test]
		public void test_EqualsFunction()
		{
			// refls1 and refls2 differ only at index 9 (1.0 versus 9.0), so the first comparison
			// shows that a single differing element breaks equality.
			double[] refls1 = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			double[] refls2 = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 9.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 };

			double[] refls3 = new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 };

			// refls4 is a separate array with the same contents as refls3. Their instances are
			// expected to be equal, so Equals compares reflectance by value, not by array
			// reference.
			double[] refls4 = new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 };

			// cieLab and cieLab3 are separate values with identical components.
			CIELABCOORD cieLab = new CIELABCOORD(60.51, -34.11, -46.08);
			CIELABCOORD cieLab2 = new CIELABCOORD(45.25, -57.94, 18.92);
			CIELABCOORD cieLab3 = new CIELABCOORD(60.51, -34.11, -46.08);

			ColorData data1 = new ColorData(refls1, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			ColorData data2 = new ColorData(refls2, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			// Single-array form; only the reflectance differs, at index 9.
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			data2 = new ColorData(refls4, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			// Different arrays holding equal values give equal instances.
			Assert.IsTrue(data1.Equals(data2));

			// Five-argument form (refls, polarized, d65, ...). Only the polarized array differs
			// here, refls1 versus refls2.
			data1 = new ColorData(refls1, refls1, refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			data2 = new ColorData(refls1, refls2, refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			Assert.IsFalse(data1.Equals(data2));

			// Only the D65 array differs here, refls2 versus refls3.
			data1 = new ColorData(refls1, refls2, refls2, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			data2 = new ColorData(refls1, refls2, refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			Assert.IsFalse(data1.Equals(data2));

			// All three arrays are the same references, so the instances are equal.
			data1 = new ColorData(refls1, refls2, refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			data2 = new ColorData(refls1, refls2, refls3, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			Assert.IsTrue(data1.Equals(data2));

			data1 = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab3, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Lab-only instances with equal coordinates and the same illuminant/observer are
			// equal.
			Assert.IsTrue(data1.Equals(data2));

			data1 = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Same coordinates under a different EIllumObs value compare unequal, so the
			// illuminant/observer takes part in equality.
			data2 = new ColorData(cieLab3, EIllumObs.DIFFUSE_D2_0, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab2, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Differing Lab coordinates under the same illuminant compare unequal.
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Both the coordinates and the illuminant differ.
			data2 = new ColorData(cieLab2, EIllumObs.D65_DIFFUSE_D2_0, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//ALL DENSITY
			data1 = new ColorData(cieLab, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab3, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			Assert.IsTrue(data1.Equals(data2));

			data1 = new ColorData(cieLab, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Only the ANSI_A density (fourth argument) differs, 1 versus 2.
			data2 = new ColorData(cieLab3, 1, 1, 1, 2, EIllumObs.D50, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(cieLab, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Only the density status differs, STATUS_T versus STATUS_UNKNOWN.
			data2 = new ColorData(cieLab3, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_UNKNOWN);
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(cieLab, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab2, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			// Only the Lab differs while all densities match.
			Assert.IsFalse(data1.Equals(data2));

			data1 = new ColorData(cieLab, 1, 1, 1, 1, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab2, 1, 1, 1, 1, EIllumObs.DIFFUSE_D2_0, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//DENSITY ONLY
			data1 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			Assert.IsTrue(data1.Equals(data2));

			//ANSI_T
			data1 = new ColorData(1, 2, 1, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//ANSI_A
			data1 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(1, 1, 1, 2, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//Visual
			data1 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(2, 1, 1, 1, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//ANSI_E
			data1 = new ColorData(1, 1, 2, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//Status Type
			data1 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_T);
			data2 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_A);
			Assert.IsFalse(data1.Equals(data2));

			//Unknown
			data1 = new ColorData(1, 1, 1, 1, EDensityStatus.STATUS_UNKNOWN);
			data2 = new ColorData(2, 1, 1, 1, EDensityStatus.STATUS_T);
			Assert.IsFalse(data1.Equals(data2));

			//LAB in ALL DENSITY
			data1 = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);
			data2 = new ColorData(cieLab, 0.6371209720878126, 1.0569083637373693, 0.3511192405886697, 0.1522331000011077, EIllumObs.D50, EDensityStatus.STATUS_T);
			Assert.IsTrue(data1.Equals(data2));
		}

		/// <summary>
		/// Reflectance passed to the single-array constructor is read back unchanged.
		/// </summary>
		[Test]
		public void TestGetRefls()
		{
			double[] refls = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			ColorData data = new ColorData(refls, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			// Compare.ArrayOneDimension checks the values returned against the input array.
			Assert.IsTrue(Compare.ArrayOneDimension(refls, data.GetRefls()));
		}

		/// <summary>
		/// No refl data set, data not available
		/// Should not throw out an error.
		/// </summary>
		[Test]
		public void TestGetReflsEmptyReflectanceData()
		{
			//If you pass an array of zeros for the reflectance data.. 
			ColorData data = new ColorData(new double[13], 1.0, 0.5, 0.2, 0.1, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			// A 13-element array of zeros, shorter than the 31 used elsewhere, is reported as no
			// reflectance. No Lab is available from it, while the four explicit densities are
			// still kept.
			Assert.IsFalse(data.IsReflsAvailable());
			Assert.IsFalse(data.IsLabAvailable());
			Assert.IsTrue(data.IsDensityAvailable());
			Assert.IsFalse(data.IsPolarizedReflsAvailable());
			Assert.IsFalse(data.IsD65ReflsAvailable());
			// This constructor takes no polarized flag, and the density is reported as not
			// polarized.
			Assert.IsFalse(data.IsDensityPolarized());

			// Each response returns the value passed in its position: 1.0, 0.5, 0.2, 0.1.
			Assert.AreEqual(1.0, data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL));
			Assert.AreEqual(0.5, data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T));
			Assert.AreEqual(0.2, data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E));
			Assert.AreEqual(0.1, data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A));
		}

		/// <summary>
		/// Only density is set, no LAB or refl values
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetReflsNotSetOnlyDensity()
		{
			// Only densities exist, so GetRefls must throw. If it returned, Assert.Fail would
			// raise an assertion exception of a different type and the test would fail.
			new ColorData(0.0, 1.0, 2.0, 3.0, EDensityStatus.STATUS_T).GetRefls();
			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Cielab is set, no density or refl
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetReflsNotSetOnlyLAB()
		{
			// A Lab-only instance holds no reflectance, so GetRefls throws.
			new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), EIllumObs.D50, EDensityStatus.STATUS_T).GetRefls();
			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Holding both Lab and densities still gives no reflectance to return.
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetReflsNotSetOnlyLABAndDensity()
		{
			new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), 1.0, 1.0, 1.0, 1.0, EIllumObs.D50, EDensityStatus.STATUS_T).GetRefls();
			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Make sure that the d65Reflectance is the same as inputted
		/// </summary>
		[Test]
		public void TestGetD65Refls()
		{
			double[] refls = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			//D65 is same size as refl..
			double[] d65Refl = new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 };
			// Passing refls as both the reflectance and the polarized argument leaves D65 as the
			// only distinct array, so the check ties GetD65Refls to the third argument.
			ColorData data = new ColorData(refls, refls, d65Refl, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			Assert.IsTrue(Compare.ArrayOneDimension(d65Refl, data.GetD65Refls()));
		}

		[Test]
		public void TestGetPolarizedRefls()
		{
			double[] refls = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			//D65 refls same size as refl..
			double[] d65Refl = new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 };

			//Polarized refl same size as refl...
			double[] polarizedRefl = new double[31] { 3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0,
													  3.0, 3.0, 3.0, 3.0, 3.0, 3.0, 3.0 };

			// Three distinct arrays in (refls, polarized, d65) order; each getter is checked
			// against its own argument.
			ColorData data = new ColorData(refls, polarizedRefl, d65Refl, EIllumObs.D50_10, EDensityStatus.STATUS_E);
			Assert.IsTrue(Compare.ArrayOneDimension(d65Refl, data.GetD65Refls()));
			Assert.IsTrue(Compare.ArrayOneDimension(polarizedRefl, data.GetPolarizedRefls()));
		}

		[Test]
		public void TestPolarizedUseCorrectLabAndDensity()
		{
			//Polarized should override the null behavior..
			ColorDataMock.UseBaseSetLABFromReflsBehavior = false;
			ColorDataMock.UseBaseGetDensityStructBehavior = false;
			// The struct GetDensity() is expected to return while base density behavior is off; it
			// is compared whole at the end of this test.
			ColorDataMock.GetDensityStructDensityReturn = new DENSITYSTRUCT(1, 2, 3, 4, -1, -1, -1, -1, -1);

			double[] refls = new double[31] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0,
													  1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 
													  1.0};

			//D65 refls same size as refl..
			double[] d65Refl = new double[31] { 2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0,
													  2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 };

			//No polarized reflectances..
			ColorDataMock data = new ColorDataMock(refls);
			// With no polarized array, both Lab and density are computed from the plain
			// reflectance.
			Assert.AreEqual(refls, data.SetLABFromRefls);
			Assert.AreEqual(refls, data.GetDensityStructRefls);

			//Give it some polarized refls, and density should use those..
			double[] polarizedRefls = new double[31] { 4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0,
													  4.0, 4.0, 4.0, 4.0, 4.0, 4.0, 4.0 };

			// With a polarized array present, Lab still comes from the plain reflectance, but
			// density is computed from the polarized one.
			data = new ColorDataMock(refls, polarizedRefls, d65Refl);
			Assert.AreEqual(refls, data.SetLABFromRefls);
			Assert.AreEqual(polarizedRefls, data.GetDensityStructRefls);
			// GetDensity() hands back the canned struct, showing the density came through the
			// mock's override.
			Assert.AreEqual(ColorDataMock.GetDensityStructDensityReturn, data.GetDensity());
		}

		/// <summary>
		/// Only density is set, no LAB, refl or d65 refl values
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetD65ReflsNotSetOnlyDensity()
		{
			// Density-only instance; there is no D65 reflectance to return, so the getter throws.
			ColorData data = new ColorData(0.0, 1.0, 2.0, 3.0, EDensityStatus.STATUS_T);

			data.GetD65Refls();
			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only density is set, no LAB, refl or polarized refl values
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetPolarizedReflsNotSetOnlyDensity()
		{
			// Density-only instance; there is no polarized reflectance, so the getter throws.
			ColorData data = new ColorData(0.0, 1.0, 2.0, 3.0, EDensityStatus.STATUS_T);

			data.GetPolarizedRefls();
			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Cielab is set, no density, refl values or D65Refl
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetD65ReflsNotSetOnlyLAB()
		{
			// Lab alone yields no D65 reflectance.
			ColorData data = new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), EIllumObs.D50, EDensityStatus.STATUS_T);
			data.GetD65Refls();

			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Cielab and dentisy is set, no D65Refl values
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetD65ReflsNotSetOnlyLABAndDensity()
		{
			// Adding densities to the Lab still yields no D65 reflectance.
			ColorData data = new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), 1.0, 1.0, 1.0, 1.0, EIllumObs.D50, EDensityStatus.STATUS_T);
			data.GetD65Refls();

			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Cielab is set, no density, refl values or PolarizedRefl
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetPolarizedReflsNotSetOnlyLAB()
		{
			// Lab alone yields no polarized reflectance.
			ColorData data = new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), EIllumObs.D50, EDensityStatus.STATUS_T);
			data.GetPolarizedRefls();

			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Cielab and dentisy is set, no PolarizedRefl values
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetPolarizedReflsNotSetOnlyLABAndDensity()
		{
			// Adding densities to the Lab still yields no polarized reflectance.
			ColorData data = new ColorData(new CIELABCOORD(60.51, -34.11, -46.08), 1.0, 1.0, 1.0, 1.0, EIllumObs.D50, EDensityStatus.STATUS_T);
			data.GetPolarizedRefls();

			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only Density is set, LAB values should of thrown an error
		/// </summary>
		[Test, ExpectedException(typeof(ExceptionColorDataNotFound))]
		public void TestGetLABDensitySet()
		{
			// There is neither Lab nor reflectance to use, so GetLab throws; densities alone are
			// not turned back into Lab.
			new ColorData(0.0, 1.0, 2.0, 3.0, EDensityStatus.STATUS_T).GetLab();

			//Should of thrown out an exception..
			Assert.Fail("Should have thrown an ExceptionColorDataNotFound");
		}

		/// <summary>
		/// Only LAB is set, LAB is returned.
		/// </summary>
		[Test]
		public void TestGetLABLabSet()
		{
			CIELABCOORD cieLab = new CIELABCOORD(50.36, 71.87, -5.99);
			// The Lab passed in is returned within 0.01 per component.
			CIELABCOORD testResult = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T).GetLab();

			Assert.AreEqual(cieLab.L, testResult.L, 0.01);
			Assert.AreEqual(cieLab.a, testResult.a, 0.01);
			Assert.AreEqual(cieLab.b, testResult.b, 0.01);
		}

		/// <summary>
		/// LAB and Density are set, LAB will be returned
		/// </summary>
		[Test]
		public void TestGetLABLabAndDensitySet()
		{
			CIELABCOORD cieLab = new CIELABCOORD(50.36, 71.87, -5.99);
			// Supplying densities as well does not change the stored Lab.
			CIELABCOORD testResult = new ColorData(cieLab, 1.0, 1.0, 1.0, 1.0, EIllumObs.D50, EDensityStatus.STATUS_T).GetLab();

			Assert.AreEqual(cieLab.L, testResult.L, 0.01);
			Assert.AreEqual(cieLab.a, testResult.a, 0.01);
			Assert.AreEqual(cieLab.b, testResult.b, 0.01);
		}

		/// <summary>
		/// LAB is only set, density will be calculated and returned
		/// </summary>
		[Test]
		public void TestGetDensityLabSet()
		{
			CIELABCOORD cieLab = new CIELABCOORD(50.36, 71.87, -5.99);
			ColorData data = new ColorData(cieLab, EIllumObs.D50, EDensityStatus.STATUS_T);

			// Density counts as available with only Lab given, because it is derived from the Lab.
			Assert.IsTrue(data.IsDensityAvailable());

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			// Expected derived values for this Lab, checked to 0.001; any change in the
			// Lab-to-density path will move them.
			Assert.AreEqual(0.6130654228761518, visualDensity, 0.001);
			Assert.AreEqual(0.2667877540885619, ansiTDensity, 0.001);
			Assert.AreEqual(1.7259845688923612, ansiEDensity, 0.001);
			Assert.AreEqual(0.6907459338371187, ansiADensity, 0.001);
		}

		/// <summary>
		/// LAB and density are both set, density will be returns
		/// </summary>
		[Test]
		public void TestGetDensityLabAndDensitySet()
		{
			CIELABCOORD cieLab = new CIELABCOORD(50.36, 71.87, -5.99);
			ColorData data = new ColorData(cieLab, 1.0, 2.0, 3.0, 4.0, EIllumObs.D50, EDensityStatus.STATUS_T);

			// Both Lab and explicit densities are present; the explicit values are what come back.
			Assert.IsTrue(data.IsDensityAvailable());

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			// The densities equal the constructor inputs, not values derived from the Lab.
			Assert.AreEqual(1.0, visualDensity, 0.001);
			Assert.AreEqual(2.0, ansiTDensity, 0.001);
			Assert.AreEqual(3.0, ansiEDensity, 0.001);
			Assert.AreEqual(4.0, ansiADensity, 0.001);
		}

		/// <summary>
		/// Only density is set, density will be returned
		/// </summary>
		[Test]
		public void TestGetDensityDensitySet()
		{
			// Density-only instance whose visual density is 0.0.
			ColorData data = new ColorData(0.0, 1.0, 2.0, 3.0, EDensityStatus.STATUS_T);

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			// A stored visual density of 0.0 is returned as given; it is not treated as missing.
			Assert.AreEqual(0.0, visualDensity, 0.001);
			Assert.AreEqual(1.0, ansiTDensity, 0.001);
			Assert.AreEqual(2.0, ansiEDensity, 0.001);
			Assert.AreEqual(3.0, ansiADensity, 0.001);
		}

		/// <summary>
		/// Reflectance and density are set, density will be returned and LAB calculated from the reflectance
		/// </summary>
		[Test]
		public void TestGetDensityLabFromRefls()
		{
			// A 31-point reflectance curve, repeated in the next two tests so that only the
			// polarized argument differs between them.
			double[] refls = new double[31] { 35.06, 47.4, 57.32,
                                              64.08, 70.88, 74.9,
                                              76.04, 75.88, 74.97,
                                              72.88, 70.16, 65.07,
                                              58.21, 50.28, 41.13,
                                              31.42, 22.5, 16.59,
                                              12.62, 10.29, 9.08,
                                              8.34, 8.1, 8.29,
                                              8.98, 10.56, 12.11,
                                              12.81, 12.74, 11.84,
                                              10.14 };

			// The seven-argument constructor has no polarized flag; the last assertion shows it
			// defaults to non-polarized.
			ColorData data = new ColorData(refls, 1.0, 2.0, 3.0, 4.0, EIllumObs.D50, EDensityStatus.STATUS_T);

			Assert.IsTrue(data.IsDensityAvailable());

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			// Explicit densities are returned as given even though reflectance is present to
			// compute them from.
			Assert.AreEqual(1.0, visualDensity, 0.001);
			Assert.AreEqual(2.0, ansiTDensity, 0.001);
			Assert.AreEqual(3.0, ansiEDensity, 0.001);
			Assert.AreEqual(4.0, ansiADensity, 0.001);

			//make sure that the data was recorded as well...
			Assert.AreEqual(ColorLib.ReflToCIELab(refls, EIllumObs.D50), data.GetLab());
			// The reflectance is stored alongside the explicit densities. The Lab check just above
			// compares against ColorLib.ReflToCIELab under the same D50 setting.
			Assert.AreEqual(refls, data.GetRefls());
			Assert.IsFalse(data.IsDensityPolarized());
		}

		/// <summary>
		/// Reflectance and density are set, density will be returned in non-polarized orientation
		/// </summary>
		[Test]
		public void TestGetDensityLabFromReflsNonPolarized()
		{
			double[] refls = new double[31] { 35.06, 47.4, 57.32,
                                              64.08, 70.88, 74.9,
                                              76.04, 75.88, 74.97,
                                              72.88, 70.16, 65.07,
                                              58.21, 50.28, 41.13,
                                              31.42, 22.5, 16.59,
                                              12.62, 10.29, 9.08,
                                              8.34, 8.1, 8.29,
                                              8.98, 10.56, 12.11,
                                              12.81, 12.74, 11.84,
                                              10.14 };

			// Passing false explicitly gives the same results as the seven-argument form above.
			ColorData data = new ColorData(refls, 1.0, 2.0, 3.0, 4.0, EIllumObs.D50, EDensityStatus.STATUS_T, false);

			Assert.IsTrue(data.IsDensityAvailable());

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			Assert.AreEqual(1.0, visualDensity, 0.001);
			Assert.AreEqual(2.0, ansiTDensity, 0.001);
			Assert.AreEqual(3.0, ansiEDensity, 0.001);
			Assert.AreEqual(4.0, ansiADensity, 0.001);

			//make sure that the data was recorded as well...
			Assert.AreEqual(ColorLib.ReflToCIELab(refls, EIllumObs.D50), data.GetLab());
			Assert.AreEqual(refls, data.GetRefls());
			Assert.IsFalse(data.IsDensityPolarized());
		}

		/// <summary>
		/// Reflectance and density are set, density will be returned in polarized orientation
		/// </summary>
		[Test]
		public void TestGetDensityLabFromReflsPolarized()
		{
			double[] refls = new double[31] { 35.06, 47.4, 57.32,
                                              64.08, 70.88, 74.9,
                                              76.04, 75.88, 74.97,
                                              72.88, 70.16, 65.07,
                                              58.21, 50.28, 41.13,
                                              31.42, 22.5, 16.59,
                                              12.62, 10.29, 9.08,
                                              8.34, 8.1, 8.29,
                                              8.98, 10.56, 12.11,
                                              12.81, 12.74, 11.84,
                                              10.14 };

			// Passing true marks the density as polarized; the densities still come back as given,
			// and Lab still comes from the plain reflectance.
			ColorData data = new ColorData(refls, 1.0, 2.0, 3.0, 4.0, EIllumObs.D50, EDensityStatus.STATUS_T, true);

			Assert.IsTrue(data.IsDensityAvailable());

			double visualDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_VISUAL);
			double ansiTDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_T);
			double ansiEDensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_E);
			double ansiADensity = data.GetDensity(EDensityResponse.DENSITY_RESPONSE_ANSI_A);

			Assert.AreEqual(1.0, visualDensity, 0.001);
			Assert.AreEqual(2.0, ansiTDensity, 0.001);
			Assert.AreEqual(3.0, ansiEDensity, 0.001);
			Assert.AreEqual(4.0, ansiADensity, 0.001);

			//make sure that the data was recorded as well...
			Assert.AreEqual(ColorLib.ReflToCIELab(refls, EIllumObs.D50), data.GetLab());
			Assert.AreEqual(refls, data.GetRefls());
			// Only IsDensityPolarized differs from the two previous tests.
			Assert.IsTrue(data.IsDensityPolarized());
		}
	}
}
