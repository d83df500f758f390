/*
 * NUnit fixture checking that LocalizeCalCheckReportElements rewrites every Target, Sample and
 * delta value to two decimals with German separators, leaving attributes and structure unchanged.
 */
using System.Globalization;
using System.Xml;
using NUnit.Framework;
using AlraLio.Localization;

namespace ATSIICore.CalibrationCheck
{
    [TestFixture]
    public class TestCalibrationCheckXMLConverter
    {
        private CalibrationCheckXMLConverter _calibrationCheckXMLConverter;

        [SetUp]
        public void SetUp()
        {
            _calibrationCheckXMLConverter = new CalibrationCheckXMLConverter();
        }

        [Test]
        public void Test_LocalizeCalCheckReportElements()
        {
            var basicCalibrationCheckXml = new XmlDocument();
            // The input values have six decimals and use a point separator, the invariant format
            // the converter parses.
            basicCalibrationCheckXml.LoadXml("<CalibrationCheck ApertureSize=\"Small\"><Patch number=\"0\"><Value Type=\"L\"><Target>16.439041</Target><Sample>14.032239</Sample></Value><Value Type=\"a\"><Target>1.378995</Target><Sample>1.286730</Sample></Value><Value Type=\"b\"><Target>1.378514</Target><Sample>1.401851</Sample></Value><Value Type=\"DensityE\"><Target>1.654086</Target><Sample>1.754527</Sample></Value><Value Type=\"DensityT\"><Target>1.654086</Target><Sample>1.754527</Sample></Value><DeltaECMC2000>1.589859</DeltaECMC2000><DeltaDensityE>0.100441</DeltaDensityE><DeltaDensityT>0.100441</DeltaDensityT></Patch></CalibrationCheck>");
            // The previous culture is restored in finally so later tests do not run under de-DE.
            var savedCulture = CultureManager.Culture;
            try
            {
                var germanCulture = CultureInfo.CreateSpecificCulture("de-DE");
                CultureManager.SetCurrentCulture(germanCulture);
                _calibrationCheckXMLConverter.LocalizeCalCheckReportElements(basicCalibrationCheckXml, germanCulture);
                // Compares the whole OuterXml. Values are rounded, not truncated: 14.032239
                // becomes 14,03, 1.754527 becomes 1,75, and 0.100441 becomes 0,10 with the
                // trailing zero kept by f2.
                Assert.AreEqual("<CalibrationCheck ApertureSize=\"Small\"><Patch number=\"0\"><Value Type=\"L\"><Target>16,44</Target><Sample>14,03</Sample></Value><Value Type=\"a\"><Target>1,38</Target><Sample>1,29</Sample></Value><Value Type=\"b\"><Target>1,38</Target><Sample>1,40</Sample></Value><Value Type=\"DensityE\"><Target>1,65</Target><Sample>1,75</Sample></Value><Value Type=\"DensityT\"><Target>1,65</Target><Sample>1,75</Sample></Value><DeltaECMC2000>1,59</DeltaECMC2000><DeltaDensityE>0,10</DeltaDensityE><DeltaDensityT>0,10</DeltaDensityT></Patch></CalibrationCheck>", basicCalibrationCheckXml.OuterXml);
            }
            finally
            {
                CultureManager.SetCurrentCulture(savedCulture);
            }

        }
    }
}
