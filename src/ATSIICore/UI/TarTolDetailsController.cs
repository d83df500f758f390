#region usings 

using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using NUnit.Framework;

using AlraLio.ColorEnumerations;
using AlraLio.Threading;

using ATSIICore.Targets;
using ATSIICore.UI.TargetDetailPanels;

#endregion

namespace ATSIICore.UI
{
    /// <summary>
    /// Controller class which controls the tarTol Details screen
    /// </summary>    
    public class TarTolDetailsController : ITarTolDetailsController
    {
        #region Members

        /// <summary>
        /// Singleton instance of the controller
        /// </summary>
        private static TarTolDetailsController _instance = null;

        /// <summary>
        /// Main thread in which the detail panels are built
        /// </summary>
        private static Thread m_thBuildPanels;

        /// <summary>
        /// Panel holding details for 3 color overprint target
        /// </summary>
        private static PnlTarTolDetails3ColorOverprint m_pnl3ColorOverprint;

        /// <summary>
        /// Panel holding details for gray balance target
        /// </summary>
        private static PnlTarTolDetailsGrayBalance m_pnlGrayBalance;

        /// <summary>
        /// Panel holding details for ink target
        /// </summary>
        private static PnlTarTolDetailsInk m_pnlInk;

        /// <summary>
        /// Panel holding details for tinted ink target which contains tabs
        /// for the target values/tolerances
        /// </summary>
        private static PnlTarTolDetailsExpanded m_pnlInkTargets;

        /// <summary>
        /// Panel holding details for tinted ink targets which contains tabs
        /// for the tolerance constraints
        /// </summary>
        private static PnlTarTolDetailsExpanded m_pnlInkTolerances;

        /// <summary>
        /// Panel holding details for overprint target
        /// </summary>
        private static PnlTarTolDetailsOverprint m_pnlOverprint;

        /// <summary>
        /// Panel holding details for paper target
        /// </summary>
        private static PnlTarTolDetailsPaper m_pnlPaper;

        /// <summary>
        /// Containier for tabbed controls
        /// </summary>
        readonly private ITabbedControl m_tabControl = null;

        /// <summary>
        /// The target whose details are displayed by the controller
        /// </summary>
        private Target _target;

        #endregion

        #region Event Handling
        /// <summary>
        /// Event place holder used to notify client classes
        /// that the target has been modified.
        /// </summary>
        public event ModifyTarget eModifyTarget;

        /// <summary>
        /// Event place holder used to notify client classes
        /// that the selected target has been modified.
        /// </summary>
        public event ModifiedTarget eModifiedSelectedTarget;

        #endregion

        #region Contructors and Destructors

        /// <summary>
        /// Private constructor for controller
        /// </summary>
        /// <param name="tabControl">The tab control which will display the detail panels</param>
        private TarTolDetailsController(ITabbedControl tabControl)
        {
            // The tab control is required. Every later call, including the event subscription
            // below, goes through it.
            if (tabControl == null)
            {
                throw new ArgumentNullException("tabControl");
            }
            
            m_tabControl = tabControl;
            
            // Edits from the tab control are forwarded through ModifyTargetHandler to
            // eModifyTarget. This is separate from the panel-level eModifiedSelectedTarget event.
            m_tabControl.eModifyFired += ModifyTargetHandler;
        }

        /// <summary>
        /// Unit test constructor for mocking.
        /// </summary>
        protected TarTolDetailsController()
        {
        }

        #endregion

        #region Public Implementations of ITarTolDetailsController

