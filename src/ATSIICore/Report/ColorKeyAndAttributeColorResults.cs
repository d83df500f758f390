using System.Collections.Generic;

namespace ATSIICore.Report
{
    /// <summary>
    /// The per-attribute results of each colour of one sheet.
    /// </summary>
    public class ColorKeyAndAttributeColorResults
    {
        private readonly Dictionary<ColorKey, JobAttributeColorResults> m_colorKeyToResults = new Dictionary<ColorKey, JobAttributeColorResults>();

        public void AddJobAttributeResult(ColorKey colorKey, EAttributeType attributeType, double actualValue, bool controlExceeded)
        {
            if (!m_colorKeyToResults.ContainsKey(colorKey))
            {
                m_colorKeyToResults.Add(colorKey, new JobAttributeColorResults());
            }
            m_colorKeyToResults[colorKey].AddColorResult(attributeType, actualValue, controlExceeded);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a colour never added.
        /// </summary>
        public JobAttributeColorResults GetJobAttributeColorResultsFor(ColorKey colorKey)
        {
            return m_colorKeyToResults[colorKey];
        }
    }
}
