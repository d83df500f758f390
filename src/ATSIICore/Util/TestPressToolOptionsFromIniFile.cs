/*
 * NUnit fixture that checks how GetVacuumWarmupSleepMS clamps and falls back. SetUp builds a fresh
 * options object over TestingINIFileFactory. Each test writes raw text to
 * Measurement/VacuumWarmupSleepTimeMS with SetValue and asserts the result for values below zero,
 * above the 5000 ms cap, and unparsable in both modes.
 */
using System;
using NUnit.Framework;
using AlraLio.Utility;
using AlraLio.Utility.IniFile;

namespace ATSIICore.Util
{
    [TestFixture]
    public class TestPressToolOptionsFromIniFile
    {
        private PressToolOptionsFromIniFile _iniFile;

        [SetUp]
        public void SetUp()
        {
            _iniFile = new PressToolOptionsFromIniFile(new TestingINIFileFactory());
        }

        [Test]
        public void TestGetVacuumWarmupSleepMSItxLessThanMin()
        {
            // -10 is below the lower bound, so the clamp must return 0.
            _iniFile.SetValue("Measurement", "VacuumWarmupSleepTimeMS", "-10");
            Assert.AreEqual(0, _iniFile.GetVacuumWarmupSleepMS(false));
        }

        [Test]
        public void Test_GetVacuumWarmupSleepITXOverMax()
        {
            // One above the cap, 5001, must clamp down to 5000.
            _iniFile.SetValue("Measurement", "VacuumWarmupSleepTimeMS", ((Convert.ToInt32(PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_MAX)+1)).ToString());
            Assert.AreEqual(PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_MAX, _iniFile.GetVacuumWarmupSleepMS(false));
        }

        [Test]
        public void TestGetVacuumWarmupSleepITXDefault()
        {
            // Unparsable text must make the read fall back to the ITX default, 2000 ms, which is
            // inside the clamp.
            _iniFile.SetValue("Measurement", "VacuumWarmupSleepTimeMS", "Not an int value");
            Assert.AreEqual(PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_ITX, _iniFile.GetVacuumWarmupSleepMS(false));
        }

        [Test]
        public void Test_GetVacuumWarmupSleepMS_Belrero_Default()
        {
            _iniFile.SetValue("Measurement", "VacuumWarmupSleepTimeMS", "Not an int value");
            // The same unparsable text in Belrero mode must give that mode's default, 0 ms.
            Assert.AreEqual(PressToolOptionsFromIniFile.Defaults.VACUUM_WARMUP_SLEEP_TIME_MS_BELRERO, _iniFile.GetVacuumWarmupSleepMS(true));
        }
    }
}