        /// <summary>
        /// Loads target details for the specified target
        /// </summary>
        /// <param name="inTarget">Incoming target</param>
        /// <param name="validPrintContrast">IValidPrintContrast interface to validate print contrast</param>
        public virtual void LoadTarTolDetails(Target inTarget, IValidPrintContrast validPrintContrast)
        {
            if (inTarget == null)
            {
                throw new ArgumentNullException("inTarget");
            }

            // The target is stored before the join and before the tabs are rebuilt. A panel edit
            // that fires during this window is therefore reported against the new target, not the
            // previous one.
            _target = inTarget;

            //wait until the BuildDetailPanels has finished
            //this could have been a cached call
            m_thBuildPanels.Join();

            // Clearing the tabs must happen after the join. The panels about to be added are
            // created on the build thread and stay null until that thread finishes.
            m_tabControl.RemoveAllTabs();

            // A target type not listed here leaves the tab control empty. No exception is thrown,
            // and ReloadCurrentTabs then has nothing to reload.
            switch (_target.TargetType)
            {
                case ETargetType.INK:
                    // The casts assume that TargetType matches the concrete class. A mismatch
                    // throws InvalidCastException after the tabs have already been removed, which
                    // leaves the control empty.
                    TargetInk ink = (TargetInk) _target;
                    
                    // Four or more tint percentages switch ink to the expanded pair of panels, and
                    // three or fewer use the single ink panel. An empty tint array (length 0)
                    // therefore takes the single-panel branch, as the tint-less ink tests rely on.
                    if (ink.TintPercentages.Length <= 3)
                    {
                        m_pnlInk.Initialize(ink, validPrintContrast);
                        m_tabControl.AddTabPage(m_pnlInk);
                    }
                    else
                    {
                        // Both expanded panels receive the same target. One shows the target
                        // values and the other shows the tolerances, and each is added under its
                        // own localised tab name.
                        m_pnlInkTargets.Initialize(ink, validPrintContrast);
                        m_pnlInkTolerances.Initialize(ink, validPrintContrast);

                        // The named overload of AddTabPage is used here. The tests check these two
                        // panels by tab name rather than by position.
                        m_tabControl.AddTabPage(m_pnlInkTargets,
                            ResourceBundleATSIICore.GetResourceBundle().GetString("TARGETS"));
                        m_tabControl.AddTabPage(m_pnlInkTolerances,
                            ResourceBundleATSIICore.GetResourceBundle().GetString("TOLERANCES"));
                    }
                    break;
                case ETargetType.TWO_COLOR_OVERPRINT:
                    m_pnlOverprint.Initialize((TargetOverprint) _target);
                    m_tabControl.AddTabPage(m_pnlOverprint);
                    break;
                case ETargetType.THREE_COLOR_OVERPRINT:
                    m_pnl3ColorOverprint.Initialize((Target3ColorOverprint) _target);
                    m_tabControl.AddTabPage(m_pnl3ColorOverprint);
                    break;
                case ETargetType.GRAY_BALANCE:
                    m_pnlGrayBalance.Initialize((TargetGrayBalance) _target);
                    m_tabControl.AddTabPage(m_pnlGrayBalance);
                    break;
                case ETargetType.PAPER:
                    m_pnlPaper.Initialize((TargetPaper) _target);
                    m_tabControl.AddTabPage(m_pnlPaper);
                    break;
            }

            // since all the tabs may have been removed, we need to
            // re-add the tabs and reload the current tabs - they may
            // have changed as a result of caching
            ReloadCurrentTabs();
        }

        #endregion

        #region Public and Pivate Static Members

        /// <summary>
        /// Creates a TarTolDetailsController.
        /// </summary>
        /// <param name="tabControl">The TabControl whose tabs will be managed by this class</param>
        /// <returns>Returns a tarTolController.</returns>
        public static TarTolDetailsController CreateTarTolDetailsController(ITabbedControl tabControl)
        {
            // Each call replaces the shared instance. The static OnModifiedSelectedTarget then
            // routes panel events only to this newest controller.
            _instance = new TarTolDetailsController(tabControl);
            return _instance;
        }

        /// <summary>
        /// Begin building the tabs for the target details panel
        /// on a seperate thread.
        /// </summary>
        public static void BuildDetailPanels()
        {
            // do this once. Slows the loading of the app
            // substantially
            if (m_thBuildPanels == null)
            {
                // The null check and the assignment are not atomic. Two threads calling this at
                // the same moment could each start a build thread, and the later one would
                // overwrite the reference that LoadTarTolDetails joins on.
                m_thBuildPanels = ThreadUtility.CreateAndStartThread(CreateDetailPanels, "BuildDetailPanels Thread");
            }
        }

