using System;
using ATSIICore;

namespace ColorBar
{
    /// <summary>
    /// A patch as found on a measured sheet: the colour bar patch it is, the colour measured on it,
    /// where it starts and how wide it was found, whether the scan marked it a dud and the ink zone
    /// it lies in. Enabled starts as the patch's own setting; switching ink keys off clears it.
    /// </summary>
    [Serializable]
    public class PatchMeasured
    {
        private Patch m_patch;
        private ColorData m_cdMeasured;
        private double m_dMeasuredLeftmostStartPos;
        private double m_dMeasuredWidth;
        private bool m_bIsDud;
        private int m_iZoneNumber;
        private bool m_bEnabled;

        public PatchMeasured(Patch patch, ColorData cdMeasured, double dMeasuredLeftmostStartPos,
            double dMeasuredWidth, bool bIsDud)
            : this(patch, cdMeasured, dMeasuredLeftmostStartPos, dMeasuredWidth, bIsDud, 0)
        {
        }

        public PatchMeasured(Patch patch, ColorData cdMeasured, double dMeasuredLeftmostStartPos,
            double dMeasuredWidth, bool bIsDud, int iZoneNumber)
        {
            if (patch == null)
            {
                throw new ArgumentNullException("patch");
            }
            m_patch = patch;
            m_cdMeasured = cdMeasured;
            m_dMeasuredLeftmostStartPos = dMeasuredLeftmostStartPos;
            m_dMeasuredWidth = dMeasuredWidth;
            m_bIsDud = bIsDud;
            m_iZoneNumber = iZoneNumber;
            m_bEnabled = patch.Enabled;
        }

        public EPatchType Type
        {
            get { return m_patch.Type; }
        }

        public int PatchNumber
        {
            get { return m_patch.PatchNumber; }
        }

        public int ZoneNumber
        {
            get { return m_iZoneNumber; }
        }

        public ColorData MeasuredColorData
        {
            get { return m_cdMeasured; }
        }

        public double MeasuredLeftmostStartPos
        {
            get { return m_dMeasuredLeftmostStartPos; }
        }

        public double MeasuredWidth
        {
            get { return m_dMeasuredWidth; }
        }

        public bool IsDud
        {
            get { return m_bIsDud; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// <summary>
        /// How many ink wells print on this patch (0 for paper).
        /// </summary>
        public int NumberOfInkWells
        {
            get { return m_patch.GetInkWells().Length; }
        }

        public int[] GetInkwellsForPatch()
        {
            return m_patch.GetInkWells();
        }

        public TPatchSignature GetTPatchSignature()
        {
            return m_patch.GetTPatchSignature();
        }
    }
}
