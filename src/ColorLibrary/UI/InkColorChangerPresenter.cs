using System;
using System.Drawing;
using Util;
using ColorBarEditor;
using ATSIICore;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ATSIICore.ColorLibrary;


namespace ColorLibrary.UI
{
	public class InkColorChangerPresenter
	{
		private readonly FrmInkColorChanger m_form;
		private readonly InkColorChangerModel m_model;
		private readonly ColorDataSourceFactory m_factory;
		private readonly ColorLibraryControllerConstructor m_colorLibraryControllerConstructor;
		private readonly ATS2IniFile _ats2INIFile;
		private InkWellSelectionUserControl m_inkWellUserControl;
		private ColorLibraryUserControl m_colorLibUserControl;
		private ColorLibraryModel m_clModel;

		public InkColorChangerPresenter(FrmInkColorChanger form, InkColorChangerModel model, ColorDataSourceFactory factory,
			ColorLibraryControllerConstructor colorLibraryControllerConstructor, ATS2IniFile ats2INIFile)
		{
			if (form == null)
			{
				throw new ArgumentNullException("form");
			}
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			if (colorLibraryControllerConstructor == null)
			{
				throw new ArgumentNullException("colorLibraryControllerConstructor");
			}

			m_form = form;
			m_model = model;
			m_factory = factory;
			m_colorLibraryControllerConstructor = colorLibraryControllerConstructor;
			_ats2INIFile = ats2INIFile;

			Initialize();
		}
		protected InkColorChangerPresenter(){}

		private void Initialize()
		{
			m_inkWellUserControl	= m_form.InkWellSelectionUserControl;
			m_colorLibUserControl = m_form.ColorLibraryUserControl; 

			m_inkWellUserControl.ButtonsAreSticky = true;
			for(int i=1; i<=16; i++)
			{
				Ink curInk = m_model.GetInk(i);
				if(curInk!=null)
				{
					m_inkWellUserControl.SetInkWellColor(i, ColorUtility.GetDisplayColor(curInk.GetInkColor()));
				}
			}

			m_clModel = new ColorLibraryModel(m_factory, m_model.EIllumOBS, m_model.EDensityStatus, m_model.ApplicationType, _ats2INIFile);
			m_colorLibraryControllerConstructor.GetColorLibraryController(m_colorLibUserControl, m_clModel);

			m_colorLibUserControl.eTargetColorSelectedEventHandler += new ColorLibraryUserControl.TargetColorSelectedEventHandler(TargetColorSelectedEventHandler);
			m_inkWellUserControl.eInkWellSelectedEventHandler += new InkWellSelectionUserControl.InkWellSelectedEventHandler(InkWellSelectedHandler);
			m_colorLibUserControl.eColorNotUsedEventHandler	+= new ColorLibraryUserControl.ColorNotUsedEventHandler(ColorNotUsedEventHandler);
			m_inkWellUserControl.eInkWellSelectionInfo		+= new InkWellSelectionUserControl.InkWellSelectionInfoDelegate(InkWellSelectedHandler);
			
			m_form.InkWellSelectionUserControl.FireInkWellSelectedEvent(1);
		}

		public virtual void TargetColorSelectedEventHandler(TargetColor tc)
		{
			if(m_model.IsInkWellSelected)
			{
				m_inkWellUserControl.SetInkWellColor(m_model.SelectedInkWell, tc.GetColor());
				m_model.SetInk(m_model.SelectedInkWell, new Ink(tc));
				m_inkWellUserControl.FireInkWellSelectedEvent(m_model.IncrementSelectedInkWell());
			}
		}

		private void InkWellSelectedHandler(int inkWell)
		{			 
			m_model.SelectedInkWell = inkWell;
			Ink curInk	= m_model.GetInk(m_model.SelectedInkWell);
			if (curInk!=null)
			{
				m_form.InkName		= curInk.GetColorName();
				m_form.LibraryName	= curInk.GetColorGroupName();
			}
			else
			{
				m_form.InkName = "";
				m_form.LibraryName = "";
			}
		}

