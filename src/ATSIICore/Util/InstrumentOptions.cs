/*
 * Reads and writes instrument settings kept in one INI file, which the public constructor creates
 * under the name ATSIIInst.ini. Getters read through IniFileReaderHelper or GetIniValue and pass a
 * default from the nested Defaults class, so an absent entry yields that default. Setters write
 * text straight through SetValue. The entries sit in three sections: instrument, handhelddevice
 * and capricorninstrument. The capricorn port, the scan speed, the sample rate and the measurement
 * standard are parsed here, and each falls back to a default when its stored text cannot be
 * parsed.
 */
using System;
using System.Globalization;
using System.Text;
using AlraLio.ATSII.Instrument;
using AlraLio.Utility.IniFile;

namespace ATSIICore.Util
{
    /// <summary>
    /// Every interface member is served by m_iniFile and this class keeps no copies of the values,
    /// so each getter asks the INI file object again and each setter writes to it at once.
    /// </summary>
    public class InstrumentOptions: IInstrumentOptions, IProfileLogFileOutput, IScanFileOutput, ICBRLogFileOutput, IScanFilePrefixOutput, ITableTopValues
    {
        /// <summary>
        /// Assigned only by the public constructor and used by every accessor below; it stays null
        /// when the protected constructor is used.
        /// </summary>
        private readonly AlraLio.Utility.IniFile.IFormattedINIFile m_iniFile;
        private readonly string m_strAtsiiInst;

        #region Construction

        /// <summary>
        /// Fixed en-US culture so that '.' is always read as the decimal separator. For example,
        /// "152.4" parses as 152.4 even where the machine culture uses ',' for decimals and '.' for
        /// grouping, which would otherwise read it as 1524.
        /// </summary>
        private static readonly CultureInfo PARSE_CULTURE = new CultureInfo("en-US");

        public InstrumentOptions(AlraLio.Utility.IniFile.INIFileFactory iniFileFactory)
        {
            m_strAtsiiInst = "ATSIIInst";
            // The file name is the base name plus ".ini", giving ATSIIInst.ini; GetAtsiiInst
            // returns the base name without the extension.
            m_iniFile = iniFileFactory.CreateINIFile( m_strAtsiiInst + ".ini" );
        }
        /// <summary>
        /// Creates no INI file and leaves both fields null, so a derived class built through this
        /// constructor must override every member it calls that reads m_iniFile.
        /// </summary>
        protected InstrumentOptions()
        {            
        }
        #endregion

        public virtual string GetAtsiiInst()
        {
            return m_strAtsiiInst;
        }

        public virtual string GetForceAlignment()
        {
            // Returns the stored text as is, with no check that it is a number; when the key is
            // absent the result is the text form of Defaults.FORCEALIGNMENT.
            return IniFileReaderHelper.GetString(
                m_iniFile,
                "instrument",
                "ForceAlignment",
                Defaults.FORCEALIGNMENT.ToString()
                );
        }

        public virtual void SetForceAlignment(
            string alignmentCode
            )
        {
            m_iniFile.SetValue(
                "instrument",
                "ForceAlignment",
                alignmentCode
                );       
        
        }

        public virtual void SetIsCapricornMode(
            bool bCapricornMode
            )
        {
            // Written as "1" or "0"; GetIsCapricornMode reads it back through IsTrue with false as
            // the default.
            m_iniFile.SetValue("instrument", "CapricornMode", bCapricornMode ? "1" : "0");

        }

        public virtual bool GetIsCapricornMode()
        {
            return IniFileReaderHelper.IsTrue(
                m_iniFile, "instrument", "CapricornMode", false
            );
        }

        public virtual void SetInstrumentName(string strInstrumentName)
        {            
            m_iniFile.SetValue( "instrument", "instrumentname", strInstrumentName );
        }

        public virtual  string GetInstrumentName()
        {                        
            return IniFileReaderHelper.GetString(
                m_iniFile, 
                "instrument", 
                "instrumentname", 
            Defaults.INSTRUMENTNAME );
        }

        public virtual void SetInstrumentPort(int iPort)
        {
            m_iniFile.SetValue( "instrument", "port", iPort.ToString() );
        }

