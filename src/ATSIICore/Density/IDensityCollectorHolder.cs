using ColorBar;

namespace ATSIICore.Density
{
    /// <summary>
    /// The densities collected for one sheet side, per patch signature.
    /// </summary>
    public interface IDensityCollectorHolder
    {
        DensityCollector this[TPatchSignature key] { get; }
        bool ContainsKey(TPatchSignature key);
        bool HasAnyCollectedDensities();
    }
}
