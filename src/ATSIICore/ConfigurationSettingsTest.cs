/*
 * Tests how ConfigurationSettings.Configure turns a numeric level and an application type into the
 * answers the rest of the program asks for. SetUp gives every test a new ConfigurationSettings,
 * and each test calls Configure before asserting on mode, Belrero flag, measurement, MIF,
 * density-only, G7 and ISO. The levels act as sums of flag values: besides the mode and Belrero
 * values, 2 turns measurement off, 4 turns MIF off, and 1 turns G7 and ISO on for EasyTrax.
 * IntelliTrax reports G7 and ISO enabled even at level 0.
 */
using NUnit.Framework;
using Rhino.Mocks;
using ATSIICore;

namespace ATSIICore
{
	[TestFixture]
	public class ConfigurationSettingsTest
	{
		/// <summary>
		/// Object under test, replaced in SetUp so a level configured by one test never carries
		/// into the next.
		/// </summary>
		private ConfigurationSettings target;
		/// <summary>
		/// Rhino Mocks repository, recreated per test and verified in TearDown.
		/// </summary>
		private MockRepository mocks;

		[SetUp]
		public void SetUp()
		{
			mocks = new MockRepository();
			// A new instance per test means every assertion reflects only the Configure call made
			// in that test.
			target = new ConfigurationSettings();
		}

		[TearDown]
		public void TearDown()
		{
			// Runs after each test and checks every expectation recorded on the repository during
			// that test.
			mocks.VerifyAll();
		}

		[Test]
		public void TestITXDensity()
		{
			// Level 8 alone gives density mode and no Belrero flag; 16 gives spectral and 24
			// gives ICC profile, so these three levels pick the mode.
			target.Configure(8, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.DENSITY_MODE, target.GetApplicationMode());
            Assert.IsFalse(target.IsBelreroApplication());
		}

