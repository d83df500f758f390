using System;

namespace ATSIICore
{
    /// <summary>
    /// Which output files are written after a scan, and where: the OutputFileGeneration settings
    /// of ATSII.ini.
    /// </summary>
    public interface IPostScanOptions
    {
        bool IsSDFPrintOnAfterScan();
        bool IsSDFPrintStartMode();
        bool IsSDFAppendMode();
        String GetSDFJobPath();
        String GetSDFFileName();
        bool IsSVFPrintOnAfterScan();
        String GetSVFFileDirectory();
        bool GetIsTVFOnAfterScan();
        String GetTVFFileDirectory();
        bool IsCLFOnAfterScan();
        bool IsContinuousMeasurementModeOn();
        String GetCLFFileName();
    }
}
