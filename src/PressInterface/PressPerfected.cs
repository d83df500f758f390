using System;

namespace PressInterface
{
    /// <summary>
    /// A perfecting press, straight or with reversing; its units split as a PressSuperPerfected's do.
    /// </summary>
    [Serializable]
    public class PressPerfected : PressSuperPerfected
    {
        public PressPerfected(string strName, string strComments, EPressType ePressType, int iInkUnits,
            double dZoneWidth, double dAlleyZoneWidth, int iZoneCount, bool bTopZoneAscending,
            bool bBottomZoneAscending, int iPerfectingUnit)
            : base(strName, strComments, ePressType, iInkUnits, dZoneWidth, dAlleyZoneWidth, iZoneCount,
            bTopZoneAscending, bBottomZoneAscending, iPerfectingUnit)
        {
        }
    }
}
