using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility;

namespace ATSIICore
{
	/// <summary>
	/// The program's fixed measurement conditions and default paper.
	/// </summary>
	public static class ATSIIConstants
	{
		/// <summary>
		/// The graphic arts illuminant and observer (ISO 13655): D50, 2 degrees.
		/// </summary>
		public static readonly EIllumObs ILLUMOBS = EIllumObs.D50_2;

		public static readonly EDensityStatus EDENSITYSTATUS = EDensityStatus.STATUS_T;

		/// <summary>
		/// The default paper's colour: ISO 12647-2 paper type 1, L* 95, a* 0, b* -2 under D50/2.
		/// </summary>
		private static readonly CIELABCOORD DEFAULT_PAPER_LAB = new CIELABCOORD(95, 0, -2);

		private static double[] s_darrDefaultPaperRefls;

		/// <summary>
		/// The default paper as a spectrum (the smoothest one with the default paper's colour),
		/// measured under the given conditions. Each call returns a new ColorData.
		/// </summary>
		public static ColorData GetDefaultPaperColorData(EIllumObs eIllumObs, EDensityStatus eDensityStatus)
		{
			if (s_darrDefaultPaperRefls == null)
			{
				s_darrDefaultPaperRefls = ColorLibIIIEx.LabToRefl(DEFAULT_PAPER_LAB, EIllumObs.D50_2);
			}
			return new ColorData((double[])s_darrDefaultPaperRefls.Clone(), eIllumObs, eDensityStatus);
		}
	}
}
