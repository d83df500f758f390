/*
 * NUnit tests that check DefaultTargetGenerator builds each target kind from a given TargetColor.
 * Each test checks that the generator passes that same returned object to the tolerance
 * calculator's UpdateTargetWithDefaultValues and keeps the given color on it. SetUp rebuilds the
 * factory, mocks and generator before every test, so state recorded by the mocks does not carry
 * over between tests. The mocks record the calculator's arguments, accept print contrast only at
 * 75, and serve fixed default settings while ignoring stores.
 */
using System;
using ATSIICore.Curves;
using ATSIICore.DefaultSettings;
using ATSIICore.TargetTolerance;
using NUnit.Framework;
using AlraLio.ColorEnumerations;

namespace ATSIICore.Targets
{
	[TestFixture]
	public class TestDefaultTargetGenerator
	{
		private DefaultTargetFactory m_DefaultTargetFactory;
		/// <summary>
		/// After each generate call, this holds the last target given to
		/// UpdateTargetWithDefaultValues, which the tests compare by reference.
		/// </summary>
		private TarTolTargetCalculatorMock m_tarTolTargetCalculatorMock;
		
		private DefaultTargetGenerator _defaultTargetGenerator;

		[SetUp]
		public void SetUp()
		{
			m_DefaultTargetFactory = new DefaultTargetFactory(new DefaultSettingsDataSourceMock(),new ValidPrintContrastMock());
			m_tarTolTargetCalculatorMock = new TarTolTargetCalculatorMock();
			// A new generator per test means each assertion sees only the calculator call from its
			// own test.
			_defaultTargetGenerator = new DefaultTargetGenerator(m_DefaultTargetFactory, m_tarTolTargetCalculatorMock, false);
		}

		[Test]
		public void testGenerateDefaultTargetInkForTargetColor()
		{
			// The color data holds 31 zero values. The tests check only object identity, never
			// color values.
			TargetColor tc = TargetColor.CreateSolid("solid", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear);
			
			TargetInk ti = _defaultTargetGenerator.GenerateDefaultTargetInkForTargetColor(tc);
			Assert.IsNotNull(ti);
			// AreSame checks reference identity, so the generator must hand the calculator the
			// exact object it returns.
			Assert.AreSame(ti, m_tarTolTargetCalculatorMock.m_TargetUpdateTargetWithDefaultValues);
			Assert.AreSame(tc, ti.TargetColor);
		}

		[Test]
		public void testGenerateDefaultTargetPaperForTargetColor()
		{
			TargetColor tc = TargetColor.CreatePaper("paper", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear);

			TargetPaper tp = _defaultTargetGenerator.GenerateDefaultTargetPaperForTargetColor(tc);
			Assert.IsNotNull(tp);
			Assert.AreSame(tp, m_tarTolTargetCalculatorMock.m_TargetUpdateTargetWithDefaultValues);
			Assert.AreSame(tc, tp.TargetColor);
		}

		[Test]
		public void testGenerateDefaultTargetOverprintForTargetColor()
		{
			TargetColor tc = TargetColor.CreateOverprint("default", EDensityResponse.Linear, "color1", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear, "color2", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear);

			TargetOverprint to = _defaultTargetGenerator.GenerateDefaultTargetOverprintForTargetColor(tc);
			Assert.IsNotNull(to);
			Assert.AreSame(to, m_tarTolTargetCalculatorMock.m_TargetUpdateTargetWithDefaultValues);
			Assert.AreSame(tc, to.TargetColor);
		}

		[Test]
		public void testGenerateDefaultTarget3ColorOverprintForTargetColor()
		{
			TargetColor tc = TargetColor.Create3ColorOverprint("default", EDensityResponse.Linear, "color1", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear, "color2", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear, "color3", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), EDensityResponse.Linear);

			Target3ColorOverprint t3co = _defaultTargetGenerator.GenerateDefaultTarget3ColorOverprintForTargetColor(tc);
			Assert.IsNotNull(t3co);
			Assert.AreSame(t3co, m_tarTolTargetCalculatorMock.m_TargetUpdateTargetWithDefaultValues);
			Assert.AreSame(tc, t3co.TargetColor);
		}

