using System;
using System.Collections;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ColorBar;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// A job's targets and tolerances, per colour and attribute, for each side of the sheet. The
	/// TarTols are made by the TarTolFactory and share the job's OK-sheet state.
	/// </summary>
	public class TarTolsWrapper
	{
		private readonly IJobSheetSide m_jobSheetSide;
		private readonly TarTolFactory m_tarTolFactory;
		private readonly OKSheetState m_okSheetState;
		private readonly OKSheetInkWellState m_okSheetInkWellState = new OKSheetInkWellState();
		private readonly Hashtable m_tarTolsFront = new Hashtable();
		private readonly Hashtable m_tarTolsBack = new Hashtable();

		/// <summary>
		/// The ink wells' tracker is taken for the ink well state of the retargeted TarTols, which
		/// holds nothing yet.
		/// </summary>
		public TarTolsWrapper(IJobSheetSide jobSheetSide, TarTolFactory tarTolFactory, IJobInkWellsTracker jobInkWellsTracker)
		{
			m_jobSheetSide = jobSheetSide;
			m_tarTolFactory = tarTolFactory;
			m_okSheetState = new OKSheetState(jobSheetSide);
		}

		/// <summary>
		/// Adds (or replaces) the target/tolerance of a colour's attribute on one side.
		/// </summary>
		public void AddTarTol(string strColorName, EAttributeType eAttributeType, double dTarget, double dActionTolerance,
			double dControlTolerance, EPatchType ePatchType, int iInkWellNumber, bool bFront)
		{
			TarTol tarTol = m_tarTolFactory.CreateTarTol(dTarget, dActionTolerance, dControlTolerance, m_okSheetState, bFront,
				ePatchType, m_okSheetInkWellState, iInkWellNumber);
			GetTarTolMap(bFront)[new TarTolKey(strColorName, eAttributeType)] = tarTol;
		}

		/// <summary>
		/// The target/tolerance of a colour's attribute on the side of the sheet in use.
		/// </summary>
		public TarTol GetTarTol(string strColorName, EAttributeType eAttributeType)
		{
			return GetTarTol(new TarTolKey(strColorName, eAttributeType));
		}

		public virtual bool HasTarTol(string strColorName, EAttributeType eAttributeType)
		{
			return HasTarTol(strColorName, eAttributeType, IsFrontInUse());
		}

		public virtual bool HasTarTol(string strColorName, EAttributeType eAttributeType, bool bFront)
		{
			return GetTarTolMap(bFront).ContainsKey(new TarTolKey(strColorName, eAttributeType));
		}

		protected virtual TarTol GetTarTol(TarTolKey tarTolKey)
		{
			return GetTarTol(tarTolKey, GetTarTolMap(IsFrontInUse()));
		}

		/// <exception cref="ApplicationException">The map holds no target/tolerance for the key.</exception>
		protected virtual TarTol GetTarTol(TarTolKey tarTolKey, Hashtable tarTolMap)
		{
			TarTol tarTol = (TarTol)tarTolMap[tarTolKey];
			if (tarTol == null)
			{
				throw new ApplicationException("No target/tolerance for " + tarTolKey + ".");
			}
			return tarTol;
		}

		/// <summary>
		/// A job printed on one side only keeps its targets on the front.
		/// </summary>
		private bool IsFrontInUse()
		{
			return !m_jobSheetSide.IsPerfecting() || m_jobSheetSide.IsSheetFront();
		}

		private Hashtable GetTarTolMap(bool bFront)
		{
			return bFront ? m_tarTolsFront : m_tarTolsBack;
		}
	}
}