        private void ColorNotUsedEventHandler()
		{
			if(m_model.IsInkWellSelected)
			{
				m_inkWellUserControl.DisableInkWell(m_model.SelectedInkWell);
				m_model.RemoveInk(m_model.SelectedInkWell);
				m_inkWellUserControl.FireInkWellSelectedEvent(m_model.IncrementSelectedInkWell());
			}
		}

		#region UnitTest

#if UNIT_TEST 
        [NUnit.Framework.TestFixture]
        public class InkColorChangerControllerBaseTest
        {
            private InkColorChangerPresenter m_controller;
            private InkColorChangerModelMock m_modelMock;
            private FrmInkColorChangerMock m_formMock;
            private ColorLibraryUserControlMock m_clUserControlMock;
            private InkWellSelectionUserControlMock m_inkWellSelectionMock;
            private ColorDataSourceMock m_dsMock;
            private ColorDataSourceFactoryMock m_factoryMock;
            private ColorLibraryControllerConstructorMock m_colorLibraryControllerConstMock;
			private ATS2IniFile m_ats2INIFile;

            [NUnit.Framework.SetUp]
            public void SetUp()
            {
                m_dsMock = new ColorDataSourceMock();
                m_factoryMock = new ColorDataSourceFactoryMock(m_dsMock);
                m_inkWellSelectionMock = new InkWellSelectionUserControlMock();
                m_clUserControlMock = new ColorLibraryUserControlMock();
                m_formMock = new FrmInkColorChangerMock();
                m_formMock.m_userControlMock = m_clUserControlMock;
                m_formMock.m_inkWellControlMock = m_inkWellSelectionMock;
                m_modelMock = new InkColorChangerModelMock();
                m_colorLibraryControllerConstMock = new ColorLibraryControllerConstructorMock();
				m_ats2INIFile = new ATS2IniFile(new AlraLio.Utility.IniFile.TestingINIFileFactory());
                m_controller = new InkColorChangerPresenter((ColorBarEditor.FrmInkColorChanger)m_formMock,
                                                                 m_modelMock, m_factoryMock, m_colorLibraryControllerConstMock, m_ats2INIFile);
            }

            [NUnit.Framework.Test()]
            public void TestConstructor()
            {
                NUnit.Framework.Assert.AreSame(m_modelMock, m_controller.m_model);
                NUnit.Framework.Assert.AreSame(m_formMock, m_controller.m_form);
                NUnit.Framework.Assert.IsNotNull(m_controller.m_factory);
                NUnit.Framework.Assert.IsNotNull(m_controller.m_clModel);
                NUnit.Framework.Assert.IsNotNull(m_controller.m_colorLibUserControl);
                NUnit.Framework.Assert.IsNotNull(m_controller.m_inkWellUserControl);
                NUnit.Framework.Assert.IsNotNull(m_controller.m_colorLibraryControllerConstructor);
                NUnit.Framework.Assert.IsTrue(m_colorLibraryControllerConstMock.m_bGetColorLibConrollerCalled);
                NUnit.Framework.Assert.IsTrue(m_clUserControlMock.IseTargetColorSelectedEventHandlerSet);
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.IseInkWellSelectedEventHandlerSet);
                NUnit.Framework.Assert.IsTrue(m_clUserControlMock.IseColorNotUsedEventHandler);
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled);
                NUnit.Framework.Assert.AreEqual(1, m_inkWellSelectionMock.m_iInkWellFired);
            }

            [NUnit.Framework.ExpectedException(typeof(System.ArgumentNullException))]
            [NUnit.Framework.Test()]
            public void TestConstructorNullModel()
            {
                new InkColorChangerPresenter((ColorBarEditor.FrmInkColorChanger)m_formMock,
                                                  null, m_factoryMock, m_colorLibraryControllerConstMock, m_ats2INIFile);
            }

            [NUnit.Framework.ExpectedException(typeof(System.ArgumentNullException))]
            [NUnit.Framework.Test()]
            public void TestConstructorNullForm()
            {
                new InkColorChangerPresenter(null,
                                                  m_modelMock, m_factoryMock, m_colorLibraryControllerConstMock, m_ats2INIFile);
            }

