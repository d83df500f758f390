using System;
using AlraLio.Utility.IniFile;

namespace ATSIICore.Util
{
    /// <summary>
    /// Library names such as "PANTONE® Solid Coated" carry the registration mark ®. Saved by an
    /// editor as UTF-8, the mark reads back from the ANSI INI file as the two characters "Â®";
    /// Correct puts the single mark back and saves the entry.
    /// </summary>
    public static class RegistrationMarkCorrector
    {
        private const String REGISTRATION_MARK = "\u00AE";
        private const String REGISTRATION_MARK_IN_UTF8_READ_AS_ANSI = "\u00C2\u00AE";

        public static void Correct(IINIFile iniFile, string section, string key)
        {
            string value = iniFile.GetString(section, key, null);
            if (value != null && value.Contains(REGISTRATION_MARK_IN_UTF8_READ_AS_ANSI))
            {
                iniFile.SetValue(section, key, value.Replace(REGISTRATION_MARK_IN_UTF8_READ_AS_ANSI, REGISTRATION_MARK));
            }
        }
    }
}
