using ATSIICore;
using ATSIICore.Inks;
using AlraLio.ColorEnumerations;

namespace ColorLibrary.UI
{
	/// <summary>
	/// The ink wells whose inks the ink colour changer sets, the well selected in it (none below 1),
	/// and the illuminant, density status and edition its colour library is read with.
	/// </summary>
	public class InkColorChangerModel
	{
		private const int INK_WELLS = 16;

		private readonly InkWellsInterface m_inkWells;
		private readonly EIllumObs m_eIllumObs;
		private readonly EDensityStatus m_eDensityStatus;
		private readonly EApplicationType m_eApplicationType;
		private int m_iSelectedInkWell = -1;

		public InkColorChangerModel(InkWellsInterface inkWells, EIllumObs eIllumObs, EDensityStatus eDensityStatus, EApplicationType eApplicationType)
		{
			m_inkWells = inkWells;
			m_eIllumObs = eIllumObs;
			m_eDensityStatus = eDensityStatus;
			m_eApplicationType = eApplicationType;
		}

		public EIllumObs EIllumOBS
		{
			get { return m_eIllumObs; }
		}

		public EDensityStatus EDensityStatus
		{
			get { return m_eDensityStatus; }
		}

		public EApplicationType ApplicationType
		{
			get { return m_eApplicationType; }
		}

		public virtual int SelectedInkWell
		{
			get { return m_iSelectedInkWell; }
			set { m_iSelectedInkWell = value; }
		}

		public bool IsInkWellSelected
		{
			get { return SelectedInkWell > 0; }
		}

		/// <summary>
		/// The ink in the well, or null when the well is empty.
		/// </summary>
		public virtual Ink GetInk(int iInkWell)
		{
			return m_inkWells.GetInk(iInkWell);
		}

		public void SetInk(int iInkWell, Ink ink)
		{
			m_inkWells.FillInk(ink, iInkWell);
		}

		public void RemoveInk(int iInkWell)
		{
			m_inkWells.FillInk(null, iInkWell);
		}

		/// <summary>
		/// Selects the next well, the first after the last, and returns it.
		/// </summary>
		public int IncrementSelectedInkWell()
		{
			SelectedInkWell = SelectedInkWell % INK_WELLS + 1;
			return SelectedInkWell;
		}
	}
}
