using System;
using System.Collections.Generic;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.Density
{
    /// <summary>
    /// The densities of one patch signature per zone: the mean of the patches added for a zone,
    /// and the response that the patch's ink is read in.
    /// </summary>
    public class DensityCollector
    {
        private readonly Dictionary<int, DENSITYSTRUCT> m_sums = new Dictionary<int, DENSITYSTRUCT>();
        private readonly Dictionary<int, int> m_counts = new Dictionary<int, int>();
        private EDensityResponse m_eDominantResponse = EDensityResponse.VISUAL;

        public virtual EDensityResponse DominantResponse
        {
            get { return m_eDominantResponse; }
            set { m_eDominantResponse = value; }
        }

        public void AddValue(int iZoneNumber, DENSITYSTRUCT density)
        {
            DENSITYSTRUCT sum;
            int count;
            m_sums.TryGetValue(iZoneNumber, out sum);
            m_counts.TryGetValue(iZoneNumber, out count);
            m_sums[iZoneNumber] = new DENSITYSTRUCT(sum.v + density.v, sum.c + density.c, sum.m + density.m,
                sum.y + density.y, sum.r + density.r, sum.g + density.g, sum.b + density.b,
                sum.h1 + density.h1, sum.h2 + density.h2);
            m_counts[iZoneNumber] = count + 1;
        }

        /// <summary>
        /// Throws for a zone that has no value.
        /// </summary>
        public virtual DENSITYSTRUCT GetValue(int iZoneNumber)
        {
            if (!HasValue(iZoneNumber))
            {
                throw new ApplicationException(String.Format("No density collected in zone {0}", iZoneNumber));
            }
            DENSITYSTRUCT sum = m_sums[iZoneNumber];
            double n = m_counts[iZoneNumber];
            return new DENSITYSTRUCT(sum.v / n, sum.c / n, sum.m / n, sum.y / n, sum.r / n, sum.g / n,
                sum.b / n, sum.h1 / n, sum.h2 / n);
        }

        public virtual bool HasValue(int iZoneNumber)
        {
            return m_counts.ContainsKey(iZoneNumber);
        }
    }
}
