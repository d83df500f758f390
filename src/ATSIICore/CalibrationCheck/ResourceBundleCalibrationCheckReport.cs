/*
 * Serves calibration-check report strings from a fixed resource location, either through a lazily
 * created shared instance or through new instances; both accessors forward to the base GetString.
 */
using AlraLio.Localization;

namespace ATSIICore.CalibrationCheck
{
	public class ResourceBundleCalibrationCheckReport : ResourceBundle, IResourceBundle
	{
		private static ResourceBundleCalibrationCheckReport m_resourceBundle;
		private const string RESX_LOCATION = "ATSIICore.CalibrationCheckReportStrings";

		public static ResourceBundleCalibrationCheckReport GetResourceBundle()
		{
			if (m_resourceBundle == null)
			{
				m_resourceBundle = new ResourceBundleCalibrationCheckReport();
			}

			return m_resourceBundle;
		}

		public virtual string GetString(EAttributeType eAttr)
		{
			return GetString(eAttr.ToString());
		}

		public string GetTranslatedString(string key)
		{
			return GetString(key);
		}

		protected override string GetResXStringLocation()
		{
			return RESX_LOCATION;
		}
	}
}
