using System.Collections;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.Targets;
using AlraLio.ColorEnumerations;
using ColorBar;

namespace ColorLibrary.UI
{
	/// <summary>
	/// The template colour library, read with the illuminant, density status and edition given:
	/// its colour groups, their solid colours and a colour by name. Nothing it reads is in the
	/// settings file, which it is handed with the rest.
	/// </summary>
	public class ColorLibraryModel
	{
		private readonly ColorDataSource m_dataSource;

		public ColorLibraryModel(ColorDataSourceFactory factory, EIllumObs eIllumObs, EDensityStatus eDensityStatus,
			EApplicationType eApplicationType, ATS2IniFile ats2INIFile)
		{
			m_dataSource = factory.CreateTemplateColorDataSource(eIllumObs, eDensityStatus, eApplicationType);
		}

		public ArrayList ListColorGroupNames()
		{
			return m_dataSource.ListColorGroupNames() ?? new ArrayList();
		}

		public ArrayList ListColorNames(string strColorGroupName)
		{
			return m_dataSource.ListTargetColorNames(strColorGroupName, EPatchType.SOLID) ?? new ArrayList();
		}

		public TargetColor LoadTargetColor(string strColorName, string strColorGroupName)
		{
			return m_dataSource.LoadTargetColor(strColorName, strColorGroupName);
		}
	}
}
