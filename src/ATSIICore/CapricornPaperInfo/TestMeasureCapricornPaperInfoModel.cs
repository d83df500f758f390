/*
 * Tests for MeasureCapricornPaperInfoModel. OnMeasurePaperRequestedFromInstrument only raises
 * MeasureRequestFromModelEvent. PerformMeasurePaperCommand reports back through events that the
 * tests await on an AutoResetEvent for up to 200 ms, so its outcome is treated as arriving
 * asynchronously. The recorded success path measures the paper, fetches the job's paper color data
 * and illuminant/observer, and asks the verifier whether the measurement is close to that
 * standard. It then stores the paper info, and the UV-included reflectances when present, in the
 * container, and raises PaperMeasurementCompleted and MeasurePaperCompletedEvent. A rejected
 * measurement or a thrown exception instead raises MeasurePaperErrorEvent with a message.
 */
using System;
using System.Threading;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility;
using AlraLio.Utility.Rhino;

namespace ATSIICore.CapricornPaperInfo
{
    [TestFixture]
    public class TestMeasureCapricornPaperInfoModel : MockTestClass
    {
        MeasureCapricornPaperInfoModel instance;
        /// <summary>
        /// Static event recreated in every setup; event handlers set it and the test thread waits
        /// on it, which is how the tests cross over to the asynchronous completion.
        /// </summary>
        static AutoResetEvent WaitOnEvent;

        protected override void SetupImpl()
        {
            WaitOnEvent = new AutoResetEvent(false);

            paperInfoContainerMock = CreateMock<ICapricornPaperInfoContainer>();
            paperMeasurerMock = CreateMock<ICapricornPaperMeasurer>();
            paperInfoVerifierMock = CreateMock<IMeasureCapricornPaperInfoVerifier>();
            jobPaperReflsMock = CreateMock<ATSIICore.Jobs.IPaperRefls>();
            jobColorSettingsMock = CreateMock<ATSIICore.Jobs.IJobColorSettings>();
            colorDataMock = CreateMock<ColorData>();

            StoreConstructor(delegate() {
                instance = new MeasureCapricornPaperInfoModel(paperInfoContainerMock, paperMeasurerMock, paperInfoVerifierMock, jobPaperReflsMock, jobColorSettingsMock);
            });
        }

        [Test]
        public void TestConstructor()
        {
            ReplayAndVerify(delegate() {
            });
        }

        [Test]
        public void TestOnMeasurePaperRequestedFromInstrument()
        {
            ReplayAndVerify(delegate() {

                int measureRequested = 0;
                // The handler is attached inside ReplayAndVerify, after the instance has been
                // constructed there.
                instance.MeasureRequestFromModelEvent += delegate() {
                    measureRequested++;
                };
                instance.OnMeasurePaperRequestedFromInstrument();

                // Exactly one raise per request is expected.
                Assert.AreEqual(1, measureRequested);
            });
        }

        ICapricornPaperInfoContainer paperInfoContainerMock;
        ICapricornPaperMeasurer paperMeasurerMock;
        IMeasureCapricornPaperInfoVerifier paperInfoVerifierMock;
        ATSIICore.Jobs.IPaperRefls jobPaperReflsMock;
        ATSIICore.Jobs.IJobColorSettings jobColorSettingsMock;
        ColorData colorDataMock;

        [Test]
        public void TestPerformMeasurePaperSuccess()
        {
            TCapricornPaperInfo resultCapricornPaperInfo = new TCapricornPaperInfo(
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 },
                new double[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 },
                1, 2, 3,
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17 }
                );
            TCapricornPaperMeasurement resultPaperMeasurement = new TCapricornPaperMeasurement();
            resultPaperMeasurement.PaperInfo = resultCapricornPaperInfo;

            // Success path: the measurement is taken first, and its paper info and measurement
            // object are what later calls receive.
            Expect.Call(paperMeasurerMock.MeasureCapricornPaper()).Return(resultPaperMeasurement);
            Expect.Call(jobPaperReflsMock.GetPaperColorData()).Return(colorDataMock);
            Expect.Call(jobColorSettingsMock.GetIllumOBS()).Return(AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2);
            // The verifier gets the measurement, the job's paper color data and
            // illuminant/observer, plus the fixed arguments 10 and 0.5; any change to those
            // literals in the model breaks this expectation.
            Expect.Call(paperInfoVerifierMock.IsPaperMeasurementCloseToStandard(resultPaperMeasurement, colorDataMock, AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2, 10, 0.5)).Return(true);
            // PaperUVIncludedRefls is left unassigned in this test, and only SetCapricornPaperInfo
            // is recorded for the container.
            paperInfoContainerMock.SetCapricornPaperInfo(resultCapricornPaperInfo);

