using System.Collections.Generic;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.Density
{
    /// <summary>
    /// The densities of a sheet side per patch signature, collected from measured sheets.
    /// </summary>
    public class DensityCollectorMap : IDensityCollectorHolder
    {
        private readonly Dictionary<TPatchSignature, DensityCollector> m_collectors = new Dictionary<TPatchSignature, DensityCollector>();

        public virtual DensityCollector this[TPatchSignature key]
        {
            get { return m_collectors[key]; }
            set { m_collectors[key] = value; }
        }

        public virtual bool ContainsKey(TPatchSignature key)
        {
            return m_collectors.ContainsKey(key);
        }

        public virtual bool HasAnyCollectedDensities()
        {
            return m_collectors.Count > 0;
        }

        /// <summary>
        /// Starts over with the enabled, not dud patches of the sheet: each patch's density in
        /// its zone, read in its target's density response (visual where it has no target).
        /// </summary>
        public void Collect(Sheet sheet, IDictionary<TPatchSignature, TargetColor> targetColorMap)
        {
            m_collectors.Clear();
            foreach (MeasuredColorBarSegment segment in sheet.GetAllZones())
            {
                for (int i = 0; i < segment.Count; i++)
                {
                    PatchMeasured patch = segment[i];
                    if (!patch.Enabled || patch.IsDud || patch.Type == EPatchType.NOT_USED)
                    {
                        continue;
                    }
                    TPatchSignature tps = patch.GetTPatchSignature();
                    if (!m_collectors.ContainsKey(tps))
                    {
                        m_collectors[tps] = new DensityCollector();
                        TargetColor target;
                        if (targetColorMap.TryGetValue(tps, out target))
                        {
                            m_collectors[tps].DominantResponse = target.DensityResponse;
                        }
                    }
                    m_collectors[tps].AddValue(patch.ZoneNumber, patch.MeasuredColorData.GetDensity());
                }
            }
        }

        /// <summary>
        /// Makes the holders of the visitor's sides: a copy of the system map as it is after a
        /// scan, which later scans leave unchanged, or an empty one.
        /// </summary>
        public class DensityCollectorHolderFactory
        {
            public virtual IDensityCollectorHolder CreateDensityCollectorHolder(DensityCollectorMap densityCollectorMap)
            {
                DensityCollectorMap copy = new DensityCollectorMap();
                foreach (KeyValuePair<TPatchSignature, DensityCollector> entry in densityCollectorMap.m_collectors)
                {
                    copy.m_collectors.Add(entry.Key, entry.Value);
                }
                return copy;
            }

            public virtual IDensityCollectorHolder CreateEmptyDensityCollector()
            {
                return new DensityCollectorMap();
            }
        }
    }
}