        /// <summary>
        /// Create the detailpanels and cache them.
        /// </summary>
        private static void CreateDetailPanels()
        {
            //Create the panels
            m_pnlPaper = new PnlTarTolDetailsPaper();
            // The density-only setting is read once, while the panel is being built. A later
            // change to the option does not reach panels that are already cached.
            m_pnlPaper.SetDensityOnlyApplication(ApplicationOptions.IsDensityOnly());
            m_pnlPaper.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            m_pnlOverprint = new PnlTarTolDetailsOverprint();
            m_pnlOverprint.SetDensityOnlyApplication(ApplicationOptions.IsDensityOnly());
            m_pnlOverprint.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            m_pnl3ColorOverprint = new PnlTarTolDetails3ColorOverprint();
            m_pnl3ColorOverprint.SetDensityOnlyApplication(ApplicationOptions.IsDensityOnly());
            m_pnl3ColorOverprint.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            m_pnlGrayBalance = new PnlTarTolDetailsGrayBalance();
            m_pnlGrayBalance.SetDensityOnlyApplication(ApplicationOptions.IsDensityOnly());
            m_pnlGrayBalance.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            m_pnlInk = new PnlTarTolDetailsInk();
            m_pnlInk.SetDensityOnlyApplication(ApplicationOptions.IsDensityOnly());
            m_pnlInk.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            // TargetMode true makes this panel the editable target-values panel. The tolerances
            // panel below uses false and gets no modification handler.
            m_pnlInkTargets = new PnlTarTolDetailsExpanded {TargetMode = true};
            m_pnlInkTargets.eModifiedSelectedTarget += OnModifiedSelectedTarget;

            m_pnlInkTolerances = new PnlTarTolDetailsExpanded {TargetMode = false};
            // We don't add an eventhandler as the tolerances in this class cannot be modified by
            // the user.

            // and scale them
            m_pnlPaper.SaveCurrentLocationAsOriginal();
            // Each panel saves its current location as the original before scaling, so the scaled
            // layout can be worked out from an unscaled baseline. Reversing these two calls would
            // record the already-scaled positions as the original.
            m_pnlPaper.Scale();

            m_pnlOverprint.SaveCurrentLocationAsOriginal();
            m_pnlOverprint.Scale();

            m_pnl3ColorOverprint.SaveCurrentLocationAsOriginal();
            m_pnl3ColorOverprint.Scale();

            m_pnlGrayBalance.SaveCurrentLocationAsOriginal();
            m_pnlGrayBalance.Scale();

            m_pnlInk.SaveCurrentLocationAsOriginal();
            m_pnlInk.Scale();

            m_pnlInkTargets.SaveCurrentLocationAsOriginal();
            m_pnlInkTargets.Scale();

            m_pnlInkTolerances.SaveCurrentLocationAsOriginal();
            m_pnlInkTolerances.Scale();
        }

        /// <summary>
        /// Fire the eModifiedSelectedTarget Event. This method is used to register a Generic Event handler for
        /// ModifiedSelectedTarget on the detail panels.
        /// </summary>
        private static void OnModifiedSelectedTarget()
        {
            // This handler is static because the panels are static and shared. It reports only to
            // the most recently created controller, so an earlier controller's subscribers stop
            // receiving events once another controller is created.
            if (_instance != null)
            {
                // The delegate is copied to a local first, so an unsubscribe on another thread
                // between the null check and the call cannot produce a NullReferenceException.
                ModifiedTarget handler = _instance.eModifiedSelectedTarget;
                // If no target has been loaded yet, panel edits are dropped silently rather than
                // raising the event with null.
                if (handler != null && _instance._target != null)
                {
                    handler(_instance._target);
                }
            }
        }

        #endregion

        #region Public/private methods

        /// <summary>
        /// Retrieves all current tabs from the tabcontrol and
        /// calls reload on each which should cause it to redisplay
        /// its data.
        /// </summary>
        public virtual void ReloadCurrentTabs()
        {
            // Every control in the tab collection is cast to IReloadable by the foreach. A tab
            // whose control does not implement it throws InvalidCastException.
            Control.ControlCollection tabCollection = m_tabControl.GetTabs();

            foreach (IReloadable reloadable in tabCollection)
            {
                // A null entry is skipped. The foreach cast does not fail on null, so this check
                // is what prevents a NullReferenceException when Reload is called.
                if (reloadable != null)
                {
                    reloadable.Reload();
                }
            }
        }

