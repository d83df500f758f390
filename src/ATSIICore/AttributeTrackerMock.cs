using System;

namespace ATSIICore
{
    /// <summary>
    /// The attribute tracker the first commit's fixtures give their projects and jobs.
    /// </summary>
    [Serializable]
    public class AttributeTrackerMock : AttributeTracker
    {
    }
}
