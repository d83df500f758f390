/*
 * Checks that an SDF job path written through ATS2IniFile, backed by a testing factory, reads back
 * unchanged, then restores the earlier value and checks that too.
 */
using ATSIICore;
using NUnit.Framework;
using AlraLio.Utility.IniFile;

namespace ATSIICore
{
    [TestFixture]
    public class TestAts2INI
    {
        [Test]
        public void TestSDFJobPath()
        {
            ATS2IniFile ini = new ATS2IniFile(new TestingINIFileFactory());

            var savedValue = ini.GetSDFJobPath();
            
            ini.SetSDFJobPath("Job Path");
            Assert.AreEqual(ini.GetSDFJobPath(), "Job Path", "Did not save SDF Job Path");
            
            ini.SetSDFJobPath(savedValue);
            Assert.AreEqual(savedValue, ini.GetSDFJobPath());
            
        }

    }
}
