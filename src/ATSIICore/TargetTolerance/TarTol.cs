using System;
using System.Globalization;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// The run-time target and tolerances of one attribute of one patch. Running to the numbers,
	/// every zone has the same target; running to the OK sheet, a zone with an OK sheet value
	/// has that value as its target. Tolerances are symmetric around the target.
	/// </summary>
	public class TarTol
	{
		private readonly double m_dActionTolerance;
		private readonly double m_dControlTolerance;
		private readonly OKSheetState m_okSheetState;
		private double m_dRunningToNumbersTarget;
		private IntToObjectMap m_okTargets = new IntToObjectMap();

		public TarTol(double dTarget, double dActionTolerance, double dControlTolerance, OKSheetState okSheetState)
		{
			if (okSheetState == null)
			{
				throw new ArgumentNullException("okSheetState");
			}
			m_dRunningToNumbersTarget = dTarget;
			m_dActionTolerance = dActionTolerance;
			m_dControlTolerance = dControlTolerance;
			m_okSheetState = okSheetState;
		}

		public virtual double ActionToleranceMax
		{
			get { return m_dActionTolerance; }
		}

		public double ActionToleranceMin
		{
			get { return -ActionToleranceMax; }
		}

		public virtual double ControlToleranceMax
		{
			get { return m_dControlTolerance; }
		}

		public double ControlToleranceMin
		{
			get { return -ControlToleranceMax; }
		}

		/// <summary>
		/// The target when running to the numbers.
		/// </summary>
		public double RunningToNumbersTarget
		{
			get { return m_dRunningToNumbersTarget; }
		}

		public void SetRunningToNumbersTarget(double dTarget)
		{
			m_dRunningToNumbersTarget = dTarget;
		}

		public bool HasValidTarget
		{
			get { return !double.IsNaN(m_dRunningToNumbersTarget); }
		}

		/// <summary>
		/// The OK sheet values per zone: each entry is a double[] whose first value is the zone's
		/// target.
		/// </summary>
		public void SetOKTargets(IntToObjectMap okTargets)
		{
			m_okTargets = okTargets ?? new IntToObjectMap();
		}

		public virtual double GetTarget(int iZone)
		{
			if (HasOKTarget(iZone))
			{
				return ((double[])m_okTargets[iZone])[0];
			}
			return m_dRunningToNumbersTarget;
		}

		/// <summary>
		/// The highest target of any zone.
		/// </summary>
		public double GetMaxTarget()
		{
			double dMax = m_dRunningToNumbersTarget;
			if (m_okSheetState.IsRunningToOKSheet() && m_okTargets.Count > 0)
			{
				dMax = double.MinValue;
				foreach (int iZone in m_okTargets.Keys)
				{
					dMax = Math.Max(dMax, GetTarget(iZone));
				}
			}
			return dMax;
		}

		/// <summary>
		/// The target and tolerances as given, before any widening.
		/// </summary>
		public TarTolData GetTarTolDataClone()
		{
			return new TarTolData(m_dActionTolerance, m_dControlTolerance, m_dRunningToNumbersTarget);
		}

		/// <summary>
		/// True while running to the OK sheet with an OK sheet value for the zone.
		/// </summary>
		protected bool HasOKTarget(int iZone)
		{
			return m_okSheetState.IsRunningToOKSheet() && m_okTargets.ContainsKey(iZone);
		}

		/// <summary>
		/// "OK" while running to the OK sheet, else the target with two decimals.
		/// </summary>
		public override string ToString()
		{
			if (m_okSheetState.IsRunningToOKSheet())
			{
				return "OK";
			}
			return m_dRunningToNumbersTarget.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
