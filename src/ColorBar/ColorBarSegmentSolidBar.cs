using System;
using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// The segment of a solid colour bar: one solid patch that prints across the whole sheet,
    /// which is measured as one patch per ink zone.
    /// </summary>
    [Serializable]
    public class ColorBarSegmentSolidBar : ColorBarSegment
    {
        /// <summary>
        /// Replaces the patches with one copy of the bar's first patch per zone, each one zone wide
        /// and numbered from 0 in zone order.
        /// </summary>
        public void GeneratePatchDefinitionForEveryZone(int iNumberOfZones, double dZoneWidth)
        {
            if (Count == 0)
            {
                return;
            }
            Patch patch = (Patch)Patches[0];
            ArrayList alPatches = new ArrayList();
            for (int i = 0; i < iNumberOfZones; i++)
            {
                alPatches.Add(patch.Copy(dZoneWidth, i));
            }
            Patches = alPatches;
        }
    }
}
