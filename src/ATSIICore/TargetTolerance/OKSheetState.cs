using ATSIICore.Sheets;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Whether the press runs to the numbers (the targets) or to the OK sheet, kept per sheet
	/// side: a perfecting job's back side has a state of its own.
	/// </summary>
	public class OKSheetState
	{
		private readonly IJobSheetSide m_jobSheetSide;
		private readonly bool[] m_arrRunToOKSheet = new bool[2];

		public OKSheetState(IJobSheetSide jobSheetSide)
		{
			if (jobSheetSide == null)
			{
				throw new System.ArgumentNullException("jobSheetSide");
			}
			m_jobSheetSide = jobSheetSide;
		}

		public void RunToOKSheet()
		{
			m_arrRunToOKSheet[GetSideIndex()] = true;
		}

		public void RunToNumbers()
		{
			m_arrRunToOKSheet[GetSideIndex()] = false;
		}

		/// <summary>
		/// True while the current sheet side runs to its OK sheet.
		/// </summary>
		public bool IsRunningToOKSheet()
		{
			return m_arrRunToOKSheet[GetSideIndex()];
		}

		private int GetSideIndex()
		{
			return (!m_jobSheetSide.IsPerfecting() || m_jobSheetSide.IsSheetFront()) ? 0 : 1;
		}
	}
}
