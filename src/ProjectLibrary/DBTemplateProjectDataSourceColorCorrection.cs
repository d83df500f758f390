using System.Data.SqlClient;
using ATSIICore;
using ATSIICore.Util;
using JobData;

namespace ProjectLibrary
{
	/// <summary>
	/// Template source that keeps a colour key to LAB mapper and whether lookup colours use
	/// their own illuminant/observer; loading and storing are those of the template source.
	/// </summary>
	public class DBTemplateProjectDataSourceColorCorrection : DBTemplateProjectDataSource
	{
		private ColorKeyLABMapper m_mapper;
		private bool m_bUseLookupColorsIllumObs;

		internal DBTemplateProjectDataSourceColorCorrection(SqlConnection connection, ColorKeyLABMapper mapper, bool bUseLookupColorsIllumObs,
			IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
			: base(connection, configurationSettings, pressToolIniFile, ats2INIFile)
		{
			m_mapper = mapper;
			m_bUseLookupColorsIllumObs = bUseLookupColorsIllumObs;
		}
	}
}
