namespace ATSIICore.Sheets
{
    /// <summary>
    /// Helper class to create the container gathering averages per zone and per color per attribute. <br />
    /// The class ZoneAveragesCreator is used for testing. <br />
    /// </summary>
    public class ZoneAveragesBuilder
    {
        /// <summary>
        /// Virtual so tests can supply a different ZoneAverages container.
        /// </summary>
        public virtual ZoneAverages CreateZoneAverages()
        {
            return new ZoneAverages();
        }
    }
}