        public virtual string GetInstrumentPort()
        {                        
            // The port is stored as decimal text by SetInstrumentPort and returned here as a
            // string, not an int, so callers parse it themselves.
            return IniFileReaderHelper.GetString(
                m_iniFile, 
                "instrument", 
                "port", 
            Defaults.PORT.ToString() );
        }

        public virtual bool ShouldCreateBinFiles()
        {
            return IniFileReaderHelper.IsTrue(
                    m_iniFile,
                    "instrument",
                    "createbinfiles",
                    Defaults.CREATEBINFILES
            );   
        }

        public virtual void SetScanFileOutputSpec( string strScanFileOutputSpec )
        {
            m_iniFile.SetValue( "instrument", 
                Keys.SCANFILEOUTPUTSPEC,
                strScanFileOutputSpec );
        }

        public virtual void RemoveScanFileOutputSpec( )
        {
            // Clears the spec by writing an empty string under the same key that
            // SetScanFileOutputSpec uses, rather than through a separate delete call.
            m_iniFile.SetValue( 
                "instrument", 
                "scanfileoutputspec",
                string.Empty );
        }

        public void SetScanFilePrefixOutputSpec( string strScanFilePrefixOutputSpec )
        {
            m_iniFile.SetValue( "instrument",
                                Keys.SCANFILEPREFIXOUTPUTSPEC,
                                strScanFilePrefixOutputSpec );
        }

        public virtual bool ShouldCreateScanFile()
        {            
            return IniFileReaderHelper.IsTrue(
                m_iniFile,
                "instrument",
                Keys.CREATESCANFILE,
                Defaults.CREATESCANFILE);            
        }

        public virtual bool GetIsDensityOnlyMode()
        {
            return IniFileReaderHelper.IsTrue(
                m_iniFile, "instrument",
                Keys.DENSITYONLYMODE, Defaults.DENSITYONLYMODE
                );
        }

        public virtual uint GetCapricornPort()
        {
            // The third argument is the text used when no value is stored, so a missing entry
            // parses cleanly to the default port.
            string port = m_iniFile.GetIniValue(
                "capricorninstrument", 
                "port", 
                Defaults.CAPRICORN_PORT.ToString());            

            try
            {
                // Convert.ToUInt32 throws on text that is not a whole number or lies outside the
                // uint range, e.g. "-1" or "abc"; the catch then returns Defaults.CAPRICORN_PORT.
                return Convert.ToUInt32(port);
            }
            catch
            {
                return Defaults.CAPRICORN_PORT;
            }
        }

        public virtual bool GetIsHandheldEnabled()
        {
            // The default is the literal true here, which matches Defaults.HANDHELDENABLED.
            return IniFileReaderHelper.IsTrue(
                m_iniFile, "handhelddevice", "enabled", true );
        }

        public virtual string GetHandheldPort()
        {
            return IniFileReaderHelper.GetString(
                m_iniFile, "handhelddevice", "port", Defaults.HANDHELDPORT );
        }

        public virtual void SetHandheldPort( string port )
        {
            m_iniFile.SetValue( "handhelddevice", "port", port );
        }

        public virtual bool GetIsHandheldThroughPCSerial()
        {
            return IniFileReaderHelper.IsTrue(
                m_iniFile, "handhelddevice",
                "IsThroughPCSerial", Defaults.HANDHELDISTHROUGHPCSERIAL );
        }

        public virtual void SetIsHandheldThroughPCSerial(bool value)
        {
            // bool.ToString() writes "True" or "False", unlike SetIsCapricornMode, which writes
            // "1" or "0"; the getter reads the value through IsTrue.
            m_iniFile.SetValue(
                "handhelddevice",
                "IsThroughPCSerial",
                value.ToString());
        }

        public virtual bool GetIsHandheldSpectroEye()
        {
            return IniFileReaderHelper.IsTrue(
                m_iniFile, "handhelddevice",
                "IsHandheldSpectroEye", Defaults.SPECTROEYEENABLED
                );
        }

        public virtual void SetIsHandheldSpectroEye(bool value)
        {
            // Stored as "True" or "False" through bool.ToString(), in the same form as
            // SetIsHandheldThroughPCSerial.
            m_iniFile.SetValue(
                "handhelddevice",
                "IsHandheldSpectroEye",
                value.ToString());
        }