            TCapricornPaperMeasurement paperMeasurementCompletedEventResult = new TCapricornPaperMeasurement();
            bool measurePaperCompletedEventCalled = false;
            ReplayAndVerify(delegate() {
                // Handlers are attached before the command starts so a completion raised early is
                // not missed.
                instance.MeasurePaperCompletedEvent += delegate() { measurePaperCompletedEventCalled = true; };
                instance.PaperMeasurementCompleted += delegate(TCapricornPaperMeasurement measuredPaper) { paperMeasurementCompletedEventResult = measuredPaper; WaitOnEvent.Set(); };
                instance.PerformMeasurePaperCommand();
                // WaitOne returns false if PaperMeasurementCompleted isn't raised within 200 ms;
                // the handler sets the event only after copying the measurement.
                Assert.IsTrue(WaitOnEvent.WaitOne(200, false));
                Assert.AreEqual(resultPaperMeasurement, paperMeasurementCompletedEventResult);
                // MeasurePaperCompletedEvent is checked after the wait, so it is expected to have
                // been raised by the time PaperMeasurementCompleted fires.
                Assert.IsTrue(measurePaperCompletedEventCalled);
            });
        }

        [Test]
        public void TestPerformMeasurePaperSuccessHasReflectanceData()
        {
            TCapricornPaperInfo resultCapricornPaperInfo = new TCapricornPaperInfo(
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 },
                new double[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 },
                1, 2, 3,
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17 }
                );
            TCapricornPaperMeasurement resultPaperMeasurement = new TCapricornPaperMeasurement();
            resultPaperMeasurement.PaperInfo = resultCapricornPaperInfo;
            // With 31 UV-included reflectance values set, the model is expected to pass this array
            // on to the container as well.
            resultPaperMeasurement.PaperUVIncludedRefls = new double[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 30, 30 };

            Expect.Call(paperMeasurerMock.MeasureCapricornPaper()).Return(resultPaperMeasurement);
            Expect.Call(jobPaperReflsMock.GetPaperColorData()).Return(colorDataMock);
            Expect.Call(jobColorSettingsMock.GetIllumOBS()).Return(AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2);
            Expect.Call(paperInfoVerifierMock.IsPaperMeasurementCloseToStandard(resultPaperMeasurement, colorDataMock, AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2, 10, 0.5)).Return(true);
            paperInfoContainerMock.SetCapricornPaperInfo(resultCapricornPaperInfo);
            // Recorded with the same array instance the measurement carries, so the model must
            // forward the measured reflectances.
            paperInfoContainerMock.SetPaperReflsFromPaperMeasurement(resultPaperMeasurement.PaperUVIncludedRefls);

            TCapricornPaperMeasurement paperMeasurementCompletedEventResult = new TCapricornPaperMeasurement();
            bool measurePaperCompletedEventCalled = false;
            ReplayAndVerify(delegate() {
                instance.MeasurePaperCompletedEvent += delegate() { measurePaperCompletedEventCalled = true; };
                instance.PaperMeasurementCompleted += delegate(TCapricornPaperMeasurement measuredPaper) { paperMeasurementCompletedEventResult = measuredPaper; WaitOnEvent.Set(); };
                instance.PerformMeasurePaperCommand();
                Assert.IsTrue(WaitOnEvent.WaitOne(200, false));
                Assert.AreEqual(resultPaperMeasurement, paperMeasurementCompletedEventResult);
                Assert.IsTrue(measurePaperCompletedEventCalled);
            });
        }

        [Test]
        public void TestPerformMeasurePaperSuccessPaperVerifiedAsBadMeasurement()
        {
            TCapricornPaperInfo resultCapricornPaperInfo = new TCapricornPaperInfo(
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 },
                new double[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 },
                1, 2, 3,
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17 }
                );
            TCapricornPaperMeasurement resultPaperMeasurement = new TCapricornPaperMeasurement();
            resultPaperMeasurement.PaperInfo = resultCapricornPaperInfo;

            Expect.Call(paperMeasurerMock.MeasureCapricornPaper()).Return(resultPaperMeasurement);
            Expect.Call(jobPaperReflsMock.GetPaperColorData()).Return(colorDataMock);
            Expect.Call(jobColorSettingsMock.GetIllumOBS()).Return(AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2);
            // The verifier rejects the measurement, and no container calls are recorded, so
            // nothing is expected to be stored.
            Expect.Call(paperInfoVerifierMock.IsPaperMeasurementCloseToStandard(resultPaperMeasurement, colorDataMock, AlraLio.ColorEnumerations.EIllumObs.EIllumAObs2, 10, 0.5)).Return(false);

            string errorMessage = "";
            ReplayAndVerify(delegate() {
                // Only the error event is subscribed; the wait succeeds only if
                // MeasurePaperErrorEvent is raised.
                instance.MeasurePaperErrorEvent += delegate(string msg) { errorMessage = msg; WaitOnEvent.Set(); };
                instance.PerformMeasurePaperCommand();
                Assert.IsTrue(WaitOnEvent.WaitOne(200, false));
                // The expected message is two sentences joined by Environment.NewLine, so the text
                // must match exactly, line break included.
                Assert.AreEqual("Measured paper was inconsistent with the job's defined paper. Verify position of the read head on the paper and try again." + Environment.NewLine + "If this problem continues, modify the job's defined paper in the Sheet Info section.", errorMessage);
            });
        }

        [Test]
        public void TestPerformMeasurePaperException()
        {
            // The measurer throws before anything else runs, so no color data, verifier or
            // container calls are recorded.
            Expect.Call(paperMeasurerMock.MeasureCapricornPaper()).Throw(new Exception("The Paper's on Fire!!!"));

            string errorMessage = "";
            ReplayAndVerify(delegate() {
                instance.MeasurePaperErrorEvent += delegate(string msg) { errorMessage = msg; WaitOnEvent.Set(); };
                instance.PerformMeasurePaperCommand();
                Assert.IsTrue(WaitOnEvent.WaitOne(200, false));
                // The error event carries the exception's Message unchanged.
                Assert.AreEqual("The Paper's on Fire!!!", errorMessage);
            });
        }

    }
}
