// Stand-in for NMock 1 (not served by any registry): an argument constraint, as the fixtures use it.
namespace NMock.Constraints
{
    /// <summary>
    /// An expected argument given as a condition instead of a value.
    /// </summary>
    public interface IConstraint
    {
        /// <summary>
        /// Whether the actual argument meets the condition.
        /// </summary>
        bool Eval(object val);
    }
}
