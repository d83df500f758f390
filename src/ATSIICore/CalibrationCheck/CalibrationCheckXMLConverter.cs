/*
 * Turns calibration-check XML from the instrument into report XML. It deep-copies the document,
 * appends translated label elements under the root, then reformats the numeric values to two
 * decimals in the current thread's culture. Translations come from the injected resource bundle,
 * which by default is ResourceBundleCalibrationCheckReport. LocalizeCalCheckReportElements is
 * public and can also be applied on its own to a document with a chosen culture.
 */
using System.Globalization;
using System.Threading;
using System.Xml;
using AlraLio.Localization;

namespace ATSIICore.CalibrationCheck
{
    public class CalibrationCheckXMLConverter : ICalibrationCheckXMLConverter
    {
        private readonly IResourceBundle resourceBundle;

        public CalibrationCheckXMLConverter()
            : this(new ResourceBundleCalibrationCheckReport())
        {
        }

        /// <summary>
        /// Allows another IResourceBundle to supply the label translations.
        /// </summary>
        protected CalibrationCheckXMLConverter(IResourceBundle resourceBundle)
        {
            this.resourceBundle = resourceBundle;
        }

        public XmlDocument ConvertCalibrationCheckXmlFromInstrumentToReportXml(XmlDocument xmlFromInstrument)
        {
            // XmlNode.Clone is deep, so the instrument's document is left unchanged and new
            // elements are created in the copy.
            XmlDocument reportXmlDocument = (XmlDocument)xmlFromInstrument.Clone();
            // DocumentElement is null for an empty document, so the first AppendChild would then
            // throw.
            var documentElement = reportXmlDocument.DocumentElement;

            // Each label becomes a new last child of the root. A few element names differ from
            // their keys, for example IllumObsD502_text from IllumObsD50_2 and
            // PolarizationOff_text from PolarizationOff_NativeData.
            documentElement.AppendChild(CreateValueElement("MeasureColorReference_text", GetTranslatedString("MeasureColorReference"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("IllumObsD502_text", GetTranslatedString("IllumObsD50_2"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("ApertureSize_text", GetTranslatedString("ApertureSize"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("Small_text", GetTranslatedString("Small"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("Medium_text", GetTranslatedString("Medium"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DP_text", GetTranslatedString("DP"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("PolarizationOff_text", GetTranslatedString("PolarizationOff_NativeData"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DensityAbsolute_text", GetTranslatedString("DensityAbsolute"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("PatchNumber_text", GetTranslatedString("PatchNumber"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("LTarget_text", GetTranslatedString("LTarget"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("LSample_text", GetTranslatedString("LSample"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("aTarget_text", GetTranslatedString("aTarget"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("aSample_text", GetTranslatedString("aSample"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("bTarget_text", GetTranslatedString("bTarget"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("bSample_text", GetTranslatedString("bSample"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DeltaECMC2000_text", GetTranslatedString("DeltaECMC2000"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DensityETarget_text", GetTranslatedString("DensityETarget"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DensityESample_text", GetTranslatedString("DensityESample"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DeltaDensityE_text", GetTranslatedString("DeltaDensityE"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DensityTTarget_text", GetTranslatedString("DensityTTarget"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DensityTSample_text", GetTranslatedString("DensityTSample"), reportXmlDocument));
            documentElement.AppendChild(CreateValueElement("DeltaDensityT_text", GetTranslatedString("DeltaDensityT"), reportXmlDocument));
            // Localization runs after the labels are added. The _text suffix keeps the label
            // elements from matching the exact tag names being reformatted.
            LocalizeCalCheckReportElements(reportXmlDocument, Thread.CurrentThread.CurrentCulture);
            return reportXmlDocument;
        }

        private string GetTranslatedString(string key)
        {
            return resourceBundle.GetTranslatedString(key);
        }

        /// <summary>
        /// The element is created by the same document it will be appended to, as
        /// XmlNode.AppendChild requires.
        /// </summary>
        private static XmlElement CreateValueElement(string elementName, string value, XmlDocument xmlDocument)
        {
            var element = xmlDocument.CreateElement(elementName);
            element.AppendChild(xmlDocument.CreateTextNode(value));
            return element;
        }

        /// <summary>
	    /// Localizes the numbers in a cal check report
	    /// </summary>
	    /// <param name="calDocument"></param>
	    /// <param name="culture"></param>
	    public void LocalizeCalCheckReportElements(XmlDocument calDocument, CultureInfo culture)
	    {
	    	// Target and Sample occur once in every Value element of every Patch; the three delta
	    	// tags occur once per Patch.
	    	LocalizeCalCheckReportTags(calDocument, "Target", culture);
	    	LocalizeCalCheckReportTags(calDocument, "Sample", culture);
	    	LocalizeCalCheckReportTags(calDocument, "DeltaECMC2000", culture);
	    	LocalizeCalCheckReportTags(calDocument, "DeltaDensityE", culture);
	    	LocalizeCalCheckReportTags(calDocument, "DeltaDensityT", culture);
	    }

	    private static void LocalizeCalCheckReportTags(XmlDocument calDocument, string tagName, CultureInfo culture)
	    {
	    	// Matches elements with exactly this name at any depth in the whole document.
	    	XmlNodeList valueNodeList = calDocument.GetElementsByTagName(tagName);
	    	foreach (XmlNode valueNode in valueNodeList)
	    	{
	    		// The text must be in invariant format; non-numeric text throws FormatException.
	    		// For example, "16.439041" is parsed as 16.439041 and written with f2 as "16,44"
	    		// under de-DE or "16.44" under en-US.
	    		valueNode.InnerText = string.Format(culture.NumberFormat, "{0:f2}", double.Parse(valueNode.InnerText, CultureInfo.InvariantCulture.NumberFormat));
	    	}
	    }
    }
}
