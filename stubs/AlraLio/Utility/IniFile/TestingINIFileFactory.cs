// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
using System;
using System.IO;

namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// A factory over a new folder of its own under the temporary folder, so that each test starts
    /// from empty INI files and neither needs nor changes the installed settings.
    /// </summary>
    public class TestingINIFileFactory : INIFileFactory
    {
        public TestingINIFileFactory()
            : base(Path.Combine(Path.Combine(Path.GetTempPath(), "ATSIITestingINI"), Guid.NewGuid().ToString("N")))
        {
        }
    }
}
