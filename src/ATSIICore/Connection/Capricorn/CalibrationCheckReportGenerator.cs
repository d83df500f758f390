using System;
using System.Xml;
using ATSIICore.CalibrationCheck;
using ATSIICore.Driver.Commands;
using ATSIICore.Measurement.Capricorn;

namespace ATSIICore.Connection.Capricorn
{
    /// <summary>
    /// Asks the instrument for its calibration check and writes it as the report's XML: with the
    /// labels in the user's language and the values to two decimals.
    /// </summary>
    public class CalibrationCheckReportGenerator
    {
        private const int CALIBRATION_CHECK_SIZE = 1 << 20;
        private const int CALIBRATION_CHECK_TIMEOUT = 20000;

        private readonly ICapricornIO m_capricornIO;
        private readonly ICapricornCommandFactory m_commandFactory;
        private readonly IErrorChecker m_errorChecker;
        private readonly ICalibrationCheckXMLConverter m_converter;

        public CalibrationCheckReportGenerator(ICapricornIO capricornIO, ICapricornCommandFactory commandFactory, IErrorChecker errorChecker,
            ICalibrationCheckXMLConverter converter)
        {
            m_capricornIO = capricornIO;
            m_commandFactory = commandFactory;
            m_errorChecker = errorChecker;
            m_converter = converter;
        }

        /// <summary>
        /// Throws when the instrument reports an error or its reply is not XML.
        /// </summary>
        public XmlDocument GenerateReport(string strReportFile)
        {
            SendResult result = m_capricornIO.SendAndReceive(m_commandFactory.CreateGenericCommandBytes(CapricornCommand.CALIBRATION_CHECK),
                CALIBRATION_CHECK_SIZE, CALIBRATION_CHECK_TIMEOUT);
            if (m_errorChecker.HasError(result))
            {
                throw new ApplicationException(m_errorChecker.GetError(result).Message);
            }
            XmlDocument xmlFromInstrument = new XmlDocument();
            xmlFromInstrument.LoadXml(result.Message);
            XmlDocument report = m_converter.ConvertCalibrationCheckXmlFromInstrumentToReportXml(xmlFromInstrument);
            report.Save(strReportFile);
            return report;
        }
    }
}
