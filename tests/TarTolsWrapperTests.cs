using System;
using ATSIICore;
using ATSIICore.Sheets;
using ATSIICore.TargetTolerance;
using ColorBar;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// A job's targets and tolerances as the job loader fills them (TarTolsWrapper.AddTarTol) and
    /// the output files read them: per colour, attribute and side of the sheet.
    /// </summary>
    [TestFixture]
    public class TarTolsWrapperTests
    {
        /// <summary>
        /// This sheet side's perfecting flag and current side are set directly by the test.
        /// </summary>
        private class SheetSide : IJobSheetSide
        {
            public bool Perfecting;
            public bool Front = true;

            public bool IsPerfecting() { return Perfecting; }
            public bool IsSheetFront() { return Front; }
            public void ToggleSheetFrontBack() { Front = !Front; }
        }

        private static TarTolsWrapper Wrapper(SheetSide side)
        {
            TarTolsWrapper wrapper = new TarTolsWrapper(side, new TarTolFactory(new ToleranceFactor(1), new ToleranceFactor(1), new RetargetContext()), null);
            // The last argument picks the side: 1.4 is the front and 1.3 the back.
            wrapper.AddTarTol("Cyan", EAttributeType.ATTRIBUTE_DENSITY, 1.4, 0.1, 0.2, EPatchType.SOLID, 1, true);
            wrapper.AddTarTol("Cyan", EAttributeType.ATTRIBUTE_DENSITY, 1.3, 0.1, 0.2, EPatchType.SOLID, 1, false);
            return wrapper;
        }

        [Test]
        public void PerfectingJobReadsTheSideInUse()
        {
            SheetSide side = new SheetSide { Perfecting = true };
            TarTolsWrapper wrapper = Wrapper(side);
            Assert.AreEqual(1.4, wrapper.GetTarTol("Cyan", EAttributeType.ATTRIBUTE_DENSITY).GetTarTolDataClone().Target, 1e-9);
            side.ToggleSheetFrontBack();
            // On a perfecting job, toggling the side switches which target is read.
            Assert.AreEqual(1.3, wrapper.GetTarTol("Cyan", EAttributeType.ATTRIBUTE_DENSITY).GetTarTolDataClone().Target, 1e-9);
        }

        [Test]
        public void OneSidedJobReadsTheFrontAndMissingTarTolsThrow()
        {
            TarTolsWrapper wrapper = Wrapper(new SheetSide { Front = false });
            // A one-sided job reads the front target even when the side says back.
            Assert.AreEqual(1.4, wrapper.GetTarTol("Cyan", EAttributeType.ATTRIBUTE_DENSITY).GetTarTolDataClone().Target, 1e-9);
            Assert.IsFalse(wrapper.HasTarTol("Cyan", EAttributeType.ATTRIBUTE_L));
            // GetTarTol throws where HasTarTol is false, so callers check first.
            Assert.Throws<ApplicationException>(() => wrapper.GetTarTol("Cyan", EAttributeType.ATTRIBUTE_L));
        }
    }
}
