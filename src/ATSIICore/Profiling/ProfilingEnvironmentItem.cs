using System;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// The profiling environment stored with a project.
    /// </summary>
    [Serializable]
    public class ProfilingEnvironmentItem
    {
    }
}