        public void SetCBRLogFileOutputSpec(string strCBRLogFileOutputSpec)
        {
            m_iniFile.SetValue("instrument",
                                Keys.CBRLOGFILEOUTPUTSPEC,
                                strCBRLogFileOutputSpec);
        }

        public void RemoveCBRLogFileOutputSpec()
        {
            // Clears the CBR log spec by writing an empty string under the key that
            // SetCBRLogFileOutputSpec uses.
            m_iniFile.SetValue(
                "instrument",
                Keys.CBRLOGFILEOUTPUTSPEC,
                string.Empty);
        }

        public void SetProfileLogFileOutputSpec(string strProfileLogFileOutputSpec)
        {
            m_iniFile.SetValue("instrument", Keys.PROFILEOUTPUTSPEC, strProfileLogFileOutputSpec);
        }

        public void RemoveProfileLogFileOutputSpec()
        {
            // The literal equals Keys.PROFILEOUTPUTSPEC, so this clears the same entry that
            // SetProfileLogFileOutputSpec writes.
            m_iniFile.SetValue(
                "instrument",
                "profileoutputspec",
                string.Empty);
        }

        //***************************************
        // Capricorn Console Support
        //***************************************
        public virtual string GetCapricornName()
        {
            return IniFileReaderHelper.GetString(m_iniFile, "capricorninstrument", "instrumentname", Defaults.CAPRICORN_INSTRUMENT_NAME);
        }

        public virtual void SetCapricornInstrumentName(string name)
        {
            m_iniFile.SetValue("capricorninstrument", "instrumentname", name);
        }

        public virtual void SetCapricornPort(int port)
        {
            m_iniFile.SetValue("capricorninstrument", "port", port.ToString());
        }

        public void SetConsoleValues(int nm460, int nm540, int nm620)
        {
            // Each value goes to its own key in the capricorninstrument section. The three writes
            // are separate calls, so if a later one throws, the earlier ones stay written.
            m_iniFile.SetValue("capricorninstrument", Keys.CONSOLE_460_NM, nm460.ToString());
            m_iniFile.SetValue("capricorninstrument", Keys.CONSOLE_540_NM, nm540.ToString());
            m_iniFile.SetValue("capricorninstrument", Keys.CONSOLE_620_NM, nm620.ToString());
        }

        /// <summary>
        /// The standard is stored as the enum's integer value. A number that is not a defined
        /// member still casts without error, and only text that fails to parse yields ALRALIO08.
        /// </summary>
        public virtual ECalSpaceType GetCalSpaceStandardType()
        {
            // A missing entry yields Defaults.CAPRICORN_MEASUREMENT_STANDARD, which is "0"; that
            // parses to 0 and is returned as (ECalSpaceType)0.
            string calSpaceStandardAsString = IniFileReaderHelper.GetString(
                                                  m_iniFile,
                                                  "capricorninstrument",
                                                  "CapricornMeasurementStandard",
                                                  Defaults.CAPRICORN_MEASUREMENT_STANDARD);

            int standardInt;
            if (Int32.TryParse(calSpaceStandardAsString, out standardInt))
                return (ECalSpaceType)standardInt;

            return ECalSpaceType.ALRALIO08;
        }

        public virtual void SetCalSpaceStandardType(ECalSpaceType calSpaceType)
        {
            // Stored as the underlying integer so that GetCalSpaceStandardType can read it back
            // with Int32.TryParse; a member with value 2, for instance, is written as "2".
            var calSpaceStandardAsInt = (int)calSpaceType;

            m_iniFile.SetValue(
                "capricorninstrument",
                "CapricornMeasurementStandard",
                calSpaceStandardAsInt.ToString());
        }

        public double GetSolidBarScanSpeedMMPerS()
        {
            // Both the INI read and the parse are inside the try, so an exception from either one
            // returns Defaults.SCANSPEED_VALUE.
            try
            {
                string value = m_iniFile.GetIniValue("capricorninstrument", "scanspeed", Defaults.SCANSPEED_STRING);
                return Double.Parse(value, PARSE_CULTURE); 
            }
            catch
            {
                return Defaults.SCANSPEED_VALUE;
            }
        }

