using System.Collections;
using System.IO;
using System.Text;
using ATSII;
using ATSIICore;
using ATSIICore.Util;
using AlraLio.Utility.IniFile;
using ColorBar;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// ATSII.ini, PressTool.ini and ATSIIInst.ini, read at the start, and read and written back
    /// by the settings classes through the program's INIFileFactory.
    /// </summary>
    [TestFixture]
    public class SettingsTests
    {
        /// <summary>
        /// The ini files are written and read back as Windows-1252, so the expected strings below
        /// compare character for character with what the settings classes write.
        /// </summary>
        private static readonly Encoding ANSI = Encoding.GetEncoding(1252);
        private string m_directory;

        [SetUp]
        public void SetUp()
        {
            // Each test gets its own empty folder, named with a new GUID, so no test sees ini
            // files written by another.
            m_directory = Path.Combine(Path.GetTempPath(), "SettingsTests" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_directory);
        }

        [TearDown]
        public void TearDown()
        {
            // The recursive delete also removes every file the settings classes wrote back during
            // the test.
            Directory.Delete(m_directory, true);
        }

        private void Write(string fileName, string text)
        {
            File.WriteAllText(Path.Combine(m_directory, fileName), text, ANSI);
        }

        private string Read(string fileName)
        {
            // CRLF is turned into LF so that the expected file contents can be written with "\n"
            // whatever line ending the writer uses.
            return File.ReadAllText(Path.Combine(m_directory, fileName), ANSI).Replace("\r\n", "\n");
        }

        [Test]
        public void StartReadsTheFolderGivenOnTheCommandLine()
        {
            Write("ATSII.ini", "[Default]\nDefaultJobName=Press 2\n");
            Write("PressTool.ini", "[UI]\nVisibleGraphs=3\n");
            Write("ATSIIInst.ini", "[handhelddevice]\nport=COM7\n");
            // The folder passed as the first command-line argument is where all three ini files
            // are read from.
            Program.ReadSettings(new[] { m_directory });
            Assert.AreEqual("Press 2", Program.ATS2IniFile.GetDefaultJobName());
            Assert.AreEqual(3, Program.PressToolOptions.GetNumberOfVisibleGraphs());
            Assert.AreEqual("COM7", Program.InstrumentOptions.GetHandheldPort());
        }

        [Test]
        public void StartReadsTheRepositorySettingsWithTheInstrumentsOnThisMachine()
        {
            // With no arguments the files in m_directory are not used, so these values come from
            // the program's own settings.
            Program.ReadSettings(new string[0]);
            Assert.AreEqual("127.0.0.1", Program.InstrumentOptions.GetInstrumentName());
            Assert.AreEqual("127.0.0.1", Program.InstrumentOptions.GetCapricornName());
            Assert.AreEqual("VIRTUAL", Program.InstrumentOptions.GetHandheldPort());
            Assert.AreEqual(EDeltaECalculation.LABCH, Program.PressToolOptions.GetDeltaECalculation());
            Assert.AreEqual("DefaultJob", Program.ATS2IniFile.GetDefaultJobName());
        }

        [Test]
        public void AtsIniSwitchesTheClfFileOff()
        {
            Write("ATSII.ini", "[OutputFileGeneration]\nIsCLFOnAfterScan=1\n");
            ATS2IniFile ini = new ATS2IniFile(new INIFileFactory(m_directory));
            ATS2IniFileReader reader = new ATS2IniFileReader(ini);
            Assert.IsTrue(reader.IsCLFOnAfterScan());
            // The CLF path is expected as the folder joined with a backslash, not built with
            // Path.Combine.
            Assert.AreEqual(m_directory + "\\default.clf", reader.GetCLFFileName());
            // The setter writes the file at once. The reader made earlier then sees 0, so it reads
            // through the same ini object.
            ini.SetIsCLFOnAfterScan(false);
            Assert.AreEqual("[OutputFileGeneration]\nIsCLFOnAfterScan=0\n", Read("ATSII.ini"));
            Assert.IsFalse(reader.IsCLFOnAfterScan());
        }

        [Test]
        public void AtsIniWritesTheDefaultCurveOverAnIncompleteOne()
        {
            StringBuilder text = new StringBuilder("[Default]\n");
            // This writes keys 0 to 29 only. The file afterwards holds key 30 too, and key 0 no
            // longer holds 50, so the whole default curve is written, not just the missing key.
            for (int i = 0; i < 30; i++)
            {
                text.Append("DefaultPaperValues" + i + "=50\n");
            }
            Write("ATSII.ini", text.ToString());
            double[] paper = new ATS2IniFile(new INIFileFactory(m_directory)).GetPaperValues();
            Assert.AreEqual(69.92, paper[0]);
            StringAssert.Contains("DefaultPaperValues0=69.92\n", Read("ATSII.ini"));
            StringAssert.Contains("DefaultPaperValues30=89.78\n", Read("ATSII.ini"));
        }

        [Test]
        public void AtsIniStoresTagsInPlaceOfTheOldOnes()
        {
            Write("ATSII.ini", "[Tags]\nJobTag0=Customer\nJobTag1=Paper\nJobTag2=Press\n");
            ATS2IniFile ini = new ATS2IniFile(new INIFileFactory(m_directory));
            CollectionAssert.AreEqual(new[] { "Customer", "Paper", "Press" }, ini.GetJobTags());
            // One stored tag leaves only JobTag0. JobTag1 and JobTag2 are removed rather than
            // kept.
            ini.StoreJobTags(new ArrayList { "Shift" });
            Assert.AreEqual("[Tags]\nJobTag0=Shift\n", Read("ATSII.ini"));
        }

        [Test]
        public void PressToolKeepsTheCalibrationIntervalInMinutes()
        {
            Write("PressTool.ini", "[Calibration]\nCalibrationInterval=90\n");
            PressToolOptionsFromIniFile options = new PressToolOptionsFromIniFile(new INIFileFactory(m_directory));
            // 90 minutes reads as 1 hour, so the 30 left over are dropped.
            Assert.AreEqual(1, options.GetCalIntervalHours());
            // 2 hours is stored as 120 minutes, under the same key.
            options.SetCalIntervalHours(2);
            Assert.AreEqual("[Calibration]\nCalibrationInterval=120\n", Read("PressTool.ini"));
            options.SetCalIntervalMinutes(45);
            Assert.AreEqual(45, options.GetCalIntervalMinutes());
        }

        [Test]
        public void PressToolHidesTheGraphItsKeyNames()
        {
            // The key is Show_ followed by the attribute and patch type names. Only density tint
            // is switched off, so density solid stays shown.
            Write("PressTool.ini", "[UI]\nShow_ATTRIBUTE_DENSITY_TINT=0\n");
            PressToolGraphOptions graphs = new PressToolGraphOptions(new PressToolOptionsFromIniFile(new INIFileFactory(m_directory)));
            Assert.IsFalse(graphs.ShowGraphFor(EAttributeType.ATTRIBUTE_DENSITY, EPatchType.TINT));
            Assert.IsTrue(graphs.ShowGraphFor(EAttributeType.ATTRIBUTE_DENSITY, EPatchType.SOLID));
        }

        [Test]
        public void PressToolMendsARegistrationMarkSavedAsUtf8()
        {
            // The ® is written here as UTF-8 bytes. Read back as 1252 it still comes out as the
            // single ® character, so the class rewrites the file.
            File.WriteAllText(Path.Combine(m_directory, "PressTool.ini"), "[BelreroJob]\nOTHER=PANTONE\u00AE Solid\n", new UTF8Encoding(false));
            PressToolOptionsFromIniFile options = new PressToolOptionsFromIniFile(new INIFileFactory(m_directory));
            Assert.AreEqual("PANTONE\u00AE Solid", options.GetBelreroOTHERLibraryName());
            Assert.AreEqual("[BelreroJob]\nOTHER=PANTONE\u00AE Solid\n", Read("PressTool.ini"));
        }

        [Test]
        public void InstrumentWritesTheHandheldPortInItsOwnSection()
        {
            // Both sections have a key named port. The write must reach only [handhelddevice] and
            // keep the instrument port 4900 and the blank line between the sections.
            Write("ATSIIInst.ini", "[instrument]\ninstrumentname=127.0.0.1\nport=4900\n\n[handhelddevice]\nport=COM1\n");
            InstrumentOptions options = new InstrumentOptions(new INIFileFactory(m_directory));
            Assert.AreEqual("4900", options.GetInstrumentPort());
            options.SetHandheldPort("VIRTUAL");
            Assert.AreEqual("[instrument]\ninstrumentname=127.0.0.1\nport=4900\n\n[handhelddevice]\nport=VIRTUAL\n", Read("ATSIIInst.ini"));
            Assert.AreEqual("VIRTUAL", options.GetHandheldPort());
        }
    }
}
