using System.Collections.Generic;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Report
{
    /// <summary>
    /// The targets a colour and attribute had over the zones of a job, with its tolerances; its
    /// TarTolData carries the mean target.
    /// </summary>
    public class TargetHolder
    {
        private readonly double m_dActionTolerance;
        private readonly double m_dControlTolerance;
        private readonly List<double> m_targets = new List<double>();

        public TargetHolder(double dActionTolerance, double dControlTolerance)
        {
            m_dActionTolerance = dActionTolerance;
            m_dControlTolerance = dControlTolerance;
        }

        public void AddTarget(double dTarget)
        {
            m_targets.Add(dTarget);
        }

        public TarTolData CreateTarTolData()
        {
            double dTotal = 0.0;
            foreach (double dTarget in m_targets)
            {
                dTotal += dTarget;
            }
            return new TarTolData(m_dActionTolerance, m_dControlTolerance, m_targets.Count > 0 ? dTotal / m_targets.Count : 0.0);
        }
    }
}