        /// <summary>
        /// Method to respond to modification events fired by the code
        /// contained in PnlTargetDetailsBase. This pass it on to other subscribing 
        /// event handlers.
        /// </summary>
        private void ModifyTargetHandler()
        {
            // The delegate is copied to a local before the null check so that a concurrent
            // unsubscribe cannot make the call fail.
            ModifyTarget handler = eModifyTarget;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion

        #region Nested class: TarTolsDetailsControllerTest

        /// <summary>
        /// Unit test for this class.
        /// </summary>
        [TestFixture]
        public class TarTolsDetailsControllerTest
        {
            #region Members

            private PnlTarTolDataMock m_PnlTarTolDataMock;
            private TarTolDetailsController m_TarTolDetailsController;
            private IValidPrintContrast m_validPrintContrast;
            
            #endregion

            #region SetUp and TearDown methods

            /// <summary>
            /// Setup method
            /// </summary>
            [SetUp]
            public void SetUp()
            {
                // A fresh mock tab control and controller are created for each test. Static panel
                // and thread state, however, persists between tests until TearDown clears it.
                m_validPrintContrast = new ValidPrintContrastMock();
                m_PnlTarTolDataMock = new PnlTarTolDataMock();
                m_TarTolDetailsController = CreateTarTolDetailsController(m_PnlTarTolDataMock);
            }

            /// <summary>
            /// TearDown method
            /// </summary>
            [TearDown]
            public void TearDown()
            {
                
                // need to reset these statics after each test. Not the greatest :(.
                m_pnlPaper = null;
                // The panel fields are static, so a mock installed by one test would stay in place
                // for the next one unless it is cleared here.
                m_pnlOverprint = null;
                m_pnl3ColorOverprint = null;
                m_pnlGrayBalance = null;
                m_pnlInk = null;
                m_pnlInkTargets = null;
                m_pnlInkTolerances = null;

                // The join waits at most 500 ms. A build thread that is still running after that
                // is abandoned but keeps running, and it can still assign the static panel fields
                // after the next test has started.
                if (m_thBuildPanels != null)
                {
                    // make sure the threads all finish at the end
                    // of each test. A set-up and tear-down may leave the  m_thBuildPanel
                    // thread running if the code depends on it.
                    m_thBuildPanels.Join(500);
                    // Clearing the thread lets BuildDetailPanels start a fresh build in a later
                    // test, because it only builds while this field is null.
                    m_thBuildPanels = null;
                }
            }
            #endregion

            #region test methods

            /// <summary>
            /// Worker thread method to sleep.
            /// </summary>
            private void RunWorkerThread()
            {
                //we want to make sure that this thread runs by the time
                //the main thread does its loop, so sleep a bit
                Thread.Sleep(50);

                //make sure the asserts haven't run yet
                Assert.IsFalse(m_PnlTarTolDataMock.m_bRemoveAllTabs);
            }

            /// <summary>
            /// Test for OnModifiedSelectedTarget. OnModifiedSelectedTarget method
            /// is called when controls inside each of the ToleranceControlPanels are
            /// modified.
            /// </summary>
            [Test]
            public void test_ModifiedTarget()
            {
                Target target = Targets.Target.CreateTargetInk(
                    Targets.TargetColor.CreateSolid("ink(2, 3)",
                                                    "group",
                                                    new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                                                   new int[0], EDeltaECalculation.CIE_2000,
                                                   m_validPrintContrast);

                // note that we have to set target here rather than
                // the other way around. This is because the target
                // gets loaded into internal members in the panels when
                // LoadTarTolDetails is called in previous tests.
                m_TarTolDetailsController._target = target;
                bool called = false;

                m_TarTolDetailsController.eModifiedSelectedTarget += delegate (Target modifiedTarget)
                                                               {
                                                                   called = true;
                                                                   Assert.AreSame(target, modifiedTarget);
                                                               };

                // The static handler reaches this controller through the shared instance that
                // SetUp just created.
                OnModifiedSelectedTarget();
                Assert.IsTrue(called);
            }

            /// <summary>
            /// Test for BuildDetailsPanels. BuildDetailsPanels starts execution
            /// of the CreateDetailsPanels method in a separate Thread.
            /// </summary>
            [Test]
            public void testBuildDetailPanels()
            {
                // BuildDetailPanels builds only while the thread field is null, and TearDown
                // resets that field, so this call always starts a new build here.
                BuildDetailPanels();
                // This assumes the build is still running when it is checked. A very fast build
                // would already have stopped and fail the assertion.
                Assert.IsTrue(m_thBuildPanels.IsAlive);

                m_thBuildPanels.Join();
                Assert.IsNotNull(m_pnlPaper);
                Assert.IsNotNull(m_pnlOverprint);
                Assert.IsNotNull(m_pnl3ColorOverprint);
                Assert.IsNotNull(m_pnlGrayBalance);
                Assert.IsNotNull(m_pnlInk);
                Assert.IsNotNull(m_pnlInkTargets);
                Assert.IsNotNull(m_pnlInkTolerances);

                Assert.IsTrue(m_pnlInkTargets.TargetMode);
                Assert.IsFalse(m_pnlInkTolerances.TargetMode);
            }

            /// <summary>
            /// Test for contructor.
            /// </summary>
            [Test]
            public void testConstructor()
            {
                Assert.AreSame(m_PnlTarTolDataMock, m_TarTolDetailsController.m_tabControl);
            }

            /// <summary>
            /// Test for contructor with null PnlTarTolData argument, this should
            /// throw an argument exception.
            /// </summary>
            [Test, ExpectedException(typeof(ArgumentNullException))]
            public void testConstructor_NullPnlTarTolData()
            {
                new TarTolDetailsController(null);
            }

            /// <summary>
            /// Test for CreateDetailPanels. Invokes CreatePanels
            /// to create the tabbed panel details.
            /// </summary>
            [Test]
            public void testCreateDetailPanels()
            {
                CreateDetailPanels();

                Assert.IsNotNull(m_pnlPaper);
                Assert.IsNotNull(m_pnlOverprint);
                Assert.IsNotNull(m_pnl3ColorOverprint);
                Assert.IsNotNull(m_pnlGrayBalance);
                Assert.IsNotNull(m_pnlInk);
                Assert.IsNotNull(m_pnlInkTargets);
                Assert.IsNotNull(m_pnlInkTolerances);

                Assert.IsTrue(m_pnlInkTargets.TargetMode);
                Assert.IsFalse(m_pnlInkTolerances.TargetMode);
            }

            /// <summary>
            /// Test for LoadTarTolDetails.
            /// Load up the details for a 3 color overprint
            /// </summary>
            [Test]
            public void testLoadTarTolDetails_3ColorOverprint()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnl3ColorOverprint = new PnlTarTolDetails3ColorOverprintMock();
                Target target = Targets.Target.CreateTarget3ColorOverprint(
                    Targets.TargetColor.Create3ColorOverprint(
                        "group", "ink(2, 3)",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3),
                        "ink2",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3),
                        "ink3",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                        EDeltaECalculation.CIE_2000);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetails3ColorOverprintMock) m_pnl3ColorOverprint).m_target);

