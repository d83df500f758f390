using System;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// The profiling options stored with a project.
    /// </summary>
    [Serializable]
    public class ProfilingOptionsItem
    {
    }
}