        public double GetSolidBarSampleRateSamplePerMS()
        {
            // As with the scan speed, a failed read or an unparsable value such as "fast" returns
            // Defaults.SAMPLERATE_VALUE.
            try
            {
                string value = m_iniFile.GetIniValue("capricorninstrument", "samplerate", Defaults.SAMPLERATE_STRING);
                return Double.Parse(value, PARSE_CULTURE);
            }
            catch
            {
                return Defaults.SAMPLERATE_VALUE;
            }
        }

        /// <summary>
        /// Defaults used when an entry is absent. Each *_STRING constant is the INI default text
        /// and its *_VALUE twin is the fallback on a parse failure, so each pair must hold the same
        /// number, as SCANSPEED_STRING "152.4" and SCANSPEED_VALUE 152.4 do.
        /// </summary>
        public class Defaults
        {
            public const string INSTRUMENTNAME = "172.16.1.100";
            public const int PORT = 4900;
            public const string CREATESCANFILE = "1";
            public const string SCANFILESPEC = "lastscandata.csv";
            public const bool CREATEBINFILES = true;
            public const bool DENSITYONLYMODE = false;
            public const int FORCEALIGNMENT = 3;
            public const bool HANDHELDENABLED = true;
            public const string HANDHELDPORT = "COM1";
            public const bool HANDHELDISTHROUGHPCSERIAL = false;
            public const bool SPECTROEYEENABLED = false;            
            public const bool CAPRICORN_MODE = false;
            public const int CAPRICORN_PORT = 23;
            public const string CAPRICORN_INSTRUMENT_NAME = "172.16.1.100";
            public const string CAPRICORN_MEASUREMENT_STANDARD = "0";
            public const string SCANSPEED_STRING = "152.4";
            public const double SCANSPEED_VALUE = 152.4;
            public const string SAMPLERATE_STRING = "4.0";
            public const double SAMPLERATE_VALUE = 4.0;
        }

        /// <summary>
        /// Several of these keys are also written out as literals in the methods above, such as
        /// "port" and "instrumentname", so changing a value here does not change those methods.
        /// PORT and HANDHELDPORT share "port" and are kept apart only by their section.
        /// </summary>
        static class Keys
        {            
            public const string INSTRUMENTNAME = "instrumentname";
            public const string PORT = "port";
            public const string CREATESCANFILE = "createscanfile";
            public const string SCANFILEOUTPUTSPEC = "scanfileoutputspec";
            public const string SCANFILEPREFIXOUTPUTSPEC = "scanfileprefixoutputspec";
            public const string CBRLOGFILEOUTPUTSPEC = "CBRLogFileOutputSpec";
            public const string PROFILEOUTPUTSPEC = "profileoutputspec";
            public const string CREATEBINFILES = "createbinfiles";
            public const string DENSITYONLYMODE = "densityonlymode";
            public const string FORCEALIGNMENT = "ForceAlignment";
            public const string SCANSPEED = "scanspeed";
            public const string SAMPLERATE = "samplerate";
            public const string HANDHELDENABLED = "enabled";
            public const string HANDHELDPORT = "port";
            public const string HANDHELDISTHROUGHPCSERIAL = "IsThroughPCSerial";
            public const string SPECTROEYEENABLED = "IsHandheldSpectroEye";
            public const string CAPRICORNMODE = "CapricornMode";
            public const string CAPRICORN_MEASUREMENT_STANDARD = "CapricornMeasurementStandard";
            public const string CONSOLE_460_NM = "Console460nm";
            public const string CONSOLE_540_NM = "Console540nm";
            public const string CONSOLE_620_NM = "Console620nm";
        }

        /// <summary>
        /// These match the section literals that the methods pass directly, so changing a value
        /// here does not affect those methods.
        /// </summary>
        static class Sections
        {
            public const string INSTRUMENT = "instrument";
            public const string HANDHELDDEVICE = "handhelddevice";
            public const string INSTRUMENT_CAPRICORN = "capricorninstrument";
        }
    }

}