		[Test]
		public void TestITXSpectro()
		{
			target.Configure(16, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
			Assert.IsFalse(target.IsBelreroApplication());
		}

		[Test]
		public void TestITXIcc()
		{
			target.Configure(24, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.PROFILE_ICC, target.GetApplicationMode());
			Assert.IsFalse(target.IsBelreroApplication());
		}

		[Test]
		public void TestBelreroDensity()
		{
			// Level 40 is 8 plus 32, and 48 and 56 likewise add 32 to the spectral and profile
			// levels; the extra 32 turns on the Belrero flag and leaves the mode unchanged.
			target.Configure(40, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.DENSITY_MODE, target.GetApplicationMode());
			Assert.IsTrue(target.IsBelreroApplication());
		}

		[Test]
		public void TestBelreroSpectro()
		{
			target.Configure(48, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
			Assert.IsTrue(target.IsBelreroApplication());
		}

		[Test]
		public void TestBelreroIcc()
		{
			target.Configure(56, EApplicationType.INTELLITRAX);
			Assert.AreEqual(EApplicationMode.PROFILE_ICC, target.GetApplicationMode());
			Assert.IsTrue(target.IsBelreroApplication());
		}

		[Test]
		public void TestMeasurementEnabled()
		{
			// Level 0 has no flag set, so measurement stays available.
			target.Configure(0, EApplicationType.INTELLITRAX);
			Assert.IsTrue(target.MeasurementAvailable());
		}

		[Test]
		public void TestMeasurementDisabled()
		{
			// Level 2 sets only the measurement flag, which turns measurement off.
			target.Configure(2, EApplicationType.INTELLITRAX);
			Assert.IsFalse(target.MeasurementAvailable());
		}

		[Test]
		public void TestMifEnabled()
		{
			// Level 0 leaves the MIF flag clear, so MIF is on.
			target.Configure(0, EApplicationType.INTELLITRAX);
			Assert.IsTrue(target.IsMIFEnabled());
		}
		
		[Test]
		public void TestMifDisabled()
		{
			// Level 4 sets the MIF flag, which turns MIF off.
			target.Configure(4, EApplicationType.INTELLITRAX);
			Assert.IsFalse(target.IsMIFEnabled());
		}

		[Test]
		public void TestMifEnabledEasyTrax()
		{
			// The MIF flag behaves the same for EasyTrax as for IntelliTrax.
			target.Configure(0, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.IsMIFEnabled());
		}

		[Test]
		public void TestMifDisabledEasyTrax()
		{
			target.Configure(4, EApplicationType.EASYTRAX);
			Assert.IsFalse(target.IsMIFEnabled());
		}

		[Test]
		public void TestPdcLiteIi()
		{
			// Level 44 is 32 plus 8 plus 4: Belrero and density, with MIF off and measurement
			// still on because 2 is not set.
			target.Configure(44, EApplicationType.INTELLITRAX);
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.MeasurementAvailable());
			Assert.IsFalse(target.IsMIFEnabled());
		}

		[Test]
		public void TestCTXDensity()
		{
			// Level 8 on EasyTrax leaves flag 1 clear, so besides density mode G7 and ISO both
			// report false while MIF stays on.
			target.Configure(8, EApplicationType.EASYTRAX);
			Assert.AreEqual(EApplicationMode.DENSITY_MODE, target.GetApplicationMode());
			Assert.IsFalse(target.IsBelreroApplication());
			Assert.IsTrue(target.IsMIFEnabled());
			Assert.IsFalse(target.IsG7Enabled());
			Assert.IsFalse(target.IsISOEnabled());
		}

		[Test]
		public void TestCTXSpectro()
		{
			target.Configure(16, EApplicationType.EASYTRAX);
			Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
			Assert.IsFalse(target.IsBelreroApplication());
			Assert.IsTrue(target.IsMIFEnabled());
            Assert.IsFalse(target.IsG7Enabled());
            Assert.IsFalse(target.IsISOEnabled());
		}

        [Test]
        public void TestCTXSpectroG7()
        {
            // Level 17 is 16 plus 1: spectral mode with flag 1 set, so G7 and ISO both turn on.
            target.Configure(17, EApplicationType.EASYTRAX);
            Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
            Assert.IsFalse(target.IsBelreroApplication());
            Assert.IsTrue(target.IsMIFEnabled());
            Assert.IsTrue(target.IsG7Enabled());
            Assert.IsTrue(target.IsISOEnabled());
        }

		[Test]
		public void TestCTXBelreroDensity()
		{
			// Level 40 on EasyTrax keeps MIF on, since flag 4 is clear.
			target.Configure(40, EApplicationType.EASYTRAX);
			Assert.AreEqual(EApplicationMode.DENSITY_MODE, target.GetApplicationMode());
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.IsMIFEnabled());
		}

		[Test]
		public void TestCTXBelreroSpectro()
		{
            // Level 48 is the Belrero spectral level without flag 1, so G7 and ISO stay off.
            target.Configure(48, EApplicationType.EASYTRAX);
			Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.IsMIFEnabled());
            Assert.IsFalse(target.IsG7Enabled());
            Assert.IsFalse(target.IsISOEnabled());
		}

        [Test]
        public void TestCTXBelreroSpectroG7()
        {
            // Level 49 is 48 plus 1, the Belrero spectral level with G7 and ISO added.
            target.Configure(49, EApplicationType.EASYTRAX);
            Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
            Assert.IsTrue(target.IsBelreroApplication());
            Assert.IsTrue(target.IsMIFEnabled());
            Assert.IsTrue(target.IsG7Enabled());
            Assert.IsTrue(target.IsISOEnabled());
        }

		[Test]
		public void TestCTXMeasurementEnabled()
		{
			target.Configure(0, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.MeasurementAvailable());
		}

		[Test]
		public void TestCTXMeasurementDisabled()
		{
			target.Configure(2, EApplicationType.EASYTRAX);
			Assert.IsFalse(target.MeasurementAvailable());
		}

