using ATSIICore;
using ATSIICore.Inks;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The job model: a job made from a project, validated and turned back into a project, and
    /// the ink key rules a job rests on.
    /// </summary>
    [TestFixture]
    public class JobModelTests
    {
        /// <summary>
        /// Switching a key off on all inks reaches every ink well, the last ones included.
        /// </summary>
        [Test]
        public void SetAllInksEnabled_SwitchesTheKeyOnEveryWell()
        {
            InkWellKeyStatusTracker tracker = new InkWellKeyStatusTracker(4, new InkWellsInterface(1, 16));
            tracker.SetAllInksEnabled(3, false);
            for (int iWell = 1; iWell <= 16; iWell++)
            {
                Assert.IsFalse(tracker.IsEnabled(iWell, 3), "well " + iWell);
                Assert.IsTrue(tracker.IsEnabled(iWell, 2), "well " + iWell);
            }
        }
    }
}
