namespace JobData
{
    /// <summary>
    /// Maps colour keys to the LAB values a colour-corrected template uses; handed unchanged
    /// from ProjectDataSourceFactory to DBTemplateProjectDataSourceColorCorrection.
    /// </summary>
    public class ColorKeyLABMapper
    {
    }
}