		[Test]
		public void TestMifEnabledCTX()
		{
			target.Configure(0, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.IsMIFEnabled());
		}

		[Test]
		public void TestMifDisabledCTX()
		{
			target.Configure(4, EApplicationType.EASYTRAX);
			Assert.IsFalse(target.IsMIFEnabled());
		}

		[Test]
		public void TestPDCLE()
		{
			// Level 40 is 32 plus 8, the Belrero density level; density mode makes IsDensityOnly
			// true and flag 1 clear keeps G7 and ISO off.
			target.Configure(40, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.MeasurementAvailable());
			Assert.IsTrue(target.IsMIFEnabled());
			Assert.IsTrue(target.IsDensityOnly());
			Assert.IsFalse(target.IsG7Enabled());
			Assert.IsFalse(target.IsISOEnabled());
			Assert.AreEqual(EApplicationMode.DENSITY_MODE, target.GetApplicationMode());
		}
		
		[Test]
		public void TestPDCSE()
		{
			// Level 48 is 32 plus 16; spectral mode makes IsDensityOnly false.
			target.Configure(48, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.MeasurementAvailable());
			Assert.IsTrue(target.IsMIFEnabled());
			Assert.IsFalse(target.IsDensityOnly());
			Assert.IsFalse(target.IsG7Enabled());
            Assert.IsFalse(target.IsISOEnabled());
            Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
		}

        [Test]
        public void TestPDCSE_Plus()
        {
			// Level 49 adds flag 1 to 48, so only G7 and ISO change from the case above.
			target.Configure(49, EApplicationType.EASYTRAX);
			Assert.IsTrue(target.IsBelreroApplication());
			Assert.IsTrue(target.MeasurementAvailable());
			Assert.IsTrue(target.IsMIFEnabled());
			Assert.IsFalse(target.IsDensityOnly());
			Assert.IsTrue(target.IsG7Enabled());
			Assert.IsTrue(target.IsISOEnabled());
			Assert.AreEqual(EApplicationMode.SPECTRAL_MODE, target.GetApplicationMode());
        }

        [Test]
        public void TestG7EnabledEasyTrax()
        {
            // Configuring the same object twice shows a later Configure replaces the earlier
            // answer: level 1 gives G7 on, then level 0 gives it off.
            target.Configure(1, EApplicationType.EASYTRAX);
            Assert.IsTrue(target.IsG7Enabled());
            target.Configure(0, EApplicationType.EASYTRAX);
            Assert.IsFalse(target.IsG7Enabled());
        }

        [Test]
        public void TestG7EnabledIntelliTraxTrax()
        {
            // For IntelliTrax G7 stays on after reconfiguring to 0, so flag 1 only decides G7 for
            // EasyTrax.
            target.Configure(1, EApplicationType.INTELLITRAX);
            Assert.IsTrue(target.IsG7Enabled());
            target.Configure(0, EApplicationType.INTELLITRAX);
            Assert.IsTrue(target.IsG7Enabled());
        }

        [Test]
        public void TestISOEnabledEasyTrax()
        {
            // ISO follows flag 1 for EasyTrax exactly as G7 does: on at 1, off at 0.
            target.Configure(1, EApplicationType.EASYTRAX);
            Assert.IsTrue(target.IsISOEnabled());
            target.Configure(0, EApplicationType.EASYTRAX);
            Assert.IsFalse(target.IsISOEnabled());
        }

        [Test]
        public void TestISOEnabledIntelliTraxTrax()
        {
            // For IntelliTrax ISO stays on at both 1 and 0, matching the G7 behaviour above.
            target.Configure(1, EApplicationType.INTELLITRAX);
            Assert.IsTrue(target.IsISOEnabled());
            target.Configure(0, EApplicationType.INTELLITRAX);
            Assert.IsTrue(target.IsISOEnabled());
        }
	}
}
