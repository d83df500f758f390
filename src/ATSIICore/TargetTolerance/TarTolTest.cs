/*
 * NUnit tests for TarTol driven by an OKSheetState over a front-side sheet mock. They check that
 * the default target and the symmetric tolerances stay fixed whatever the OK-sheet state is. They
 * check that OK-sheet targets from an int-keyed map apply only while in OK sheet and revert to the
 * default after RunToNumbers. They also cover ToString, GetMaxTarget, the running-to-numbers
 * target and HasValidTarget.
 */
using NUnit.Framework;
using ATSIICore.Sheets;

namespace ATSIICore.TargetTolerance
{
    [TestFixture]
    public class TarTolTest
    {
        [Test]
        public void testToleranceAndDefaultTarget()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            // Arguments are default target 1, action tolerance 2 and control tolerance 3.
            // Tolerances come out as plus or minus their value, and GetTarget returns 1 for any
            // index, even a negative one.
            var wTarTol = new TarTol(1, 2, 3, oOKState);
            Assert.IsTrue(wTarTol.GetTarget(0) == 1);
            Assert.IsTrue(wTarTol.GetTarget(10) == 1);
            Assert.IsTrue(wTarTol.GetTarget(-1) == 1);
            Assert.IsTrue(wTarTol.ActionToleranceMax == 2);
            Assert.IsTrue(wTarTol.ActionToleranceMin == -2);
            Assert.IsTrue(wTarTol.ControlToleranceMax == 3);
            Assert.IsTrue(wTarTol.ControlToleranceMin == -3);
            oOKState.RunToOKSheet();
            Assert.IsTrue(wTarTol.ActionToleranceMax == 2);
            Assert.IsTrue(wTarTol.ActionToleranceMin == -2);
            Assert.IsTrue(wTarTol.ControlToleranceMax == 3);
            Assert.IsTrue(wTarTol.ControlToleranceMin == -3);
            Assert.IsTrue(wTarTol.GetTarget(0) == 1);
            Assert.IsTrue(wTarTol.GetTarget(10) == 1);
            Assert.IsTrue(wTarTol.GetTarget(-1) == 1);
        }

        [Test]
        public void testOKTargets()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            oOKState.RunToOKSheet();

            var wTarTol = new TarTol(0, 2, 3, oOKState);
            // Keys 1 to 4 come from the map, so GetTarget(1) gives 2 and GetTarget(4) gives 3.
            // Indexes 0 and 5 are absent and yield the default 0.
            wTarTol.SetOKTargets(CreateTestOKSheetValues());
            Assert.IsTrue(wTarTol.GetTarget(0) == 0);
            Assert.IsTrue(wTarTol.GetTarget(1) == 2);
            Assert.IsTrue(wTarTol.GetTarget(4) == 3);
            Assert.IsTrue(wTarTol.GetTarget(5) == 0);

            // Leaving OK sheet hides the stored OK targets, so indexes that gave 2 and 3 now give
            // 0.
            oOKState.RunToNumbers();
            Assert.IsTrue(wTarTol.GetTarget(1) == 0);
            Assert.IsTrue(wTarTol.GetTarget(4) == 0);
        }

        [Test]
        public void testToString()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            var wTarTol = new TarTol(0, 2, 3, oOKState);
            // Outside OK sheet the text is the default target with two decimals, and in OK sheet
            // it is the literal OK.
            Assert.IsTrue(wTarTol.ToString().Equals("0.00"));
            oOKState.RunToOKSheet();
            Assert.IsTrue(wTarTol.ToString().Equals("OK"));
        }

        [Test]
        public void testMaxTargetVal()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            var wTarTol = new TarTol(0, 2, 3, oOKState);
            Assert.IsTrue(wTarTol.GetMaxTarget() == 0);

            oOKState.RunToOKSheet();
            wTarTol.SetOKTargets(CreateTestOKSheetValues());
            // 4, held under key 3, is the largest map value. It is reported only while in OK
            // sheet.
            Assert.IsTrue(wTarTol.GetMaxTarget() == 4);

            oOKState.RunToNumbers();
            Assert.IsTrue(wTarTol.GetMaxTarget() == 0);
        }

        /// <summary>
        /// Each key holds a one-element double array.
        /// </summary>
        public IntToObjectMap CreateTestOKSheetValues()
        {
            var oValues = new IntToObjectMap();
            oValues.Add(1, new double[] {2});
            oValues.Add(2, new double[] {1});
            oValues.Add(3, new double[] {4});
            oValues.Add(4, new double[] {3});
            return oValues;
        }

        [Test]
        public void Test_SetRunningToNumbersTarget()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            var wTarTol = new TarTol(0, 2, 3, oOKState);
            wTarTol.SetRunningToNumbersTarget(5.5);
            Assert.AreEqual(5.5, wTarTol.RunningToNumbersTarget);
        }

        [Test]
        public void test_HasValidTarget()
        {
            var oOKState = new OKSheetState(new SheetSideMock());
            var wTarTol = new TarTol(0, 2, 3, oOKState);
            Assert.IsTrue(wTarTol.HasValidTarget);
        }

        #region Stub Classes

        /// <summary>
        /// Always reports perfecting and starts on the front. ToggleSheetFrontBack does nothing, so
        /// only SetToFront and SetToBack change the side.
        /// </summary>
        public class SheetSideMock : IJobSheetSide, ICurrentJobSheetSide
        {
            protected bool m_bIsFront;

            public SheetSideMock()
            {
                m_bIsFront = true;
            }

            public bool IsSheetFront()
            {
                return m_bIsFront;
            }

            public bool IsPerfecting()
            {
                return true;
            }

            public void ToggleSheetFrontBack()
            {
            }

            public void SetToFront()
            {
                m_bIsFront = true;
            }

            public void SetToBack()
            {
                m_bIsFront = false;
            }
        }

        #endregion // Stub Classes
    }
}