                // make sure that the panel has been added to the tabcontrol
                Assert.AreEqual(1, m_PnlTarTolDataMock.m_arrAddTabPageNoName.Count);
                // The unnamed overload of AddTabPage records panels in order. Index 0 is the only
                // panel expected for this target type.
                Assert.AreSame(m_pnl3ColorOverprint, m_PnlTarTolDataMock.m_arrAddTabPageNoName[0]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for LoadTarTolDetails. 
            /// Load up the details for a Gray Balance
            /// </summary>
            [Test]
            public void testLoadTarTolDetails_GrayBalance()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnlGrayBalance = new PnlTarTolDetailsGrayBalanceMock();
                Target target = Targets.Target.CreateTargetGrayBalance(
                    Targets.TargetColor.CreateGrayBalance(
                        "group", "ink(2, 3)",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3), 30,
                        "ink2",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3), 40,
                        "ink3",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3), 54),
                        EDeltaECalculation.CIE_2000);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetailsGrayBalanceMock) m_pnlGrayBalance).m_target);

                // make sure that the panel has been added to the tabcontrol
                Assert.AreEqual(1, m_PnlTarTolDataMock.m_arrAddTabPageNoName.Count);
                Assert.AreSame(m_pnlGrayBalance, m_PnlTarTolDataMock.m_arrAddTabPageNoName[0]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for LoadTarTolDetails. Load up the details for an
            /// expanded ink -the ink detail tabs with more than 3 tints.
            /// </summary>
            [Test]
            public void testLoadTarTolDetails_InkLessMoreThan3Tints()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnlInkTargets = new PnlTarTolDetailsExpandedMock();
                m_pnlInkTolerances = new PnlTarTolDetailsExpandedMock();
                // Four tints are enough to take the expanded two-panel branch. Three tints would
                // stay on the single ink panel.
                Target target = Targets.Target.CreateTargetInk(
                    Targets.TargetColor.CreateSolid("ink(2, 3)", "group",
                                                    new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                                                    new int[] {1, 2, 3, 4}, EDeltaECalculation.CIE_2000,
                                                    m_validPrintContrast);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetailsExpandedMock) m_pnlInkTargets).m_target);
                Assert.AreSame(target, ((PnlTarTolDetailsExpandedMock)m_pnlInkTolerances).m_target);

                // The mock stores named tabs in a hashtable keyed by tab name. Two entries show
                // that the targets tab and the tolerances tab both arrived under separate names.
                Assert.AreEqual(2, m_PnlTarTolDataMock.m_hashAddTabPage.Count);
                Assert.AreSame(m_pnlInkTargets,
                               m_PnlTarTolDataMock.m_hashAddTabPage[
                                   ResourceBundleATSIICore.GetResourceBundle().GetString("TARGETS")]);
                Assert.AreSame(m_pnlInkTolerances,
                               m_PnlTarTolDataMock.m_hashAddTabPage[
                                   ResourceBundleATSIICore.GetResourceBundle().GetString("TOLERANCES")]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for LoadTarTolDetails.
            /// Load up the details for an Ink - the ink detail tab with <=3 tints.
            /// </summary>
            [Test]
            public void testLoadTarTolDetails_InkLessThan3Tints()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnlInk = new PnlTarTolDetailsInkMock();
                Target target = Targets.Target.CreateTargetInk(
                    Targets.TargetColor.CreateSolid("ink(2, 3)", "group",
                                                    new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                                                    new int[] { },
                                                    EDeltaECalculation.CIE_2000, m_validPrintContrast);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetailsInkMock) m_pnlInk).m_target);

                // make sure that the panel has been added to the tabcontrol
                Assert.AreEqual(1, m_PnlTarTolDataMock.m_arrAddTabPageNoName.Count);
                Assert.AreSame(m_pnlInk, m_PnlTarTolDataMock.m_arrAddTabPageNoName[0]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for LoadTarTolDetails with a null target argument. This should cause
            /// an ArgumentNullException.
            /// </summary>
            [Test, ExpectedException(typeof (ArgumentNullException))]
            public void testLoadTarTolDetails_NullTarget()
            {
                m_TarTolDetailsController.LoadTarTolDetails(null, m_validPrintContrast);
            }

            /// <summary>
            /// Test for LoadTarTolDetails.
            /// Load up the details for a paper.
            /// </summary>
            [Test]
            public void testLoadTarTolDetails_Paper()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnlPaper = new PnlTarTolDetailsPaperMock();
                Target target = Targets.Target.CreateTargetPaper(
                    Targets.TargetColor.CreatePaper("paper(1)", "group",
                                                    new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                                                    EDeltaECalculation.CIE_94);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetailsPaperMock) m_pnlPaper).m_target);

                // make sure that the panel has been added to the tabcontrol
                Assert.AreEqual(1, m_PnlTarTolDataMock.m_arrAddTabPageNoName.Count);
                Assert.AreSame(m_pnlPaper, m_PnlTarTolDataMock.m_arrAddTabPageNoName[0]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for LoadTarTolDetails.
            /// Load up the details for overprint.
            /// </summary>
            [Test]
            public void testLoadTarTsolDetails_Overprint()
            {
                // TarTolDetailsController uses these detail tabs 
                m_pnlOverprint = new PnlTarTolDetailsOverprintMock();
                Target target = Targets.Target.CreateTargetOverprint(
                    Targets.TargetColor.CreateOverprint(
                        "group", "ink(2, 3)",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3),
                        "ink2",
                        "group", new ColorData(new double[31], (EIllumObs) 4, (EDensityStatus) 3)),
                        EDeltaECalculation.CIE_2000);

                // fire up the worker thread
                m_thBuildPanels = new Thread(RunWorkerThread);
                m_thBuildPanels.Start();

                // run the method which joins on the worker thread the first time
                m_TarTolDetailsController.LoadTarTolDetails(target, m_validPrintContrast);

                // make sure that the worker thread has finished
                Assert.AreEqual(ThreadState.Stopped, m_thBuildPanels.ThreadState);

                // make sure that the PnlTarTolData mocks RemoveAllTabs method
                // was called.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bRemoveAllTabs);

                // make sure that the mock class stored the target
                // that was passed in.
                Assert.AreSame(target, ((PnlTarTolDetailsOverprintMock) m_pnlOverprint).m_target);

                // make sure that the panel has been added to the tabcontrol
                Assert.AreEqual(1, m_PnlTarTolDataMock.m_arrAddTabPageNoName.Count);
                Assert.AreSame(m_pnlOverprint, m_PnlTarTolDataMock.m_arrAddTabPageNoName[0]);

                // make sure once that all tabs are added, the current tabs are refreshed.
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);
            }

            /// <summary>
            /// Test for ReloadCurrentTabes. Check reload method
            /// has been implemented for each current Tab.
            /// </summary>
            [Test]
            public void testReloadCurrentTabes()
            {
                ReloadableMock r0 = new ReloadableMock();
                ReloadableMock r1 = new ReloadableMock();
                ReloadableMock r2 = new ReloadableMock();

                // These controls are added through the base AddTabPage, so they land in the real
                // tab collection that GetTabs returns. The overridden overload would only record
                // them in the mock's list.
                m_PnlTarTolDataMock.Add(r0);
                m_PnlTarTolDataMock.Add(r1);
                m_PnlTarTolDataMock.Add(r2);

                m_TarTolDetailsController.ReloadCurrentTabs();
                Assert.IsTrue(m_PnlTarTolDataMock.m_bGetTabsCalled);

                Assert.IsTrue(r0.m_bReloadCalled);
                Assert.IsTrue(r1.m_bReloadCalled);
                Assert.IsTrue(r2.m_bReloadCalled);
            }

            #endregion

            #region Mock classes

            /// <summary>
            /// Control implementing IReloadable that records whether
            /// Reload has been called.
            /// </summary>
            public class ReloadableMock : Control, IReloadable
            {
                /// <summary>
                /// Set to true when Reload is called
                /// </summary>
                public bool m_bReloadCalled;

                /// <summary>
                /// Reloads the specified object
                /// </summary>
                public void Reload()
                {
                    m_bReloadCalled = true;
                }
            }

            /// <summary>
            /// Mock classes that can be substituted for  PnlTarTolData
            /// </summary>
            public class PnlTarTolDataMock : PnlTarTolData
            {
                #region Members

                /// <summary>
                /// Arraylist which contains the value for the tab page to be added
                /// with no input string.
                /// </summary>
                public ArrayList m_arrAddTabPageNoName = new ArrayList();

                /// <summary>
                /// Hashtable which contains the key value pair of tab names and its window
                /// control to be added.
                /// </summary>
                public Hashtable m_hashAddTabPage = new Hashtable();

                /// <summary>
                /// Boolean value to fire if method RemoveAllTabs is called.
                /// </summary>
                public bool m_bRemoveAllTabs = false;

                /// <summary>
                /// boolean value to fire if GetTabs is called.
                /// </summary>
                public bool m_bGetTabsCalled = false;

                #endregion

                #region Public Methods
                /// <summary>
                /// Stores the value set on ColorName, for testing.
                /// </summary>
                public string m_strColorName = null;

                /// <summary>
                /// Sets the color name that is displayed in the target details panel
                /// </summary>
                public override string ColorName
                {
                    set
                    {
                        m_strColorName = value;
                    }
                }

                /// <summary>
                /// This method will be invoked when RemoveAllTabs is called.
                /// Set the m_bRemoveAllTabs to true value.
                /// </summary>
                public override void RemoveAllTabs()
                {
                    m_bRemoveAllTabs = true;
                }

                /// <summary>
                /// This method will be invoked when AddTabPage(Control ctrl) is called.
                /// It will add the ctrl to the arraylist of tabs added without a name
                /// </summary>
                /// <param name="ctrl">The Control that is added as a tab</param>
                public override void AddTabPage(System.Windows.Forms.Control ctrl)
                {
                    m_arrAddTabPageNoName.Add(ctrl);
                }

                /// <summary>
                /// This method will be invoked when AddTabPage(Control ctrl, string strTabName) is called.
                /// It will populate the value in hashtable to contain the ctrl to be added
                /// </summary>
                /// <param name="ctrl">The Control that is added as a tab</param>
                /// <param name="strTabName">The name of the tab</param>
                public override void AddTabPage(System.Windows.Forms.Control ctrl, string strTabName)
                {
                    // A repeated tab name overwrites the earlier control. The count therefore
                    // reflects distinct names, not the number of calls.
                    m_hashAddTabPage[strTabName] = ctrl;
                }

                /// <summary>
                /// This method is just added to facilitate the test for reloading 
                /// tabs. It will add the control to the main tabPage control.
                /// Addes a tab to the control.
                /// </summary>
                /// <param name="c">The control that gets added as a tab</param>
                public void Add(Control c)
                {
                    // The base class is called explicitly so that this path bypasses the recording
                    // override in this mock.
                    base.AddTabPage(c);
                }

                /// <summary>
                /// This method will be invoked when GetTabs is called.
                /// Populates the value in m_bGetTabsCalled to true and
                /// returns the collection of original PnlTarTolData TabControls.
                /// </summary>
                /// <returns>the collection of current TabControls</returns>
                public override Control.ControlCollection GetTabs()
                {
                    m_bGetTabsCalled = true;
                    // The real tab collection is returned so that ReloadCurrentTabs iterates over
                    // the controls that were actually added.
                    return base.GetTabs();
                }
                #endregion
            }
            
            /// <summary>
            /// Mock class to substitute for PnlTarTolDetailsInk
            /// </summary>
            public class PnlTarTolDetailsInkMock : PnlTarTolDetailsInk
            {
                #region members

                /// <summary>
                /// The target that is passed in is also declared in base
                /// </summary>
                public TargetInk m_target;

                /// <summary>
                /// Interface to validate Print Contrast
                /// </summary>
                public IValidPrintContrast m_validPrintContrast;

                #endregion

                #region Public Methods
                /// <summary>
                /// Method to stub call to initialise for pnlTarTolDetailsInk
                /// The acutal methods in the base class will set the target 
                /// wit data field values for all the tabs.
                /// This mock class will just save the target that is passes
                /// in, to the classes member target reference.
                /// </summary>
                public override void Initialize(TargetInk target, IValidPrintContrast validPrintContrast)
                {
                    // The target is only recorded here, which lets tests confirm that the
                    // controller passed the same instance through without building the real panel
                    // contents.
                    m_target = target;
                    m_validPrintContrast = validPrintContrast;
                }
                #endregion
            }

            /// <summary>
            /// Mock class to substitute for PnlTarTolDetailsExpanded
            /// </summary>
            public class PnlTarTolDetailsExpandedMock : PnlTarTolDetailsExpanded
            {
                #region members
                /// <summary>
                /// The target that is passed in is also declared in base
                /// </summary>
                public TargetInk m_target;

                /// <summary>
                /// Interface to validate print contrast
                /// </summary>
                public IValidPrintContrast m_validPrintContrast;

                #endregion

                #region Public Methods
                /// <summary>
                /// Method to stub call to initialise for pnlTarTolDetailsInkExpanded
                /// The acutal methods in the base class will set the target 
                /// wit data field values for all the tabs.
                /// This mock class will just save the target that is passes
                /// in, to the classes member target reference.
                /// </summary>
                public override void Initialize(TargetInk target, IValidPrintContrast validPrintContrast)
                {
                    m_target = target;
                    m_validPrintContrast = validPrintContrast;
                }
                #endregion
            }

            /// <summary>
            /// Mock class to substitute for PnlTarTolDetailsOverprint
            /// </summary>
            public class PnlTarTolDetailsOverprintMock : PnlTarTolDetailsOverprint
            {
                #region Members
                /// <summary>
                /// The target that is passed in is also declared in base.
                /// This member will store the target passed by the Initalize
                /// function.
                /// </summary>
                public TargetOverprint m_target;
                #endregion

                #region Public Methods
                /// <summary>
                /// Initialize method will just store the target that is passed in to the
                /// initialize call.
                /// </summary>
                /// <param name="target">The target object which gets stored</param>
                public override void Initialize(TargetOverprint target)
                {
                    m_target = target;
                }
                #endregion
            }

            /// <summary>
            /// Mock class to substitute for PnlTarTolDetails3ColorOverprint
            /// </summary>
            public class PnlTarTolDetails3ColorOverprintMock : PnlTarTolDetails3ColorOverprint
            {
                #region Members
                /// <summary>
                /// The target that is passed in is also declared in base.
                /// This member will store the target passed by the Initalize
                /// function.
                /// </summary>
                public Target3ColorOverprint m_target;
                #endregion

                #region Public Methods
                /// <summary>
                /// Initialize method will just store the target that is passed in to the
                /// initialize call.
                /// </summary>
                /// <param name="target">The target object which gets stored</param>
                public override void Initialize(Target3ColorOverprint target)
                {
                    m_target = target;
                }
                #endregion
            }

            /// <summary>
            /// Mock class to substitute for PnlTarTolDetailsGrayBalance
            /// </summary>
            public class PnlTarTolDetailsGrayBalanceMock : PnlTarTolDetailsGrayBalance
            {
                #region Members
                /// <summary>
                /// The target that is passed in is also declared in base.
                /// This member will store the target passed by the Initalize
                /// function.
                /// </summary>
                public TargetGrayBalance m_target;
                #endregion

                #region Public Methods
                /// <summary>
                /// Initialize method will just store the target that is passed in to the
                /// initialize call.
                /// </summary>
                /// <param name="target">The target object which gets stored</param>
                public override void Initialize(TargetGrayBalance target)
                {
                    m_target = target;
                }
                #endregion
            }

            /// <summary>
            /// Mock class to substitute for PnlTarTolDetailsPaper
            /// </summary>
            public class PnlTarTolDetailsPaperMock : PnlTarTolDetailsPaper
            {
                #region Members
                /// <summary>
                /// The target that is passed in is also declared in base.
                /// This member will store the target passed by the Initalize
                /// function.
                /// </summary>
                public TargetPaper m_target;
                #endregion

                #region Public Methods
                /// <summary>
                /// Initialize method will just store the target that is passed in to the
                /// initialize call.
                /// </summary>
                /// <param name="target">The target object which gets stored</param>
                public override void Initialize(TargetPaper target)
                {
                    m_target = target;
                }
                #endregion
            }

            /// <summary>
            /// Mock class for the IValidPrintContrast interface
            /// </summary>
            public class ValidPrintContrastMock : IValidPrintContrast
            {
                /// <summary>
                /// Mock implementation of the interface method
                /// </summary>
                public bool IsValidPrintContrast(int iTint)
                {
                    // This always returns false. Targets built with this mock therefore see every
                    // print contrast tint as invalid.
                    return false;
                }
            }
            #endregion
        }
        #endregion
    }
}