            [NUnit.Framework.ExpectedException(typeof(System.ArgumentNullException))]
            [NUnit.Framework.Test()]
            public void TestConstructorNullFactory()
            {
                new InkColorChangerPresenter((ColorBarEditor.FrmInkColorChanger)m_formMock,
                                                  m_modelMock, null, m_colorLibraryControllerConstMock, m_ats2INIFile);
            }

            [NUnit.Framework.Test()]
            public void TestInkWellSelectedHandler()
            {
                m_controller.InkWellSelectedHandler(33);
                NUnit.Framework.Assert.AreEqual(33, m_modelMock.SelectedInkWell);
                NUnit.Framework.Assert.AreEqual("", m_formMock.m_strInkWellInformation);
                NUnit.Framework.Assert.AreEqual("", m_formMock.m_libraryName);
            }

            [NUnit.Framework.Test()]
            public void TestTargetColorSelectedEventHandler()
            {
                TargetColor color = TargetColor.CreateSolid("", "Mock Color Library", 
                                             new ATSIICore.ColorData(new
                                                               double[31], AlraLio.ColorEnumerations.EIllumObs.I10, AlraLio.ColorEnumerations.EDensityStatus.M1));
                m_modelMock.SelectedInkWell = 2;
                m_inkWellSelectionMock.m_bSetInkWellColorCalled = false;
                m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled = false;
                m_controller.TargetColorSelectedEventHandler(color);
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.m_bSetInkWellColorCalled);
                NUnit.Framework.Assert.AreEqual(2, m_inkWellSelectionMock.m_iInkWell);
                NUnit.Framework.Assert.IsTrue(new Ink(color).Equals(m_modelMock.GetInk(2)));
                NUnit.Framework.Assert.AreEqual(3, m_modelMock.SelectedInkWell);
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled);
                NUnit.Framework.Assert.AreEqual(3, m_inkWellSelectionMock.m_iInkWellFired);

            }

            [NUnit.Framework.Test()]
            public void TestTargetColorSelectedEventHandlerNoTargetColorWellSelected()
            {
                TargetColor color = TargetColor.CreateSolid("", "Mock Color Library", 
                                           new ATSIICore.ColorData(new
                                                             double[31], AlraLio.ColorEnumerations.EIllumObs.I10, AlraLio.ColorEnumerations.EDensityStatus.M1));
                m_modelMock.SelectedInkWell = -1;
                m_inkWellSelectionMock.m_bSetInkWellColorCalled = false;
                m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled = false;
                m_controller.TargetColorSelectedEventHandler(color);
                NUnit.Framework.Assert.IsFalse(m_inkWellSelectionMock.m_bSetInkWellColorCalled);
                NUnit.Framework.Assert.IsFalse(m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled);
                NUnit.Framework.Assert.IsFalse(new Ink(color).Equals(m_modelMock.GetInk(2)));

            }

            [NUnit.Framework.Test()]
            public void TestColorNotUsedEventHandler()
            {
                m_modelMock.SelectedInkWell = 2;
                m_inkWellSelectionMock.m_bSetInkWellColorCalled = false;
                m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled = false;
                m_controller.ColorNotUsedEventHandler();
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.m_bDisableInkWellCalled);
                NUnit.Framework.Assert.AreEqual(2, m_inkWellSelectionMock.m_iInkWell);
                NUnit.Framework.Assert.IsNull(m_modelMock.GetInk(2));
                NUnit.Framework.Assert.AreEqual(3, m_modelMock.SelectedInkWell);
                NUnit.Framework.Assert.IsTrue(m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled);
                NUnit.Framework.Assert.AreEqual(3, m_inkWellSelectionMock.m_iInkWellFired);

            }

            [NUnit.Framework.Test()]
            public void TestColorNotUsedEventHandlerNotSelected()
            {
                m_modelMock.SelectedInkWell = -1;
                m_inkWellSelectionMock.m_bSetInkWellColorCalled = false;
                m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled = false;
                m_controller.ColorNotUsedEventHandler();
                NUnit.Framework.Assert.IsFalse(m_inkWellSelectionMock.m_bSetInkWellColorCalled);
                NUnit.Framework.Assert.IsFalse(m_inkWellSelectionMock.m_bFireInkWellSelectedEventCalled);
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(1));
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(2));
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(3));
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(4));
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(5));
                NUnit.Framework.Assert.IsNotNull(m_modelMock.GetInk(6));
            }

            public class ColorLibraryUserControlMock : ColorLibraryUserControl
            {
                public TargetColor m_firedTargetColor;
                public override event ColorLibraryUserControl.TargetColorSelectedEventHandler eTargetColorSelectedEventHandler;

                public override event ColorLibraryUserControl.ColorNotUsedEventHandler eColorNotUsedEventHandler;

                public bool IseColorNotUsedEventHandler
                {
                    get { return (null != eColorNotUsedEventHandler); }
                }

                public bool IseTargetColorSelectedEventHandlerSet
                {
                    get { return (null != eTargetColorSelectedEventHandler); }
                }
                public bool m_bFireTargetColorSelectedEventCalled = false;

                override public void FireTargetColorSelectedEvent(TargetColor tc)
                {
                    m_bFireTargetColorSelectedEventCalled = true;
                    m_firedTargetColor = tc;
                }

                public bool m_bSelectLibraryCalled = false;

                override public void SelectLibrary(int iIndexOfSelectedLib)
                {
                    m_bSelectLibraryCalled = true;
                }
            }

            public class InkWellSelectionUserControlMock : InkWellSelectionUserControl
            {
                public bool m_bSetInkWellColorCalled;
                public int m_iInkWell;
                public Color m_color;
                public override event InkWellSelectionUserControl.InkWellSelectedEventHandler eInkWellSelectedEventHandler;

                public bool IseInkWellSelectedEventHandlerSet
                {
                    get { return (null != eInkWellSelectedEventHandler); }
                }

                override public void SetInkWellColor(int inkWellNumber, Color inkWellColor)
                {
                    m_bSetInkWellColorCalled = true;
                    m_iInkWell = inkWellNumber;
                    m_color = inkWellColor;
                }

                public bool m_bDisableInkWellCalled;

                override public void DisableInkWell(int iInkWellNumber)
                {
                    m_bDisableInkWellCalled = true;
                    m_iInkWell = iInkWellNumber;
                }


                public bool m_bFireInkWellSelectedEventCalled;
                public int m_iInkWellFired;

                override public void FireInkWellSelectedEvent(int inkWell)
                {
                    m_bFireInkWellSelectedEventCalled = true;
                    m_iInkWellFired = inkWell;
                }
            }

            public class InkColorChangerModelMock : InkColorChangerModel
            {
                public InkColorChangerModelMock() : base(new InkWellsMock(), AlraLio.ColorEnumerations.EIllumObs.I17, AlraLio.ColorEnumerations.EDensityStatus.E, EApplicationType.INTELLITRAX) { }
            }

            public class FrmInkColorChangerMock : FrmInkColorChanger
            {
                public string m_libraryName;

                public FrmInkColorChangerMock() : base(false) { }

                public override string LibraryName
                {
                    set { m_libraryName = value; }
                }

                public bool m_bDisposeCalled;

                override protected void Dispose(bool disposing)
                {
                    m_bDisposeCalled = true;
                }

                public override string InkName
                {
                    set { m_strInkWellInformation = value; }
                }

                public string m_strInkWellInformation;

                public override ColorLibraryUserControl ColorLibraryUserControl
                {
                    get { return m_userControlMock; }
                }

                public override InkWellSelectionUserControl InkWellSelectionUserControl
                {
                    get { return m_inkWellControlMock; }
                }

                public ColorLibraryUserControlMock m_userControlMock;
                public InkWellSelectionUserControlMock m_inkWellControlMock;
            }

            public class ColorLibraryControllerConstructorMock : ColorLibraryControllerConstructor
            {
                public ColorLibraryControllerConstructorMock() { }

                public bool m_bGetColorLibConrollerCalled;

                public override ColorLibraryController GetColorLibraryController(ColorLibraryUserControl userControl, ColorLibraryModel colorModel)
                {
                    m_bGetColorLibConrollerCalled = true;
                    return null;
                }
            }

            public class InkWellsMock : InkWellsInterface
            {
                public InkWellsMock()
                {
                    this.FillInk(new Ink("Yellow", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Yellow, new ATSIICore.ColorData(
                                             new double[31] {3.630000114440918, 3.3399999141693115, 3.3299999237060547, 3.4600000381469727, 3.7300000190734863, 4.650000095367432, 5.559999942779541, 8.739999771118164, 13.4399995803833, 27.420000076293945, 48.029998779296875, 63.88999938964844, 73.97000122070312, 77.26000213623047, 77.08000183105469, 76.58000183105469, 76.1500015258789, 76.47000122070312, 76.98999786376953, 77.31999969482422, 77.70999908447266, 78.41000366210938, 78.9800033569336, 78.87999725341797, 78.66000366210938, 78.69999694824219, 78.9800033569336, 79.76000213623047, 80.56999969482422, 80.98999786376953, 81.14},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        1);

                    this.FillInk(new Ink("Magenta", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Magenta, new ATSIICore.ColorData(
                                             new double[31] {21.440000534057617, 28.239999771118164, 33.52000045776367, 33.630001068115234, 30.989999771118164, 24.850000381469727, 21.43000030517578, 16.389999389648438, 12.890000343322754, 10.5, 8.430000305175781, 6.340000152587891, 4.849999904632568, 4.559999942779541, 4.570000171661377, 4.139999866485596, 4.590000152587891, 7.070000171661377, 13.449999809265137, 28.170000076293945, 44.689998626708984, 57.83000183105469, 67.86000061035156, 72.37000274658203, 74.20999908447266, 75.33999633789062, 75.95999908447266, 77.16999816894531, 78.2699966430664, 78.93000030517578, 79.26},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        2);
                    this.FillInk(new Ink("Cyan", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Cyan, new ATSIICore.ColorData(
                                             new double[31] {24.700000762939453, 35.45000076293945, 45.689998626708984, 55.349998474121094, 60.93000030517578, 65.5999984741211, 66.16000366210938, 66.61000061035156, 65.2699966430664, 64.66000366210938, 61.209999084472656, 56.47999954223633, 50.040000915527344, 41.47999954223633, 32.459999084472656, 23.8700008392334, 16.700000762939453, 12.84000015258789, 10.65999984741211, 9.109999656677246, 8.239999771118164, 7.769999980926514, 7.650000095367432, 7.710000038146973, 8.050000190734863, 8.899999618530273, 9.699999809265137, 9.90999984741211, 9.75, 9.289999961853027, 8.5},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        3);

                    this.FillInk(new Ink("Silver", "Mock Color Library", new AlraLio.ColorEnumerations.EDensityResponse(), new ATSIICore.ColorData(
                                             new double[31] {21.649999618530273, 23.31999969482422, 25.790000915527344, 26.43000030517578, 26.5, 26.350000381469727, 26.239999771118164, 26.18000030517578, 26.200000762939453, 26.190000534057617, 26.1299991607666, 26.079999923706055, 25.989999771118164, 25.81999969482422, 25.8799991607666, 25.780000686645508, 25.639999389648438, 24.59000015258789, 24.59000015258789, 25.59000015258789, 25.579999923706055, 25.520000457763672, 25.43000030517578, 25.329999923706055, 25.239999771118164, 25.190000534057617, 25.139999389648438, 25.010000228881836, 24.850000381469727, 24.719999313354492, 24.59},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        6);

                    this.FillInk(new Ink("DarkCyan", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Cyan, new ATSIICore.ColorData(
                                             new double[31] {16.34000015258789, 24.40999984741211, 29.920000076293945, 34.869998931884766, 39.2599983215332, 41, 40.0099983215332, 36.959999084472656, 31.110000610351562, 26.43000030517578, 20.780000686645508, 15.899999618530273, 11.84000015258789, 8.460000038146973, 5.730000019073486, 3.7100000381469727, 2.319999933242798, 1.5299999713897705, 1.1399999856948853, 0.9300000071525574, 0.8500000238418579, 0.8399999737739563, 0.8899999856948853, 0.9399999976158142, 1.059999942779541, 1.350000023841858, 1.649999976158142, 1.850000023841858, 1.9299999475479126, 1.840000033378601, 1.61},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        4);

                    this.FillInk(new Ink("Black", "Mock Color Library", new AlraLio.ColorEnumerations.EDensityResponse(), new ATSIICore.ColorData(
                                             new double[31] {2.6500000953674316, 2.4600000381469727, 2.430000066757202, 2.5299999713897705, 2.6700000762939453, 2.940000057220459, 3.069999933242798, 3.25, 3.319999933242798, 3.4600000381469727, 3.3399999141693115, 3.0999999046325684, 2.890000104904175, 2.859999895095825, 2.7100000381469727, 2.509999990463257, 2.4000000953674316, 2.6500000953674316, 2.940000057220459, 3.0199999809265137, 3, 2.890000104904175, 2.7899999618530273, 2.8299999237060547, 2.9600000381469727, 3.240000009536743, 3.490000009536743, 3.5399999618530273, 3.4700000286102295, 3.3299999237060547, 3.12},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        5);

                    this.FillInk(new Ink("Yellow", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Yellow, new ATSIICore.ColorData(
                                             new double[31] {3.630000114440918, 3.3399999141693115, 3.3299999237060547, 3.4600000381469727, 3.7300000190734863, 4.650000095367432, 5.559999942779541, 8.739999771118164, 13.4399995803833, 27.420000076293945, 48.029998779296875, 63.88999938964844, 73.97000122070312, 77.26000213623047, 77.08000183105469, 76.58000183105469, 76.1500015258789, 76.47000122070312, 76.98999786376953, 77.31999969482422, 77.70999908447266, 78.41000366210938, 78.9800033569336, 78.87999725341797, 78.66000366210938, 78.69999694824219, 78.9800033569336, 79.76000213623047, 80.56999969482422, 80.98999786376953, 81.14},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        7);

                    this.FillInk(new Ink("Magenta", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Magenta, new ATSIICore.ColorData(
                                             new double[31] {21.440000534057617, 28.239999771118164, 33.52000045776367, 33.630001068115234, 30.989999771118164, 24.850000381469727, 21.43000030517578, 16.389999389648438, 12.890000343322754, 10.5, 8.430000305175781, 6.340000152587891, 4.849999904632568, 4.559999942779541, 4.570000171661377, 4.139999866485596, 4.590000152587891, 7.070000171661377, 13.449999809265137, 28.170000076293945, 44.689998626708984, 57.83000183105469, 67.86000061035156, 72.37000274658203, 74.20999908447266, 75.33999633789062, 75.95999908447266, 77.16999816894531, 78.2699966430664, 78.93000030517578, 79.26},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        8);
                    this.FillInk(new Ink("Cyan", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Cyan, new ATSIICore.ColorData(
                                             new double[31] {24.700000762939453, 35.45000076293945, 45.689998626708984, 55.349998474121094, 60.93000030517578, 65.5999984741211, 66.16000366210938, 66.61000061035156, 65.2699966430664, 64.66000366210938, 61.209999084472656, 56.47999954223633, 50.040000915527344, 41.47999954223633, 32.459999084472656, 23.8700008392334, 16.700000762939453, 12.84000015258789, 10.65999984741211, 9.109999656677246, 8.239999771118164, 7.769999980926514, 7.650000095367432, 7.710000038146973, 8.050000190734863, 8.899999618530273, 9.699999809265137, 9.90999984741211, 9.75, 9.289999961853027, 8.5},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        9);

                    this.FillInk(new Ink("Silver", "Mock Color Library", new AlraLio.ColorEnumerations.EDensityResponse(), new ATSIICore.ColorData(
                                             new double[31] {21.649999618530273, 23.31999969482422, 25.790000915527344, 26.43000030517578, 26.5, 26.350000381469727, 26.239999771118164, 26.18000030517578, 26.200000762939453, 26.190000534057617, 26.1299991607666, 26.079999923706055, 25.989999771118164, 25.81999969482422, 25.8799991607666, 25.780000686645508, 25.639999389648438, 24.59000015258789, 24.59000015258789, 25.59000015258789, 25.579999923706055, 25.520000457763672, 25.43000030517578, 25.329999923706055, 25.239999771118164, 25.190000534057617, 25.139999389648438, 25.010000228881836, 24.850000381469727, 24.719999313354492, 24.59},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        10);

                    this.FillInk(new Ink("DarkCyan", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Cyan, new ATSIICore.ColorData(
                                             new double[31] {16.34000015258789, 24.40999984741211, 29.920000076293945, 34.869998931884766, 39.2599983215332, 41, 40.0099983215332, 36.959999084472656, 31.110000610351562, 26.43000030517578, 20.780000686645508, 15.899999618530273, 11.84000015258789, 8.460000038146973, 5.730000019073486, 3.7100000381469727, 2.319999933242798, 1.5299999713897705, 1.1399999856948853, 0.9300000071525574, 0.8500000238418579, 0.8399999737739563, 0.8899999856948853, 0.9399999976158142, 1.059999942779541, 1.350000023841858, 1.649999976158142, 1.850000023841858, 1.9299999475479126, 1.840000033378601, 1.61},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        11);

                    this.FillInk(new Ink("Black", "Mock Color Library", new AlraLio.ColorEnumerations.EDensityResponse(), new ATSIICore.ColorData(
                                             new double[31] {2.6500000953674316, 2.4600000381469727, 2.430000066757202, 2.5299999713897705, 2.6700000762939453, 2.940000057220459, 3.069999933242798, 3.25, 3.319999933242798, 3.4600000381469727, 3.3399999141693115, 3.0999999046325684, 2.890000104904175, 2.859999895095825, 2.7100000381469727, 2.509999990463257, 2.4000000953674316, 2.6500000953674316, 2.940000057220459, 3.0199999809265137, 3, 2.890000104904175, 2.7899999618530273, 2.8299999237060547, 2.9600000381469727, 3.240000009536743, 3.490000009536743, 3.5399999618530273, 3.4700000286102295, 3.3299999237060547, 3.12},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        12);


                    this.FillInk(new Ink("Yellow", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Yellow, new ATSIICore.ColorData(
                                             new double[31] {3.630000114440918, 3.3399999141693115, 3.3299999237060547, 3.4600000381469727, 3.7300000190734863, 4.650000095367432, 5.559999942779541, 8.739999771118164, 13.4399995803833, 27.420000076293945, 48.029998779296875, 63.88999938964844, 73.97000122070312, 77.26000213623047, 77.08000183105469, 76.58000183105469, 76.1500015258789, 76.47000122070312, 76.98999786376953, 77.31999969482422, 77.70999908447266, 78.41000366210938, 78.9800033569336, 78.87999725341797, 78.66000366210938, 78.69999694824219, 78.9800033569336, 79.76000213623047, 80.56999969482422, 80.98999786376953, 81.14},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        13);

                    this.FillInk(new Ink("Magenta", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Magenta,
                                         new ATSIICore.ColorData(
                                             new double[31] {21.440000534057617, 28.239999771118164, 33.52000045776367, 33.630001068115234, 30.989999771118164, 24.850000381469727, 21.43000030517578, 16.389999389648438, 12.890000343322754, 10.5, 8.430000305175781, 6.340000152587891, 4.849999904632568, 4.559999942779541, 4.570000171661377, 4.139999866485596, 4.590000152587891, 7.070000171661377, 13.449999809265137, 28.170000076293945, 44.689998626708984, 57.83000183105469, 67.86000061035156, 72.37000274658203, 74.20999908447266, 75.33999633789062, 75.95999908447266, 77.16999816894531, 78.2699966430664, 78.93000030517578, 79.26},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        14);
                    this.FillInk(new Ink("Cyan", "Mock Color Library", AlraLio.ColorEnumerations.EDensityResponse.Cyan, new ATSIICore.ColorData(
                                             new double[31] {24.700000762939453, 35.45000076293945, 45.689998626708984, 55.349998474121094, 60.93000030517578, 65.5999984741211, 66.16000366210938, 66.61000061035156, 65.2699966430664, 64.66000366210938, 61.209999084472656, 56.47999954223633, 50.040000915527344, 41.47999954223633, 32.459999084472656, 23.8700008392334, 16.700000762939453, 12.84000015258789, 10.65999984741211, 9.109999656677246, 8.239999771118164, 7.769999980926514, 7.650000095367432, 7.710000038146973, 8.050000190734863, 8.899999618530273, 9.699999809265137, 9.90999984741211, 9.75, 9.289999961853027, 8.5},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        15);

                    this.FillInk(new Ink("Silver", "Mock Color Library", new AlraLio.ColorEnumerations.EDensityResponse(), new ATSIICore.ColorData(
                                             new double[31] {21.649999618530273, 23.31999969482422, 25.790000915527344, 26.43000030517578, 26.5, 26.350000381469727, 26.239999771118164, 26.18000030517578, 26.200000762939453, 26.190000534057617, 26.1299991607666, 26.079999923706055, 25.989999771118164, 25.81999969482422, 25.8799991607666, 25.780000686645508, 25.639999389648438, 24.59000015258789, 24.59000015258789, 25.59000015258789, 25.579999923706055, 25.520000457763672, 25.43000030517578, 25.329999923706055, 25.239999771118164, 25.190000534057617, 25.139999389648438, 25.010000228881836, 24.850000381469727, 24.719999313354492, 24.59},
                                             AlraLio.ColorEnumerations.EIllumObs.I10,
                                             AlraLio.ColorEnumerations.EDensityStatus.M1),
                                         EStandardType.NONE),
                        16);
                }
            }

            public class ColorDataSourceFactoryMock : ColorDataSourceFactory
            {
                public ColorDataSourceFactoryMock(ColorDataSource dataSource) { m_ds = dataSource; }

                public override ColorDataSource CreateTemplateColorDataSource(AlraLio.ColorEnumerations.EIllumObs illumObs,
                                                                              AlraLio.ColorEnumerations.EDensityStatus
                                                                                  densityStatus,
                                                                              EApplicationType applicationType)
                {
                    return m_ds;
                }

                private ColorDataSource m_ds;
            }

            public class ColorDataSourceMock : ColorDataSource
            {
                public override int AddColor(string strGroupName, Ink ink)
                {
                    return -1;
                }

                public override int RenameTargetColor(string strColorGroupName, string strColorName, string strNewColorName)
                {
                    return -1;
                }

                public override int RenameColorGroup(string strCurrentName, string strNewName)
                {
                    return -1;
                }

                public override bool CanDeleteColor(string strColorGroupName, string strColorName)
                {
                    return false;
                }

                public override bool CanDeleteColorGroup(string strColorGroupName)
                {
                    return false;
                }

                public override int AddColorGroup(string strColorGroupName)
                {
                    return -1;
                }

                public override void DeleteColor(string strColorGroupName, string strColorName)
                {
                    return;
                }

                public override void DeleteColorGroup(string strColorGroupName)
                {
                    return;
                }

                public override System.Collections.ArrayList ListColorGroupNames()
                {
                    return null;
                }

                public override TargetColor LoadTargetColor(string strColorName, string strColorGroupName)
                {
                    return null;
                }

                public override System.Collections.ArrayList ListTargetColorNames(string strColorGroupName, ColorBar.EPatchType patchType)
                {
                    return null;
                }

                public override System.Collections.ArrayList ListInkNames(string strColorGroupName)
                {
                    return null;
                }

                public override Ink LoadInk(string strColorGroupName, string strColorName)
                {
                    return null;
                }

                public override InkDefinition LoadInkDefinition(string name)
                {
                    return null;
                }

                public override int StoreInkDefinition(InkDefinition inkDefn)
                {
                    return -1;
                }

                public override bool HasTargetColor(string strColorName, string strColorGroupName)
                {
                    return true;
                }
            }
        }





#endif
		#endregion UnitTest
	}
}
