/*
 * Rhino Mocks tests for CapricornPaperInfoMonitor.CheckIfPaperInfoAvailable. Each test records the
 * calls it expects on the container, connection state, measurement mode and launcher mocks.
 * ReplayAndVerify then runs the method and checks those calls. Taken together, the tests describe
 * this flow: if the container already has paper info, the result is true. Otherwise a disconnected
 * instrument gives false. A connected one has its station button mode saved and switched to PAPER,
 * the launcher started and the saved mode written back, and the result is still false.
 */
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility.Rhino;

namespace ATSIICore.CapricornPaperInfo
{
    [TestFixture]
    public class TestCapricornPaperInfoMonitor : MockTestClass
    {
        CapricornPaperInfoMonitor instance;
        protected override void SetupImpl()
        {
            connectionStateMock = CreateMock<Measurement.Capricorn.ICapricornConnectionState>();
            paperInfoContainer = CreateMock<ICapricornPaperInfoContainer>();
            measurementModeMock = CreateMock<ICapricornMeasurementMode>();
            launcherMock = CreateMock<IMeasureCapricornPaperInfoLauncher>();
            // Construction is handed to StoreConstructor as a delegate instead of running here;
            // tests only use instance inside ReplayAndVerify.
            StoreConstructor(delegate() {
				instance = new CapricornPaperInfoMonitor(connectionStateMock, paperInfoContainer, measurementModeMock, launcherMock);
            });
        }

        Measurement.Capricorn.ICapricornConnectionState connectionStateMock;
        ICapricornPaperInfoContainer paperInfoContainer;
        ICapricornMeasurementMode measurementModeMock;
        IMeasureCapricornPaperInfoLauncher launcherMock;


        [Test]
        public void TestCheckIfPaperInfoAvailableYes()
        {
            // Paper info already present: only the container query is recorded, and the method
            // returns true.
            Expect.Call(paperInfoContainer.IsCapricornPaperInfoAvailable()).Return(true);

            ReplayAndVerify(delegate() {
                Assert.IsTrue(instance.CheckIfPaperInfoAvailable());
                });
        }

        [Test]
        public void TestCheckIfPaperInfoAvailableNotConnected()
        {
            Expect.Call(paperInfoContainer.IsCapricornPaperInfoAvailable()).Return(false);
            // When not connected, no mode or launcher calls are recorded, so no measurement is
            // started.
            Expect.Call(connectionStateMock.IsConnected()).Return(false);

            ReplayAndVerify(delegate() {
                Assert.IsFalse(instance.CheckIfPaperInfoAvailable());
                });
        }

        [Test]
        public void TestCheckIfPaperInfoAvailableNoIsInSpotMode()
        {
            Expect.Call(paperInfoContainer.IsCapricornPaperInfoAvailable()).Return(false);
            Expect.Call(connectionStateMock.IsConnected()).Return(true);
            // The getter is recorded first, so the current mode (SPOT here) is read before
            // anything changes.
            Expect.Call(measurementModeMock.StationButtonMode).Return(EStationButtonMode.SPOT);
            // Assigning a property on the mock while recording sets up the expected setter call
            // with PAPER.
            measurementModeMock.StationButtonMode = EStationButtonMode.PAPER;
            launcherMock.Launch();
            // The mode read earlier (SPOT) is expected to be written back after the launch.
            measurementModeMock.StationButtonMode = EStationButtonMode.SPOT;

            ReplayAndVerify(delegate() {
                // Launching only starts a measurement, so the method still reports no paper info.
                Assert.IsFalse(instance.CheckIfPaperInfoAvailable());
                });
        }

        [Test]
        public void TestCheckIfPaperInfoAvailableNoIsInScanMode()
        {
            Expect.Call(paperInfoContainer.IsCapricornPaperInfoAvailable()).Return(false);
            Expect.Call(connectionStateMock.IsConnected()).Return(true);
            Expect.Call(measurementModeMock.StationButtonMode).Return(EStationButtonMode.SCAN);
            measurementModeMock.StationButtonMode = EStationButtonMode.PAPER;
            launcherMock.Launch();
            measurementModeMock.StationButtonMode = EStationButtonMode.SCAN;

            ReplayAndVerify(delegate() {
                Assert.IsFalse(instance.CheckIfPaperInfoAvailable());
                });
        }

        [Test]
        public void TestCheckIfPaperInfoAvailableNoIsInPaperMode()
        {
            Expect.Call(paperInfoContainer.IsCapricornPaperInfoAvailable()).Return(false);
            Expect.Call(connectionStateMock.IsConnected()).Return(true);
            Expect.Call(measurementModeMock.StationButtonMode).Return(EStationButtonMode.PAPER);
            measurementModeMock.StationButtonMode = EStationButtonMode.PAPER;
            launcherMock.Launch();
            // Even when already in PAPER mode, the setter is expected twice with PAPER, so the
            // save, switch, launch and restore steps run without a special case.
            measurementModeMock.StationButtonMode = EStationButtonMode.PAPER;

            ReplayAndVerify(delegate() {
                Assert.IsFalse(instance.CheckIfPaperInfoAvailable());
                });
        }        
    }
}
