namespace PressInterface
{
    /// <summary>
    /// Makes the press class that fits the press type; the last two arguments matter only for
    /// presses that print both sides.
    /// </summary>
    public static class PressFactory
    {
        public static Press Create(string strName, string strComments, EPressType ePressType, int iInkUnits,
            double dZoneWidth, double dAlleyZoneWidth, int iZoneCount, bool bTopZoneAscending,
            bool bBottomZoneAscending, int iPerfectingUnit)
        {
            switch (ePressType)
            {
                // Both perfecting types share one class; the press type passed on tells them
                // apart.
                case EPressType.PRESS_PERFECTING:
                case EPressType.PRESS_PERFECTING_REVERSE:
                    return new PressPerfected(strName, strComments, ePressType, iInkUnits, dZoneWidth,
                        dAlleyZoneWidth, iZoneCount, bTopZoneAscending, bBottomZoneAscending, iPerfectingUnit);
                case EPressType.PRESS_SUPER_PERFECTING:
                    return new PressSuperPerfected(strName, strComments, ePressType, iInkUnits, dZoneWidth,
                        dAlleyZoneWidth, iZoneCount, bTopZoneAscending, bBottomZoneAscending, iPerfectingUnit);
                // Any other type, including one added to EPressType later, makes a plain Press,
                // which drops bBottomZoneAscending and iPerfectingUnit.
                default:
                    return new Press(strName, strComments, ePressType, iInkUnits, dZoneWidth, dAlleyZoneWidth,
                        iZoneCount, bTopZoneAscending);
            }
        }
    }
}