		[Test]
		public void testGenerateDefaultTargetGrayBalanceForTargetColor()
		{
			// The gray balance color is built from three component colors with tint percents of
			// 20, 30 and 40.
			TargetColor tc = TargetColor.CreateGrayBalance("default", EDensityResponse.Linear, "color1", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), 20, EDensityResponse.Linear, "color2", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), 30, EDensityResponse.Linear, "color3", "default", new ColorData(new double[31], EIllumObs.ILLUM_D50_2, EDensityStatus.EStatusT), 40, EDensityResponse.Linear);

			TargetGrayBalance tgb = _defaultTargetGenerator.GenerateDefaultTargetGrayBalanceForTargetColor(tc);
			Assert.IsNotNull(tgb);
			Assert.AreSame(tgb, m_tarTolTargetCalculatorMock.m_TargetUpdateTargetWithDefaultValues);
			Assert.AreSame(tc, tgb.TargetColor);
		}


		#region Mocks
		
		/// <summary>
		/// Overrides the calculator without calling the base method, so no default values are
		/// computed; it only records its arguments.
		/// </summary>
		private class TarTolTargetCalculatorMock : TarTolTargetCalculator
		{
			public Target m_TargetUpdateTargetWithDefaultValues;
			public TargetColor m_TargetColorUpdateTargetWithDefaultValues;
			public override void UpdateTargetWithDefaultValues(Target target, TargetColor paperColor)
			{
				m_TargetUpdateTargetWithDefaultValues = target;
				m_TargetColorUpdateTargetWithDefaultValues = paperColor;
			}
		}

		[Serializable]
		public class ValidPrintContrastMock : IValidPrintContrast
		{
			public bool IsValidPrintContrast(int iTint)
			{
				// Accepts only a tint of 75, so among the default tints 25, 50 and 75 only 75
				// counts as a valid print contrast.
				return iTint == 75;
			}
		}

		/// <summary>
		/// Returns fixed values for every load and ignores every store, so results do not depend on
		/// stored settings.
		/// </summary>
		public class DefaultSettingsDataSourceMock : IDefaultSettingsDataSource
		{
			/// <summary>
			/// Returned as assigned by LoadDefaultGrayBalancePercents, which also records the gray
			/// balance type it was asked for.
			/// </summary>
			public GrayBalanceTintValues m_LoadDefaultGrayBalancePercentsGrayBalanceTintValues;
			public EGrayBalanceType m_LoadDefaultGrayBalancePercentsEGrayBalanceType;

			/// <summary>
			/// The same instance is returned for every attribute type and patch type pair.
			/// </summary>
			public TarTolData m_LoadDefaultTargetToleranceTarTolData = new TarTolData(1,2,3);

			public int GetDefaultPrintContrast()
			{
				// Returns -1 whatever is asked.
				return -1;
			}

			public GrayBalanceTintValues LoadDefaultGrayBalancePercents(EGrayBalanceType eGrayBalanceType)
			{
				m_LoadDefaultGrayBalancePercentsEGrayBalanceType = eGrayBalanceType;
				return m_LoadDefaultGrayBalancePercentsGrayBalanceTintValues;
			}

			public EDeltaECalculation DefaultDeltaECalculation
			{
				get
				{
					return m_eDeltaECalculation;
				}
				set
				{
					m_eDeltaECalculation = value;
				}
			}
			public TarTolData LoadDefaultTargetTolerance(EAttributeType eAttributeType, ColorBar.EPatchType ePatchType)
			{
				return m_LoadDefaultTargetToleranceTarTolData;
			}

			/// <summary>
			/// These default tint percents line up with the print contrast mock, which accepts only
			/// 75.
			/// </summary>
			public int[] m_arrLoadDefaultTintPercents = new int[] { 25, 50, 75 };
			public EDeltaECalculation m_eDeltaECalculation;

			public void StoreDefaultTintPercents(int[] arrPercents)
			{
				//no impl;
			}

			public int[] LoadDefaultTintPercents()
			{
				return m_arrLoadDefaultTintPercents;
			}

			public void StoreDefaultTargetTolerance(TarTolData tarTolData, EAttributeType eAttributeType, ColorBar.EPatchType ePatchType)
			{
				//no impl;
			}

			public void StoreDefaultGrayBalancePercents(GrayBalanceTintValues tGrayBalanceTintValues, EGrayBalanceType eGrayBalanceType)
			{
				// No Impl
			}
		}

		#endregion
	}
}
