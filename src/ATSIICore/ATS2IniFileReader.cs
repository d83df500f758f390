namespace ATSIICore
{
    /// <summary>
    /// 
    /// this class provides a subset of read-only functions of ATS2IniFile.
    /// 
    /// it was created so that the DataLogsViewer was no longer dependent on
    /// the old ATS2IniFile that used a writeable IniFile object.  There is now a
    /// IFormattedINIFile interface and a ReadOnly Implementation that can be used instead.
    ///  Rather that changing all the code that used the DataLogsViewer object, I created
    /// this reader object so that the change would be less obvious.
    /// 
    /// </summary>
    public class ATS2IniFileReader
    {
        /// <summary>
        /// Every call is forwarded, so the defaults and fallbacks of ATS2IniFile apply unchanged.
        /// </summary>
        private readonly ATS2IniFile _iniFile;

        /// <summary>
        /// The protected constructor leaves _iniFile null; subclasses must override every member
        /// they use.
        /// </summary>
        protected ATS2IniFileReader()
        {}

        /// <summary>
        /// iniFile is not checked for null, so a null only fails at the first call.
        /// </summary>
        public ATS2IniFileReader(ATS2IniFile iniFile)
        {
            _iniFile = iniFile;
        }

        public virtual bool IsSDFPrintOnAfterScan()
        {
            return _iniFile.IsSDFPrintOnAfterScan();
        }

        public virtual bool IsSVFPrintOnAfterScan()
        {
            return _iniFile.IsSVFPrintOnAfterScan();
        }

        public virtual bool IsCLFOnAfterScan()
        {
            return _iniFile.IsCLFOnAfterScan();
        }

        public virtual bool IsContinuousMeasurementModeOn()
        {
            return _iniFile.IsContinuousMeasurementModeOn();
        }

        public virtual string GetCLFFileName()
        {
            return _iniFile.GetCLFFileName();
        }

        public virtual bool GetIsTVFOnAfterScan()
        {
            return _iniFile.GetIsTVFOnAfterScan();
        }
    }
}
