// Stand-in for NMock 1 (not served by any registry): the null argument constraint.
namespace NMock.Constraints
{
    /// <summary>
    /// The argument must be null.
    /// </summary>
    public class IsNull : IConstraint
    {
        public bool Eval(object val)
        {
            return val == null;
        }

        public override string ToString()
        {
            return "null";
        }
    }
}
