// Stand-in for NMock 1 (not served by any registry): a mock of any interface or class, as the
// fixtures make it.
using System;

namespace NMock
{
    /// <summary>
    /// A mock of an interface, or of a class with a parameterless constructor (its overridable
    /// members), whose expectations are set by member name.
    /// </summary>
    public class DynamicMock : Mock
    {
        public DynamicMock(Type type)
            : base(type)
        {
        }
    }
}
