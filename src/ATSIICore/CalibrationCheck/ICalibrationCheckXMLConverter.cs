using System.Xml;

namespace ATSIICore.CalibrationCheck
{
    /// <summary>
    /// Turns the instrument's calibration-check XML into the report's XML.
    /// </summary>
    public interface ICalibrationCheckXMLConverter
    {
        XmlDocument ConvertCalibrationCheckXmlFromInstrumentToReportXml(XmlDocument xmlFromInstrument);
    }
}
