/*
 * Models one patch of a print target as a typed color. PAPER and SOLID patches hold measured
 * ColorData directly. TINT, OVERPRINT, GRAYSOLID and GRAYTINT patches are built by the factories
 * from up to three component SOLID TargetColors, plus tint percentages from 0 to 100 where the
 * type has them. Each static factory first assembles that structure through the private
 * constructor and then sets a density response: either the caller's, or one derived by combining
 * the patch with a default paper through ColorCombiner and ColorLibIIIEx. Type-guarded accessors
 * throw InvalidColorTypeException for fields a patch type does not carry, and the Supports
 * properties let callers check first. The illuminant/observer and density status come from the
 * patch's own ColorData or from its first component, and they drive paper creation, color
 * combination and display color alike.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using NUnit.Framework;
using AlraLio.ColorEnumerations;
using AlraLio.ColorLibIII;
using AlraLio.ColorContainer;
using AlraLio.Utility;
using ATSIICore.Standards.Metrics;
using ATSIICore.Standards.G7;
using Util;

namespace ATSIICore.Targets
{
	/// <summary>
	/// A container holding all information about a color in a target job.
	/// Colors can be Solids, Tints or Overprints.
	/// </summary>
	[Serializable]
	public class TargetColor : IComparable, IColorContainer
	{
		#region Member Methods

		/// <summary>
		/// First component color, written only through SetTargetColor and readable through Color1
		/// for TINT, OVERPRINT, GRAYSOLID and GRAYTINT patches. Every composite factory stores a
		/// newly built SOLID here. This is also the component whose ColorData supplies the
		/// illuminant/observer and density status for the whole composite patch, so the order in
		/// which a caller passes inks decides those values.
		/// </summary>
		private TargetColor m_color1 = null;
		/// <summary>
		/// Second component, filled by the two-ink overprint, three-ink overprint and gray balance
		/// factories. It is readable only for OVERPRINT, GRAYSOLID and GRAYTINT, and a TINT leaves
		/// it null.
		/// </summary>
		private TargetColor m_color2 = null;
		/// <summary>
		/// Third component, filled only by the three-ink overprint and gray balance factories, so
		/// among factory-built patches it is non-null only for GRAYSOLID and GRAYTINT.
		/// </summary>
		private TargetColor m_color3 = null;
		/// <summary>
		/// Measured data for PAPER and SOLID patches only. Composite patches keep this null and
		/// reach measurements through their components. Factories store it through SetColorData,
		/// which rejects null, while the public ColorData setter does not.
		/// </summary>
		private ColorData m_colorData = null;
		/// <summary>
		/// Patch type chosen by the constructor. It has no setter, so every type check in this
		/// class, including the guarded accessors, depends on the value picked at creation; only
		/// the nested tests rewrite it directly.
		/// </summary>
		private ColorBar.EPatchType m_colorType;
		/// <summary>
		/// Density response. The constructor leaves it at the enum's default value, and each public
		/// factory overwrites it with a caller-supplied value, with DENSITY_RESPONSE_NOT_SPECIFIED,
		/// or with a value derived by SetDeterminedDensityResponse.
		/// </summary>
		private EDensityResponse m_eDensityResponse;

		/// <summary>
		/// Tint percentage for each component slot. The constructor sets all three to -1, and
		/// SetTint replaces a slot with a value from 0 to 100. A TINT fills only slot 1 and a
		/// GRAYTINT fills all three, so -1 marks a slot never filled. These values still take part
		/// in Equals, so a stray write would break equality between otherwise identical patches.
		/// </summary>
		private int m_iPercent1;
		private int m_iPercent2;
		private int m_iPercent3;
		/// <summary>
		/// Group and color names. Both are written through property setters that reject null, so
		/// any instance built by the private constructor holds non-null names, which CompareTo and
		/// Equals rely on when they read them.
		/// </summary>
		private string m_strColorGroupName;
		private string m_strColorName;

		/// <summary>
		/// Standard type as set by the caller. The StandardType getter returns this only for
		/// single-ink patches (PAPER, SOLID, TINT). Multi-ink patches report the common type of
		/// their components instead, so writing this field on a composite has no visible effect
		/// through the getter.
		/// </summary>
		private EStandardType m_standard;

		/// <summary>
		/// Create a default Paper TargetColor
		/// </summary>
		/// <param name="eIllumObs"></param>
		/// <param name="eDensityStatus"></param>
		/// <returns></returns>
		public static TargetColor CreateDefaultPaper(EIllumObs eIllumObs, EDensityStatus eDensityStatus)
		{
			// The structure is built before the response is determined, because GetCombinedColor
			// reads this patch's ColorData to get the illuminant/observer and density status. Here
			// the paper is combined with itself acting as the paper, not with a second separately
			// created default paper, and the result is classified by ColorLibIIIEx.
			TargetColor tc = CreatePaperWithoutDensityResponse(
				"Paper",
				"DefaultPaperLibrary",
				ATSIIConstants.GetDefaultPaperColorData(eIllumObs, eDensityStatus));
			tc.DensityResponse = ColorLibIIIEx.DetermineDensityResponse(tc.GetCombinedColor(tc));
			return tc;
		}

		/// <summary>
		/// Creates a solid TargetColor.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <returns></returns>
		private static TargetColor CreateSolidWithoutDensityResponse(string strColorName, string strColorGroupName, ColorData colorData)
		{
			// Shared by the CreateSolid overloads. It creates a SOLID and stores its data through
			// SetColorData, which throws ArgumentNullException on null data, so a null argument
			// fails here before any response work. The density response is left at the enum
			// default for the caller to set.
			TargetColor tc = new TargetColor(strColorName, strColorGroupName, ColorBar.EPatchType.SOLID);
			tc.SetColorData(colorData);
			return tc;
		}

		/// <summary>
		/// Creates a solid TargetColor.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <returns></returns>
		public static TargetColor CreateSolid(string strColorName, string strColorGroupName, ColorData colorData)
		{
			// Derives the response from the data. SetDeterminedDensityResponse builds a default
			// paper from this solid's own illuminant/observer and density status, combines the
			// solid over it, and lets ColorLibIIIEx classify the result. The standard type stays
			// NONE from the constructor. With the yellow fixture the nested tests expect
			// DENSITY_RESPONSE_I.
			TargetColor tc = CreateSolidWithoutDensityResponse(strColorName, strColorGroupName, colorData);
			tc.SetDeterminedDensityResponse();
			return tc;
		}

		/// <summary>
		/// Creates a solid TargetColor.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <param name="eDensityResponse"></param>
		/// <returns></returns>
		public static TargetColor CreateSolid(string strColorName, string strColorGroupName, ColorData colorData, EDensityResponse eDensityResponse)
		{
			// Delegates with EStandardType.NONE, the same standard the constructor would leave in
			// place.
			return CreateSolid(strColorName, strColorGroupName, colorData, eDensityResponse, EStandardType.NONE);
		}

		/// <summary>
		/// Create a solid target color.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="eStandardType"></param>
		/// <returns></returns>
		public static TargetColor CreateSolid(string strColorName, string strColorGroupName, ColorData colorData, EDensityResponse eDensityResponse, EStandardType eStandardType)
		{
			// Both the response and the standard type come from the caller, so no paper is created
			// and no color combination is computed, and nothing checks the response against the
			// data.
			TargetColor tc = CreateSolidWithoutDensityResponse(strColorName, strColorGroupName, colorData);
			tc.DensityResponse = eDensityResponse;
			tc.StandardType = eStandardType;
			return tc;
		}

		/// <summary>
		/// Creates a paper TargetColor.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <returns></returns>
		private static TargetColor CreatePaperWithoutDensityResponse(string strColorName, string strColorGroupName, ColorData colorData)
		{
			// Same pattern as the solid helper but typed PAPER; the data must be non-null or
			// SetColorData throws ArgumentNullException.
			TargetColor tc = new TargetColor(strColorName, strColorGroupName, ColorBar.EPatchType.PAPER);
			tc.SetColorData(colorData);
			return tc;
		}

		/// <summary>
		/// Creates a paper TargetColor.
		/// Density Response is defaulted to DENSITY_RESPONSE_NOT_SPECIFIED.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData">Must not be null</param>
		/// <returns></returns>
		public static TargetColor CreatePaper(string strColorName, string strColorGroupName, ColorData colorData)
		{
			// Unlike the short CreateSolid, this short overload does not derive the response from
			// the data; it marks it DENSITY_RESPONSE_NOT_SPECIFIED explicitly.
			TargetColor tc = CreatePaperWithoutDensityResponse(strColorName, strColorGroupName, colorData);
			tc.DensityResponse = EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED;
			return tc;
		}

		/// <summary>
		/// Creates a paper TargetColor where eDensityResponse is specified.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <param name="eDensityResponse"></param>
		/// <returns></returns>
		public static TargetColor CreatePaper(string strColorName, string strColorGroupName, ColorData colorData, EDensityResponse eDensityResponse)
		{
			// Delegates with EStandardType.NONE.
			return CreatePaper(strColorName, strColorGroupName, colorData, eDensityResponse, EStandardType.NONE);
		}

		/// <summary>
		/// Create a Paper target color.
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorData"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="eStandardType"></param>
		/// <returns></returns>
		public static TargetColor CreatePaper(string strColorName, string strColorGroupName, ColorData colorData, EDensityResponse eDensityResponse, EStandardType eStandardType)
		{
			// Response and standard type come from the caller. Since PAPER is not treated as a
			// multi-ink patch, the StandardType getter later returns exactly this stored value,
			// and setting it again takes effect.
			TargetColor tc = CreatePaperWithoutDensityResponse(strColorName, strColorGroupName, colorData);
			tc.DensityResponse = eDensityResponse;
			tc.StandardType = eStandardType;
			return tc;
		}

		/// <summary>
		/// Create a Tint TargetColor without a determined Density Response
		/// </summary>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <returns></returns>
		private static TargetColor CreateTintWithoutDensityResponse(
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1)
		{
			// Builds two objects: the TINT itself, named by TargetColorNamer from the ink name and
			// the percentage, and a SOLID under the plain ink name that carries the measured data.
			// Both share the same group name. SetTint validates the percentage before the solid is
			// created, so a value outside 0 to 100 throws ArgumentException and no patch is
			// returned.
			TargetColor tcTint = new TargetColor(
				TargetColorNamer.CreateCombinedColorName(new string[] { strColorName1 }, new int[] { iTintPercentage1 }),
				strColorGroupName1,
				ColorBar.EPatchType.TINT);
			tcTint.SetTint(iTintPercentage1, 1);

			TargetColor tcColor = new TargetColor(strColorName1, strColorGroupName1, ColorBar.EPatchType.SOLID);
			tcColor.SetColorData(colorData1);
			// The tint holds no ColorData of its own; every measurement it needs, including
			// illuminant/observer and density status, is reached through this Color1, so the
			// attachment must happen before any response is derived.
			tcTint.SetTargetColor(tcColor, 1);

			return tcTint;
		}

		/// <summary>
		/// Create a Tint TargetColor.
		/// </summary>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <returns></returns>
		public static TargetColor CreateTint(
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1)
		{
			TargetColor tcTint = CreateTintWithoutDensityResponse(strColorName1, strColorGroupName1, colorData1, iTintPercentage1);
			// Order matters: both calls need Color1 already attached, because the tint reads its
			// illuminant/observer and density status through Color1. The tint's response comes
			// from the tint combined over a default paper, the solid's from the solid alone, so
			// the two can differ. With the magenta fixture at 50 percent the tests expect
			// DENSITY_RESPONSE_M for both.
			tcTint.SetDeterminedDensityResponse();
			tcTint.Color1.SetDeterminedDensityResponse();
			return tcTint;
		}


		/// <summary>
		/// Create a Tint TargetColor.
		/// </summary>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <returns></returns>
		public static TargetColor CreateTint(
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			EDensityResponse eDensityResponse1)
		{
			TargetColor tcTint = CreateTintWithoutDensityResponse(strColorName1, strColorGroupName1, colorData1, iTintPercentage1);
			// The single given response is copied to both the tint and its solid component, so in
			// this overload the two always agree.
			tcTint.DensityResponse = eDensityResponse1;
			tcTint.Color1.DensityResponse = eDensityResponse1;
			return tcTint;
		}

		/// <summary>
		/// Create a tint target color with ISO || ANSI Standard Type
		/// </summary>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <param name="standardType"></param>
		/// <returns></returns>
		public static TargetColor CreateTint(
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			EDensityResponse eDensityResponse1,
			EStandardType standardType)
		{
			TargetColor tcTint = CreateTintWithoutDensityResponse(strColorName1, strColorGroupName1, colorData1, iTintPercentage1);
			// As the previous overload, plus a standard type set on the tint; the solid component
			// keeps NONE. Because a TINT is not treated as multi-ink, its StandardType getter
			// returns this stored value directly rather than the component's.
			tcTint.DensityResponse = eDensityResponse1;
			tcTint.Color1.DensityResponse = eDensityResponse1;
			tcTint.StandardType = standardType;
			return tcTint;
		}

		/// <summary>
		/// Create a two color overprint TargetColor.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <returns></returns>
		private static TargetColor CreateOverprintWithoutDensityResponse(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2)
		{
			// The overprint's name combines both ink names without percentages, and its group is
			// the separate strColorGroupName argument, while each SOLID keeps its own name and
			// group. Slot 1 decides the illuminant/observer and density status of the whole
			// overprint, so swapping the two inks changes those values and the derived responses.
			TargetColor tc = new TargetColor(
				TargetColorNamer.CreateCombinedColorName(new string[] { strColorName1, strColorName2 }),
				strColorGroupName,
				ColorBar.EPatchType.OVERPRINT);

			TargetColor tc1 = new TargetColor(strColorName1, strColorGroupName1, ColorBar.EPatchType.SOLID);
			tc1.SetColorData(colorData1);

			TargetColor tc2 = new TargetColor(strColorName2, strColorGroupName2, ColorBar.EPatchType.SOLID);
			tc2.SetColorData(colorData2);

			tc.SetTargetColor(tc1, 1);
			tc.SetTargetColor(tc2, 2);
			return tc;
		}

		/// <summary>
		/// Create a two color overprint TargetColor.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <returns></returns>
		public static TargetColor CreateOverprint(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2)
		{
			TargetColor tc = CreateOverprintWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, strColorName2, strColorGroupName2, colorData2);
			// The overprint's own response comes from combining both inks over a default paper,
			// each component's from that ink alone. With magenta then cyan the tests expect M for
			// the overprint and its first ink, and E for the second. All four calls need the
			// components already attached.
			tc.SetDeterminedDensityResponse();
			tc.Color1.SetDeterminedDensityResponse();
			tc.Color2.SetDeterminedDensityResponse();
			return tc;
		}

		/// <summary>
		/// Create a two color overprint TargetColor.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="eDensityResponse2"></param>
		/// <returns></returns>
		public static TargetColor CreateOverprint(
			string strColorGroupName,
			EDensityResponse eDensityResponse,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			EDensityResponse eDensityResponse1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			EDensityResponse eDensityResponse2)
		{
			TargetColor tc = CreateOverprintWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, strColorName2, strColorGroupName2, colorData2);

			// Three independent caller-supplied responses; none is derived, so nothing here checks
			// them against the ColorData.
			tc.DensityResponse = eDensityResponse;
			tc.Color1.DensityResponse = eDensityResponse1;
			tc.Color2.DensityResponse = eDensityResponse2;

			return tc;
		}

		/// <summary>
		/// Create a three color overprint TargetColor without a determined Density Response.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <returns></returns>
		private static TargetColor Create3ColorOverprintWithoutDensityResponse(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3)
		{
			// A three-ink solid overprint is typed GRAYSOLID, not OVERPRINT, so it exposes Color3
			// and falls into the GRAYSOLID branch of GetValidAttributeTypes. Its name combines the
			// three ink names without percentages, and it has no tint percentages, which all stay
			// -1 and make TintPercent1 throw for this type.
			TargetColor tc = new TargetColor(
				TargetColorNamer.CreateCombinedColorName(new string[] { strColorName1, strColorName2, strColorName3 }),
				strColorGroupName,
				ColorBar.EPatchType.GRAYSOLID);

			TargetColor tc1 = new TargetColor(strColorName1, strColorGroupName1, ColorBar.EPatchType.SOLID);
			tc1.SetColorData(colorData1);

			TargetColor tc2 = new TargetColor(strColorName2, strColorGroupName2, ColorBar.EPatchType.SOLID);
			tc2.SetColorData(colorData2);

			TargetColor tc3 = new TargetColor(strColorName3, strColorGroupName3, ColorBar.EPatchType.SOLID);
			tc3.SetColorData(colorData3);

			tc.SetTargetColor(tc1, 1);
			tc.SetTargetColor(tc2, 2);
			tc.SetTargetColor(tc3, 3);

			return tc;
		}

		/// <summary>
		/// Create a three color overprint TargetColor.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <returns></returns>
		public static TargetColor Create3ColorOverprint(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3)
		{
			TargetColor tc = Create3ColorOverprintWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, strColorName2, strColorGroupName2, colorData2, strColorName3, strColorGroupName3, colorData3);
			tc.SetDeterminedDensityResponse();
			tc.Color1.SetDeterminedDensityResponse();
			tc.Color2.SetDeterminedDensityResponse();
			tc.Color3.SetDeterminedDensityResponse();
			return tc;
		}

		/// <summary>
		/// Create a three color overprint.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="eDensityResponse2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="eDensityResponse3"></param>
		/// <returns></returns>
		public static TargetColor Create3ColorOverprint(
			string strColorGroupName,
			EDensityResponse eDensityResponse,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			EDensityResponse eDensityResponse1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			EDensityResponse eDensityResponse2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			EDensityResponse eDensityResponse3)
		{
			TargetColor tc = Create3ColorOverprintWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, strColorName2, strColorGroupName2, colorData2, strColorName3, strColorGroupName3, colorData3);

			// All four responses come from the caller, so no paper or combination is built.
			tc.DensityResponse = eDensityResponse;
			tc.Color1.DensityResponse = eDensityResponse1;
			tc.Color2.DensityResponse = eDensityResponse2;
			tc.Color3.DensityResponse = eDensityResponse3;

			return tc;
		}

		/// <summary>
		/// Create a Gray Balance without a determined density response.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="iTintPercentage2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="iTintPercentage3"></param>
		/// <returns></returns>
		private static TargetColor CreateGrayBalanceWithoutDensityResponse(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			int iTintPercentage2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			int iTintPercentage3)
		{
			// The gray balance is a GRAYTINT whose name combines all three ink names with their
			// percentages. Each percentage is validated by SetTint before any component exists, so
			// one value outside 0 to 100 aborts creation with ArgumentException. Components are
			// plain SOLIDs carrying the measured data, and slot 1 decides the illuminant/observer
			// and density status for the whole patch.
			TargetColor tcGrayBalance = new TargetColor(
				TargetColorNamer.CreateCombinedColorName(new string[] { strColorName1, strColorName2, strColorName3 }, new int[] { iTintPercentage1, iTintPercentage2, iTintPercentage3 }),
				strColorGroupName,
				ColorBar.EPatchType.GRAYTINT);

			tcGrayBalance.SetTint(iTintPercentage1, 1);
			tcGrayBalance.SetTint(iTintPercentage2, 2);
			tcGrayBalance.SetTint(iTintPercentage3, 3);

			TargetColor tc1 = new TargetColor(strColorName1, strColorGroupName1, ColorBar.EPatchType.SOLID);
			tc1.SetColorData(colorData1);

			TargetColor tc2 = new TargetColor(strColorName2, strColorGroupName2, ColorBar.EPatchType.SOLID);
			tc2.SetColorData(colorData2);

			TargetColor tc3 = new TargetColor(strColorName3, strColorGroupName3, ColorBar.EPatchType.SOLID);
			tc3.SetColorData(colorData3);

			tcGrayBalance.SetTargetColor(tc1, 1);
			tcGrayBalance.SetTargetColor(tc2, 2);
			tcGrayBalance.SetTargetColor(tc3, 3);

			return tcGrayBalance;
		}

		/// <summary>
		/// Create a Gray Balance.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="iTintPercentage2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="iTintPercentage3"></param>
		/// <returns></returns>
		public static TargetColor CreateGrayBalance(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			int iTintPercentage2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			int iTintPercentage3)
		{
			TargetColor tcGrayBalance = CreateGrayBalanceWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, iTintPercentage1, strColorName2, strColorGroupName2, colorData2, iTintPercentage2, strColorName3, strColorGroupName3, colorData3, iTintPercentage3);
			tcGrayBalance.DensityResponse = EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED;
			tcGrayBalance.Color1.SetDeterminedDensityResponse();
			tcGrayBalance.Color2.SetDeterminedDensityResponse();
			tcGrayBalance.Color3.SetDeterminedDensityResponse();
			return tcGrayBalance;
		}

		/// <summary>
		/// Create a Gray Balance With Standard Types.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="standardType1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="iTintPercentage2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="iTintPercentage3"></param>
		/// <param name="standardType2"></param>
		/// <param name="standardType3"></param>
		/// <returns></returns>
		public static TargetColor CreateGrayBalance(
			string strColorGroupName,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			EStandardType standardType1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			int iTintPercentage2,
			EStandardType standardType2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			int iTintPercentage3,
			EStandardType standardType3)
		{
			TargetColor tcGrayBalance = CreateGrayBalanceWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, iTintPercentage1, strColorName2, strColorGroupName2, colorData2, iTintPercentage2, strColorName3, strColorGroupName3, colorData3, iTintPercentage3);
			tcGrayBalance.DensityResponse = EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED;
			tcGrayBalance.Color1.SetDeterminedDensityResponse();
			tcGrayBalance.Color2.SetDeterminedDensityResponse();
			tcGrayBalance.Color3.SetDeterminedDensityResponse();
			// Standard types are applied to the components only. The gray balance's own
			// StandardType is then computed from them on each read: G7, G7, G7 gives G7, while G7,
			// NONE, G7 gives NONE.
			tcGrayBalance.Color1.StandardType = standardType1;
			tcGrayBalance.Color2.StandardType = standardType2;
			tcGrayBalance.Color3.StandardType = standardType3;
			return tcGrayBalance;
		}

		/// <summary>
		/// Create a Gray Balance.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="iTintPercentage2"></param>
		/// <param name="eDensityResponse2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="iTintPercentage3"></param>
		/// <param name="eDensityResponse3"></param>
		/// <returns></returns>
		public static TargetColor CreateGrayBalance(
			string strColorGroupName,
			EDensityResponse eDensityResponse,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			EDensityResponse eDensityResponse1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			int iTintPercentage2,
			EDensityResponse eDensityResponse2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			int iTintPercentage3,
			EDensityResponse eDensityResponse3)
		{
			TargetColor tcGrayBalance = CreateGrayBalanceWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, iTintPercentage1, strColorName2, strColorGroupName2, colorData2, iTintPercentage2, strColorName3, strColorGroupName3, colorData3, iTintPercentage3);

			// Caller-supplied responses for the whole patch and for each component; nothing is
			// derived.
			tcGrayBalance.DensityResponse = eDensityResponse;
			tcGrayBalance.Color1.DensityResponse = eDensityResponse1;
			tcGrayBalance.Color2.DensityResponse = eDensityResponse2;
			tcGrayBalance.Color3.DensityResponse = eDensityResponse3;

			return tcGrayBalance;
		}

		/// <summary>
		/// Create a Gray Balance.
		/// </summary>
		/// <param name="strColorGroupName"></param>
		/// <param name="eDensityResponse"></param>
		/// <param name="strColorName1"></param>
		/// <param name="strColorGroupName1"></param>
		/// <param name="colorData1"></param>
		/// <param name="iTintPercentage1"></param>
		/// <param name="eDensityResponse1"></param>
		/// <param name="standardType1"></param>
		/// <param name="strColorName2"></param>
		/// <param name="strColorGroupName2"></param>
		/// <param name="colorData2"></param>
		/// <param name="iTintPercentage2"></param>
		/// <param name="eDensityResponse2"></param>
		/// <param name="standardType2"></param>
		/// <param name="strColorName3"></param>
		/// <param name="strColorGroupName3"></param>
		/// <param name="colorData3"></param>
		/// <param name="iTintPercentage3"></param>
		/// <param name="eDensityResponse3"></param>
		/// <param name="standardType3"></param>
		/// <returns></returns>
		public static TargetColor CreateGrayBalance(
			string strColorGroupName,
			EDensityResponse eDensityResponse,
			string strColorName1,
			string strColorGroupName1,
			ColorData colorData1,
			int iTintPercentage1,
			EDensityResponse eDensityResponse1,
			EStandardType standardType1,
			string strColorName2,
			string strColorGroupName2,
			ColorData colorData2,
			int iTintPercentage2,
			EDensityResponse eDensityResponse2,
			EStandardType standardType2,
			string strColorName3,
			string strColorGroupName3,
			ColorData colorData3,
			int iTintPercentage3,
			EDensityResponse eDensityResponse3,
			EStandardType standardType3)
		{
			TargetColor tcGrayBalance = CreateGrayBalanceWithoutDensityResponse(strColorGroupName, strColorName1, strColorGroupName1, colorData1, iTintPercentage1, strColorName2, strColorGroupName2, colorData2, iTintPercentage2, strColorName3, strColorGroupName3, colorData3, iTintPercentage3);

			// Combines the explicit-response and standard-type forms; the gray balance's own
			// StandardType depends only on the three component values set below, not on anything
			// stored on the gray balance.
			tcGrayBalance.DensityResponse = eDensityResponse;
			tcGrayBalance.Color1.DensityResponse = eDensityResponse1;
			tcGrayBalance.Color2.DensityResponse = eDensityResponse2;
			tcGrayBalance.Color3.DensityResponse = eDensityResponse3;
			tcGrayBalance.Color1.StandardType = standardType1;
			tcGrayBalance.Color2.StandardType = standardType2;
			tcGrayBalance.Color3.StandardType = standardType3;

			return tcGrayBalance;
		}

		public static bool IsValidColorType(ColorBar.EPatchType ePatchType)
		{
			// Four patch types are rejected and every other EPatchType value passes. The private
			// constructor uses this check, so no instance can be created with MAGIC, MAX,
			// OVERPRINTTINT or NOT_USED.
			return (ePatchType != ColorBar.EPatchType.MAGIC
				&& ePatchType != ColorBar.EPatchType.MAX
				&& ePatchType != ColorBar.EPatchType.OVERPRINTTINT
				&& ePatchType != ColorBar.EPatchType.NOT_USED);
		}

		/// <summary>
		/// For serialization purposes only
		/// </summary>
		protected TargetColor() { }
		/// <summary>
		/// 
		/// </summary>
		/// <param name="strColorName"></param>
		/// <param name="strColorGroupName"></param>
		/// <param name="colorType"></param>
		private TargetColor(string strColorName, string strColorGroupName, ColorBar.EPatchType colorType)
		{
			// The type is checked before names are assigned, so a call with both an invalid type
			// and a null name throws InvalidColorTypeException rather than ArgumentNullException.
			if (!IsValidColorType(colorType))
			{
				throw new InvalidColorTypeException(string.Format("Invalid Color Type [{0}].", colorType));
			}
			// Goes through the ColorName and ColorGroupName setters so their null checks apply at
			// construction as well.
			SetColorAndGroupName(strColorName, strColorGroupName);
			m_colorType = colorType;
			// Resets every slot explicitly. The -1 percentages mark tint slots as unfilled until
			// SetTint writes them, and m_standard starts at NONE so single-ink patches report no
			// standard until a factory or caller sets one.
			m_colorData = null;
			m_color1 = null;
			m_color2 = null;
			m_color3 = null;
			m_iPercent1 = -1;
			m_iPercent2 = -1;
			m_iPercent3 = -1;
			m_standard = EStandardType.NONE;
		}

		private void SetColorAndGroupName(string strColorName, string strColorGroupName)
		{
			ColorName = strColorName;
			ColorGroupName = strColorGroupName;
		}

		/// <summary>
		/// Gets or sets the Color Name.
		/// Throws an ArgumentNullException if this is set to null.
		/// </summary>
		public virtual string ColorName
		{
			get { return m_strColorName; }
			set
			{
				// Only null is rejected, with ArgumentNullException; no other check is made on the
				// value.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_strColorName = value;
			}
		}

		/// <summary>
		/// Gets or sets the Color Group Name for this TargetColor.
		/// Throws an ArgumentNullException if this is set to null.
		/// </summary>
		public virtual string ColorGroupName
		{
			get { return m_strColorGroupName; }
			set
			{
				// Same null rule as ColorName; CompareTo, Equals and NameAndColorsEqual all read
				// this value.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_strColorGroupName = value;
			}
		}

		/// <summary>
		/// Gets the ColorType for this TargetColor.
		/// </summary>
		public virtual ColorBar.EPatchType ColorType
		{
			get { return m_colorType; }
		}

		/// <summary>
		/// Supports Paper or Solid patches only, else an InvalidColorTypeException will be thrown.
		/// </summary>
		public virtual ColorData ColorData
		{
			get
			{
				// Both getter and setter accept only PAPER or SOLID and throw
				// InvalidColorTypeException otherwise. The setter, unlike the private SetColorData
				// used by the factories, stores null without complaint.
				if (ColorType == ColorBar.EPatchType.PAPER || ColorType == ColorBar.EPatchType.SOLID)
				{
					return m_colorData;
				}
				throw new InvalidColorTypeException("ColorData can only be accessed by SOLID or PAPER color.");
			}
			set
			{
				if (ColorType == ColorBar.EPatchType.PAPER || ColorType == ColorBar.EPatchType.SOLID)
				{
					m_colorData = value;
					return;
				}
				throw new InvalidColorTypeException("ColorData can only be set by SOLID or PAPER color.");
			}
		}

		/// <summary>
		/// Gets and Sets the Density Response Type for this TargetColor.
		/// </summary>
		public virtual EDensityResponse DensityResponse
		{
			get { return m_eDensityResponse; }
			set { m_eDensityResponse = value; }
		}

		/// <summary>
		/// Supports TINT, OVERPRINT, GRAYSOLID, and GRAYTINT TargetColors.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public virtual TargetColor Color1
		{
			get
			{
				// Readable only for the four types listed in SupportsColor1; any other type throws
				// InvalidColorTypeException even when m_color1 holds a value, as the nested tests
				// show.
				if (SupportsColor1)
				{
					return m_color1;
				}
				throw new InvalidColorTypeException("Color1 can only be accessed by TINT, OVERPRINT, GRAYTINT or GRAYSOLID color.");
			}
		}

		/// <summary>
		/// Returns true if Color1 is supported.
		/// Supports TINT, OVERPRINT, GRAYSOLID, and GRAYTINT TargetColors.
		/// </summary>
		public virtual bool SupportsColor1
		{
			get
			{
				// TINT and the three multi-ink types carry a first component; PAPER and SOLID do
				// not.
				return (ColorType == ColorBar.EPatchType.TINT
					|| ColorType == ColorBar.EPatchType.OVERPRINT
					|| ColorType == ColorBar.EPatchType.GRAYTINT
					|| ColorType == ColorBar.EPatchType.GRAYSOLID);
			}
		}

		/// <summary>
		/// Supports OVERPRINT, GRAYTINT, and GRAYSOLID TargetColors.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public virtual TargetColor Color2
		{
			get
			{
				// Readable only for the three types in SupportsColor2; a TINT throws here although
				// it has a first component.
				if (SupportsColor2)
				{
					return m_color2;
				}
				throw new InvalidColorTypeException("Color2 can only be accessed by OVERPRINT, GRAYTINT or GRAYSOLID color.");
			}
		}

		/// <summary>
		/// Returns true if Color2 is supported.
		/// Supports OVERPRINT, GRAYTINT, and GRAYSOLID TargetColors.
		/// </summary>
		public virtual bool SupportsColor2
		{
			get
			{
				// OVERPRINT and both gray types carry a second component.
				return (ColorType == ColorBar.EPatchType.OVERPRINT
					|| ColorType == ColorBar.EPatchType.GRAYTINT
					|| ColorType == ColorBar.EPatchType.GRAYSOLID);
			}
		}

		/// <summary>
		/// Supports GRAYTINT and GRAYSOLID TargetColors.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public virtual TargetColor Color3
		{
			get
			{
				// Readable only for the two gray types; an OVERPRINT throws here.
				if (SupportsColor3)
				{
					return m_color3;
				}
				throw new InvalidColorTypeException("Color3 can only be accessed by GRAYTINT or GRAYSOLID color.");
			}
		}

		/// <summary>
		/// Returns true if Color3 is supported.
		/// Supports GRAYTINT and GRAYSOLID TargetColors.
		/// </summary>
		public virtual bool SupportsColor3
		{
			get
			{
				// Only GRAYTINT and GRAYSOLID carry a third component.
				return (ColorType == ColorBar.EPatchType.GRAYTINT
					|| ColorType == ColorBar.EPatchType.GRAYSOLID);
			}
		}

		/// <summary>
		/// Gets the tint percentage for this TargetColor.
		/// Supports TINT, and GRAYTINT only.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public int TintPercent1
		{
			get
			{
				// TINT and GRAYTINT only. GRAYSOLID has components but no percentages, so it
				// throws here.
				if (ColorType == ColorBar.EPatchType.TINT
					|| ColorType == ColorBar.EPatchType.GRAYTINT)
				{
					return m_iPercent1;
				}
				throw new InvalidColorTypeException("TintPercent1 can only be accessed by TINT or GRAYTINT color.");
			}
		}

		/// <summary>
		/// Supports TINT, and GRAYTINT only.
		/// </summary>
		public bool SupportsTintPercent1
		{
			get
			{
				return (ColorType == ColorBar.EPatchType.TINT
					|| ColorType == ColorBar.EPatchType.GRAYTINT);
			}
		}

		/// <summary>
		/// Gets the tint percentage for this TargetColor.
		/// Supports only GRAYTINT.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public int TintPercent2
		{
			get
			{
				// GRAYTINT is the only type with a second percentage.
				if (ColorType == ColorBar.EPatchType.GRAYTINT)
				{
					return m_iPercent2;
				}
				throw new InvalidColorTypeException("TintPercent2 can only be accessed by GRAYTINT color.");
			}
		}

		/// <summary>
		/// Supports only GRAYTINT.
		/// </summary>
		public bool SupportsTintPercent2
		{
			get
			{
				return (ColorType == ColorBar.EPatchType.GRAYTINT);
			}
		}

		/// <summary>
		/// Gets the tint percentage for this TargetColor.
		/// Supports only GRAYTINT.
		/// Else an InvalidColorTypeException will be thrown.
		/// </summary>
		public int TintPercent3
		{
			get
			{
				// GRAYTINT is the only type with a third percentage.
				if (ColorType == ColorBar.EPatchType.GRAYTINT)
				{
					return m_iPercent3;
				}
				throw new InvalidColorTypeException("TintPercent3 can only be accessed by GRAYTINT color.");
			}
		}

		/// <summary>
		/// Supports only GRAYTINT.
		/// </summary>
		public bool SupportsTintPercent3
		{
			get
			{
				return (ColorType == ColorBar.EPatchType.GRAYTINT);
			}
		}

		/// <summary>
		/// Returns true if this <c>TargetColor</c> is a Standard Type.
		/// </summary>
		public virtual bool IsStandard
		{
			// Reads through StandardType, so for multi-ink patches the answer depends on whether
			// all components share one type other than NONE.
			get { return (StandardType != EStandardType.NONE); }
		}

		/// <summary>
		/// Gets or sets the StandardType for this TargetColor.
		/// </summary>
		public virtual EStandardType StandardType
		{
			// Multi-ink patches (GRAYSOLID, GRAYTINT, OVERPRINT) recompute the value from their
			// components on every read; others return m_standard. The setter always writes
			// m_standard, so on a gray balance whose inks are all G7, setting ISO still reads back
			// G7, while the same write on a SOLID, PAPER or TINT takes effect.
			get { return (IsComposedOfMultipleSolidInks() ? GetCommonStandardType() : m_standard); }
			set { m_standard = value; }
		}

		/// <summary>
		/// If all the colors that compose this patch are the same standard type, return that type.
		/// </summary>
		/// <returns></returns>
		private EStandardType GetCommonStandardType()
		{
			// Returns the shared type when every entry equals the first, and NONE otherwise.
			// Example: ISO, ISO, NONE gives NONE; after the third component is changed to ISO it
			// gives ISO. An empty list also gives NONE.
			List<EStandardType> compositeStandardTypes = GetCompositeStandardTypes();
			if(compositeStandardTypes.Count > 0)
			{
				EStandardType firstType = compositeStandardTypes[0];
				foreach(EStandardType sType in compositeStandardTypes)
				{
					if(sType != firstType)
					{
						return EStandardType.NONE;
					}
				}
				return firstType;
			}
			return EStandardType.NONE;
		}

		/// <summary>
		/// Gets the list of each color's standard.
		/// </summary>
		/// <returns></returns>
		private List<EStandardType> GetCompositeStandardTypes()
		{
			// Collects one entry per supported component slot: two for OVERPRINT, three for
			// GRAYSOLID and GRAYTINT. Each entry is read through the component's own StandardType
			// getter, which for the SOLID components built by the factories returns their stored
			// value.
			List<EStandardType> standardTypes = new List<EStandardType>(3);
			if(SupportsColor1)
			{
				standardTypes.Add(Color1.StandardType);
			}
			if(SupportsColor2)
			{
				standardTypes.Add(Color2.StandardType);
			}
			if(SupportsColor3)
			{
				standardTypes.Add(Color3.StandardType);
			}
			return standardTypes;
		}

		/// <summary>
		/// Return true if this target color is a combination of more than one solid ink.
		/// Grayscale Solid, Gray Tint, Overprint, and Overprint Tint are the only patches that return true.
		/// </summary>
		/// <returns></returns>
		private bool IsComposedOfMultipleSolidInks()
		{
			// Drives the StandardType getter. TINT is not in this set, so a tint reports its own
			// stored standard type rather than that of its single component.
			return (ColorType == ColorBar.EPatchType.GRAYSOLID
				|| ColorType == ColorBar.EPatchType.GRAYTINT
				|| ColorType == ColorBar.EPatchType.OVERPRINT
				|| ColorType == ColorBar.EPatchType.OVERPRINTTINT);
		}

		/// <summary>
		/// Returns the ColorGroupName for this TargetColor.
		/// Calls get_ColorGroupName internally.
		/// </summary>
		/// <returns></returns>
		public string GetColorGroupName()
		{
			// Method form of the ColorGroupName property, used by NameAndColorsEqual.
			return ColorGroupName;
		}

		/// <summary>
		/// Returns the Name for this TargetColor.
		/// Calls get_ColorName internally.
		/// </summary>
		/// <returns></returns>
		public string GetColorName()
		{
			// Method form of the ColorName property, used by NameAndColorsEqual.
			return ColorName;
		}

		/// <summary>
		/// Returns the "display color" for this TargetColor.
		/// It is intended that you can call this function to pass to your favorite call to
		/// Graphics.FillRectangle(system Color)
		/// </summary>
		/// <returns></returns>
		public Color GetColor()
		{
			// Combines this patch with a default paper built from its own illuminant/observer and
			// density status, lets ColorCombiner pick the best ColorData for display, and converts
			// that with ColorUtility.GetDisplayColor. Composite patches therefore need Color1 with
			// data attached, and PAPER and SOLID need their own ColorData.
			return ColorUtility.GetDisplayColor(new ColorCombiner(this, CreateDefaultPaper(false), GetIllumObs(), GetDensityStatus()).GetBestColorColorData());
		}

		/// <summary>
		/// Returns less than 0 if this color comes before the given obj alphabetically, 0 if it is the equal to it, and more than 0 if it comes after it alphabetically.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			// Null and non-TargetColor arguments throw rather than ordering, so this only compares
			// TargetColors with each other.
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			TargetColor tc;

			if ((tc = obj as TargetColor) == null)
			{
				throw new ArgumentException("Object is not a TargetColor.");
			}

			// Ordering uses name and group concatenated, compared with string.CompareTo, which is
			// culture-sensitive. Example: name a with group z gives az, which sorts before za from
			// name z with group a. With no separator, name ab with group c and name a with group
			// bc both become abc and compare as 0.
			string strFirst = ColorName + ColorGroupName;
			string strSecond = tc.ColorName + tc.ColorGroupName;

			return strFirst.CompareTo(strSecond);
		}

		/// <summary>
		/// Set Density Response based on the Default Paper Color and the combination of <c>this</c> <c>TargetColor</c>
		/// </summary>
		private void SetDeterminedDensityResponse()
		{
			// Called by the factories only after ColorData or Color1 is in place, because the
			// paper's illuminant/observer and density status come from there. The ColorData of
			// this patch combined over that paper is what ColorLibIIIEx classifies into the
			// density response.
			TargetColor paperTargetColor = CreateDefaultPaper(false);
			ColorData cd = GetCombinedColor(paperTargetColor);
			DensityResponse = ColorLibIIIEx.DetermineDensityResponse(cd);
		}

		/// <summary>
		/// Create Default Paper TargetColor based on the <c>TargetColor</c><see cref="ColorData"/>
		/// </summary>
		/// <param name="bIsHandheldSpectroEye"></param>
		/// <returns>New Paper <c>TargetColor</c></returns>
		public virtual TargetColor CreateDefaultPaper(bool bIsHandheldSpectroEye)
		{
			// Builds the default paper from this patch's illuminant/observer and density status,
			// so it requires the ColorData those are read from (this patch's own, or Color1's for
			// composites) to be present.
			return CreateDefaultPaper(GetIllumObs(), GetDensityStatus());
		}

		/// <summary>
		/// Create a new <c>ColorData</c> based on combining <c>this</c> <c>TargetColorData</c> and the Default Paper
		/// </summary>
		/// <param name="bIsHandheldSpectroEye"></param>
		/// <returns>new <c>ColorData</c></returns>
		public virtual ColorData GetCombinedColorWithDefaultPaper(bool bIsHandheldSpectroEye)
		{
			// Convenience form of GetCombinedColor with a newly built default paper.
			return GetCombinedColor(CreateDefaultPaper(bIsHandheldSpectroEye));
		}

		/// <summary>
		/// Create a new <c>ColorData</c> based on combining <c>this</c> <c>TargetColorData</c> and the specified paper.
		/// </summary>
		/// <param name="paperColor"></param>
		/// <returns>new <c>ColorData</c></returns>
		public virtual ColorData GetCombinedColor(TargetColor paperColor)
		{
			// ColorCombiner receives this patch, the paper, and this patch's illuminant/observer
			// and density status; testGetCombinedColor checks that the result equals one from a
			// directly built combiner given DUAL and T.
			return new ColorCombiner(this, paperColor, GetIllumObs(), GetDensityStatus()).GetCombinedColorData();
		}

		//this function returns a list of valid attributes of a particular type of color
		public virtual EAttributeType[] GetValidAttributeTypes(IValidPrintContrast validPrintContrast, EStandardType jobStandardType)
		{
			// Passes DELTA_E_NOT_SPECIFIED, so each type whose list includes delta E attributes
			// gets all four variants.
			return GetValidAttributeTypes(EDeltaECalculation.DELTA_E_NOT_SPECIFIED, validPrintContrast, jobStandardType);
		}

		public EAttributeType[] GetValidAttributeTypes(EDeltaECalculation eDeltaECalculation, IValidPrintContrast validPrintContrast, EStandardType jobStandardType)
		{
			// Builds the list per patch type. With all four delta E variants the counts are: SOLID
			// 10, GRAYSOLID 10, PAPER 9, OVERPRINT 11, and GRAYTINT 11, or 13 in a G7 job for a G7
			// gray balance patch. A specific delta E calculation adds one entry instead of four,
			// three fewer. TINT has no delta E and lists 2 to 4 entries. A type with no case gives
			// an empty array.
			ArrayList arrList = new ArrayList();
			switch (ColorType)
			{
				case ColorBar.EPatchType.SOLID:
					arrList.Add(EAttributeType.ATTRIBUTE_DENSITY);
					arrList.Add(EAttributeType.ATTRIBUTE_HUE_ERROR);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAYNESS);
					AddValidDeltaECalculationsToList(eDeltaECalculation, ref arrList);
					arrList.Add(EAttributeType.ATTRIBUTE_L);
					arrList.Add(EAttributeType.ATTRIBUTE_A);
					arrList.Add(EAttributeType.ATTRIBUTE_B);
					break;

				case ColorBar.EPatchType.TINT:
					arrList.Add(EAttributeType.ATTRIBUTE_DENSITY);
					arrList.Add(EAttributeType.ATTRIBUTE_DOT_GAIN);
					// Print contrast is offered only when the supplied checker accepts the tint
					// percentage; the test mock accepts only 75, so a 50 percent tint lists two
					// attributes and a 75 percent tint three.
					if (validPrintContrast.IsValidPrintContrast(TintPercent1))
					{
						arrList.Add(EAttributeType.ATTRIBUTE_PRINT_CONTRAST);
					}
					// The G7 neutral tint attribute depends only on G7Utility's view of this
					// patch, not on the job's standard type; the tint tests expect it to be absent
					// for their patches.
					if (G7Utility.IsValidNeutralTintPatch(this))
					{
						arrList.Add(EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY);
					}
					break;

				case ColorBar.EPatchType.PAPER:
					arrList.Add(EAttributeType.ATTRIBUTE_DENSITY);
					arrList.Add(EAttributeType.ATTRIBUTE_BRIGHTNESS);
					AddValidDeltaECalculationsToList(eDeltaECalculation, ref arrList);
					arrList.Add(EAttributeType.ATTRIBUTE_L);
					arrList.Add(EAttributeType.ATTRIBUTE_A);
					arrList.Add(EAttributeType.ATTRIBUTE_B);
					break;

				case ColorBar.EPatchType.OVERPRINT:
					arrList.Add(EAttributeType.ATTRIBUTE_DENSITY);
					arrList.Add(EAttributeType.ATTRIBUTE_HUE_ERROR);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAYNESS);
					arrList.Add(EAttributeType.ATTRIBUTE_TRAPPING);
					AddValidDeltaECalculationsToList(eDeltaECalculation, ref arrList);
					arrList.Add(EAttributeType.ATTRIBUTE_L);
					arrList.Add(EAttributeType.ATTRIBUTE_A);
					arrList.Add(EAttributeType.ATTRIBUTE_B);
					break;

				case ColorBar.EPatchType.GRAYSOLID:
					arrList.Add(EAttributeType.ATTRIBUTE_DENSITY);
					arrList.Add(EAttributeType.ATTRIBUTE_HUE_ERROR);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAYNESS);
					AddValidDeltaECalculationsToList(eDeltaECalculation, ref arrList);
					arrList.Add(EAttributeType.ATTRIBUTE_L);
					arrList.Add(EAttributeType.ATTRIBUTE_A);
					arrList.Add(EAttributeType.ATTRIBUTE_B);
					break;

				case ColorBar.EPatchType.GRAYTINT:
					arrList.Add(EAttributeType.ATTRIBUTE_GRAY_BALANCE);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2);
					arrList.Add(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3);
					AddValidDeltaECalculationsToList(eDeltaECalculation, ref arrList);
					arrList.Add(EAttributeType.ATTRIBUTE_L);
					arrList.Add(EAttributeType.ATTRIBUTE_A);
					arrList.Add(EAttributeType.ATTRIBUTE_B);

					// Both G7 attributes need a G7 job and a patch that G7Utility recognises. The
					// tests expect gray balances at 50/40/40, 75/66/66 and 25/19/19 to qualify,
					// giving 13 entries in a G7 job and 11 in a job with no standard.
					if (jobStandardType == EStandardType.G7 && IsG7GrayBalancePatch())
					{
						arrList.Add(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY);
						arrList.Add(EAttributeType.ATTRIBUTE_G7_DELTAE_AB);
					}
					break;
			}

			// ArrayList.ToArray with a Type argument returns an Array whose elements are
			// EAttributeType, which the cast turns into the typed array.
			return ((EAttributeType[])arrList.ToArray(typeof(EAttributeType)));
		}

		private bool IsG7GrayBalancePatch()
		{
			// Any one of the three G7Utility checks qualifies the patch; evaluation stops at the
			// first that returns true.
			return (G7Utility.IsGrayBalanceHighlightRange(this) || G7Utility.IsGrayBalanceShadowContrast(this) || G7Utility.IsGrayBalanceHighlightContrast(this));
		}

		private static void AddValidDeltaECalculationsToList(EDeltaECalculation eDeltaECalculation, ref ArrayList arrList)
		{
			// Not specified adds all four delta E attributes in a fixed order; a specific
			// calculation adds exactly the one attribute AttributeTracker maps it to.
			if (eDeltaECalculation == EDeltaECalculation.DELTA_E_NOT_SPECIFIED)
			{
				arrList.Add(EAttributeType.ATTRIBUTE_DELTAE_CIE2000);
				arrList.Add(EAttributeType.ATTRIBUTE_DELTAE_CIE94);
				arrList.Add(EAttributeType.ATTRIBUTE_DELTAE_CMC);
				arrList.Add(EAttributeType.ATTRIBUTE_DELTAE_LAB);
			}
			else
			{
				arrList.Add(AttributeTracker.GetAttributeTypeForDeltaECalculation(eDeltaECalculation));
			}
		}

		/// <summary>
		/// Sets the backing field for this TargetColor's ColorData.
		/// </summary>
		/// <param name="cd"></param>
		private void SetColorData(ColorData cd)
		{
			// Factories use this rather than the ColorData property so null data fails at
			// creation. It does not check the patch type, unlike the property.
			if (cd == null)
			{
				throw new ArgumentNullException("cd");
			}
			m_colorData = cd;
		}

		/// <summary>
		/// Returns the illuminant/observer of this TargetColor's <c>ColorData</c>,
		/// or of Color1's <c>ColorData</c> for Tints and Overprints.
		/// </summary>
		/// <returns></returns>
		private EIllumObs GetIllumObs()
		{
			// PAPER and SOLID read their own data; every other constructible type reads Color1's,
			// so composite patches need Color1 attached with data. For a gray balance of cyan,
			// magenta and yellow in that order only the cyan data's illuminant/observer counts.
			if (ColorType == ColorBar.EPatchType.SOLID
				|| ColorType == ColorBar.EPatchType.PAPER)
			{
				return ColorData.GetIllumOBS();
			}
			return Color1.ColorData.GetIllumOBS();
		}

		/// <summary>
		/// Returns the density status of this TargetColor's <c>ColorData</c>,
		/// or of Color1's <c>ColorData</c> for Tints and Overprints.
		/// </summary>
		/// <returns></returns>
		private EDensityStatus GetDensityStatus()
		{
			// Same rule as GetIllumObs: the patch's own data for PAPER and SOLID, otherwise
			// Color1's data.
			if (ColorType == ColorBar.EPatchType.SOLID
				|| ColorType == ColorBar.EPatchType.PAPER)
			{
				return ColorData.GetDensityStatus();
			}
			return Color1.ColorData.GetDensityStatus();
		}

		/// <summary>
		/// Sets the TargetColor for a given patch number.
		/// Legal values for patch number are 1, 2 and 3.
		/// </summary>
		/// <param name="tc"></param>
		/// <param name="iTargetColorNumber"></param>
		private void SetTargetColor(TargetColor tc, int iTargetColorNumber)
		{
			// Null is rejected before the slot is chosen. Valid slots are 1 to 3, and 0 or 4 throw
			// ArgumentException. Nothing here ties the slot to the patch type, so the factories
			// keep the two consistent.
			if (tc == null)
			{
				throw new ArgumentNullException("tc");
			}
			switch (iTargetColorNumber)
			{
				case 1:
					m_color1 = tc;
					break;
				case 2:
					m_color2 = tc;
					break;
				case 3:
					m_color3 = tc;
					break;
				default:
					throw new ArgumentException(string.Format("Invalid Target Color number [{0}].", iTargetColorNumber));
			}
		}

		/// <summary>
		/// Sets the Tint value for a given patch number.
		/// legal values for patch number are 1, 2 and 3.
		/// Legal values for Tints are in the range of 0 to 100 inclusive.
		/// </summary>
		/// <param name="iTint"></param>
		/// <param name="iTintNumber"></param>
		private void SetTint(int iTint, int iTintNumber)
		{
			// The range check runs before the slot is chosen, so an out-of-range value throws
			// without changing any slot: 0 and 100 are accepted, -1 and 101 are not. Slot numbers
			// outside 1 to 3 also throw ArgumentException. The patch type is not checked.
			if (iTint < 0 || iTint > 100)
			{
				throw new ArgumentException(string.Format("Invalid Tint percent [{0}].", iTint));
			}
			switch (iTintNumber)
			{
				case 1:
					m_iPercent1 = iTint;
					break;
				case 2:
					m_iPercent2 = iTint;
					break;
				case 3:
					m_iPercent3 = iTint;
					break;
				default:
					throw new ArgumentException(string.Format("Invalid Tint number [{0}].", iTintNumber));
			}
		}

		/// <summary>
		/// Provides an implementation for Equals to determine if two target colors are equal.  
		/// If anything differs then the two objects are considered to NOT be equal.
		/// </summary>
		/// <param name="obj">the other target color to check against</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Every field is compared and the results combined with the non-short-circuit &, so
			// all comparisons run. Components are compared recursively through their own Equals,
			// and ColorData through ColorData.Equals. Standard type is read through the property,
			// so two composites with different stored values but matching component types compare
			// equal.
			bool bEqual = true;

			TargetColor tc = obj as TargetColor;
			if (tc == null)
			{
				return false;
			}

			bEqual = bEqual & (m_strColorName.Equals(tc.m_strColorName));
			bEqual = bEqual & (m_strColorGroupName.Equals(tc.m_strColorGroupName));
			bEqual = bEqual & (m_colorType.Equals(tc.m_colorType));
			bEqual = bEqual & (m_eDensityResponse.Equals(tc.m_eDensityResponse));
			bEqual = bEqual & ((m_colorData == null) ? tc.m_colorData == null : m_colorData.Equals(tc.m_colorData));
			bEqual = bEqual & ((m_color1 == null) ? tc.m_color1 == null : m_color1.Equals(tc.m_color1));
			bEqual = bEqual & ((m_color2 == null) ? tc.m_color2 == null : m_color2.Equals(tc.m_color2));
			bEqual = bEqual & ((m_color3 == null) ? tc.m_color3 == null : m_color3.Equals(tc.m_color3));
			bEqual = bEqual & (m_iPercent1 == tc.m_iPercent1);
			bEqual = bEqual & (m_iPercent2 == tc.m_iPercent2);
			bEqual = bEqual & (m_iPercent3 == tc.m_iPercent3);
			bEqual = bEqual & (StandardType == tc.StandardType);

			return bEqual;
		}

		/// <summary>
		/// Provides an implementation for ToString() that shows the color name and group name.
		/// </summary>
		/// <returns>a string representation of the TargetColor.</returns>
		public override string ToString()
		{
			// Shows only the two names, so patches with the same names but different types or data
			// print identically.
			return ("TargetColor[" + m_strColorName + "][" + m_strColorGroupName + "]");
		}

		/// <summary>
		/// Returns true if the name and the solid inks of the passed in color bar are equivalent
		/// </summary>
		/// <param name="target"></param>
		public virtual bool NameAndColorsEqual(TargetColor target)
		{
			// Names are compared by value, but components by reference identity, so two patches
			// holding equal but distinct component objects are not equal here. Once both names
			// match, the Color1 to Color3 getters run on both sides, so both patches need a type
			// that supports all three slots or InvalidColorTypeException is thrown.
			return target != null && 
				GetColorName() == target.GetColorName() &&
				GetColorGroupName() == target.GetColorGroupName() &&
				Color1 == target.Color1 &&
				Color2 == target.Color2 &&
				Color3 == target.Color3;
		}

		#endregion  /* Member Functions */

		#region Test Classes


		/// <summary>
		/// Nested inside TargetColor so it can call the private constructor and helpers and write
		/// private fields directly, which lets tests force patch types and states the constructor
		/// and factories would not produce.
		/// </summary>
		[TestFixture]
		public class TargetColorTest
		{
			private TargetColor m_tc;
			private TargetColor m_tcPaper;
			private ColorData m_PaperColor;
			private IValidPrintContrast m_validPrintContrast;

			[SetUp]
			public void SetUp()
			{
				// Recreated before each test: a mock print-contrast checker, a default paper under
				// DUAL and T, and a bare SOLID with no ColorData that individual tests mutate
				// freely.
				m_validPrintContrast = new ValidPrintContrastMock();
				m_tcPaper = TargetColor.CreateDefaultPaper(EIllumObs.DUAL, EDensityStatus.T);
				m_PaperColor = m_tcPaper.ColorData;

				m_tc = new TargetColor("chocula", "count", ColorBar.EPatchType.SOLID);
			}

			[Test]
			public void test_Equals_Standard()
			{
				// Two solids built from separately created ColorData, so equality rests on
				// ColorData.Equals; changing only the standard type on one side must then break
				// it.
				TargetColor tc1 = TargetColor.CreateSolid("Easy", "E", new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T));
				tc1.StandardType = EStandardType.G7;
				TargetColor tc2 = TargetColor.CreateSolid("Easy", "E", new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T));
				tc2.StandardType = EStandardType.G7;
				Assert.AreEqual(tc1, tc2);

				tc1.StandardType = EStandardType.NONE;
				Assert.AreNotEqual(tc1, tc2);
			}

			[Test]
			public void test_IsStandard()
			{
				ColorData cd = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// CreateSolid leaves the standard NONE. A SOLID is single-ink, so the setter takes
				// effect directly on the getter and on IsStandard.
				TargetColor tc = TargetColor.CreateSolid("Easy", "E", cd);
				Assert.IsFalse(tc.IsStandard);
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				tc.StandardType = EStandardType.G7;
				Assert.IsTrue(tc.IsStandard);
				Assert.AreEqual(EStandardType.G7, tc.StandardType);
			}

			[Test]
			public void test_NameAndColorsEqual()
			{
				// The component objects serve only as identities, so their types and missing data
				// do not matter here. The object initializer below writes private fields, which is
				// allowed because the fixture is nested in TargetColor.
				TargetColor color1 = new TargetColor("color1", "group1", ColorBar.EPatchType.SOLID);
				TargetColor color2 = new TargetColor("color2", "group2", ColorBar.EPatchType.OVERPRINT);
				TargetColor color3 = new TargetColor("color3", "group3", ColorBar.EPatchType.OVERPRINT);

				TargetColor colorApple = new TargetColor("name", "group", ColorBar.EPatchType.GRAYTINT);
				colorApple.m_color1 = color1;
				colorApple.m_color2 = color2;
				colorApple.m_color3 = color3;

				TargetColor colorOrange = new TargetColor("name", "group", ColorBar.EPatchType.GRAYTINT){m_color1 = color1, m_color2 = color2, m_color3 = color3};
				Assert.IsTrue(colorOrange.NameAndColorsEqual(colorApple));

				// Each step changes one slot or name and expects false, and the next step restores
				// it; the last two steps cover the name and group comparisons.
				colorApple.m_color3 = color2;
				Assert.IsFalse(colorOrange.NameAndColorsEqual(colorApple));

				colorApple.m_color3 = color3;
				colorApple.m_color2 = color3;
				Assert.IsFalse(colorOrange.NameAndColorsEqual(colorApple));

				colorApple.m_color1 = color3;
				colorApple.m_color2 = color2;
				Assert.IsFalse(colorOrange.NameAndColorsEqual(colorApple));

				colorApple.m_color1 = color1;
				colorApple.m_strColorName = "notname";
				Assert.IsFalse(colorOrange.NameAndColorsEqual(colorApple));

				colorApple.m_strColorName = "name";
				colorApple.m_strColorGroupName = "notGroup";
				Assert.IsFalse(colorOrange.NameAndColorsEqual(colorApple));
			}

			[Test]
			public void test_SupportsTintPercent1()
			{
				// Writes m_colorType directly to run SupportsTintPercent1 over every enum value,
				// including the ones the constructor rejects.
				int iTest = 7;
				m_tc.m_iPercent1 = iTest;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsTrue(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.MAGIC;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.MAX;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.NOT_USED;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINTTINT;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent1);
			}

			[Test]
			public void test_SupportsTintPercent2()
			{
				// Same sweep for the second slot; only GRAYTINT passes.
				int iTest = 7;
				m_tc.m_iPercent2 = iTest;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.MAGIC;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.MAX;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.NOT_USED;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINTTINT;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent2);
			}

			[Test]
			public void test_SupportsTintPercent3()
			{
				// Same sweep for the third slot; only GRAYTINT passes.
				int iTest = 7;
				m_tc.m_iPercent3 = iTest;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.MAGIC;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.MAX;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.NOT_USED;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINTTINT;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsTintPercent3);
			}

			[Test]
			public void testColor1_badType()
			{
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				// The component is stored before the type changes, showing that the guard throws
				// even when the field holds a value.
				m_tc.m_color1 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsColor1);
				try
				{
					sColor = m_tc.Color1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsColor1);
				try
				{
					sColor = m_tc.Color1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testColor1_goodType()
			{
				// AreSame confirms the getter returns the stored reference for each of the four
				// supporting types.
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				m_tc.m_color1 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsTrue(m_tc.SupportsColor1);
				Assert.AreSame(sColor, m_tc.Color1);
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsTrue(m_tc.SupportsColor1);
				Assert.AreSame(sColor, m_tc.Color1);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsColor1);
				Assert.AreSame(sColor, m_tc.Color1);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsTrue(m_tc.SupportsColor1);
				Assert.AreSame(sColor, m_tc.Color1);
			}

			[Test]
			public void testColor2_badType()
			{
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				// TINT is included because it has a first component but no second.
				m_tc.m_color2 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsColor2);
				try
				{
					sColor = m_tc.Color2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsFalse(m_tc.SupportsColor2);
				try
				{
					sColor = m_tc.Color2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsColor2);
				try
				{
					sColor = m_tc.Color2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testColor2_goodType()
			{
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				m_tc.m_color2 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsTrue(m_tc.SupportsColor2);
				Assert.AreSame(sColor, m_tc.Color2);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsColor2);
				Assert.AreSame(sColor, m_tc.Color2);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsTrue(m_tc.SupportsColor2);
				Assert.AreSame(sColor, m_tc.Color2);
			}

			[Test]
			public void testColor3_badType()
			{
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				// OVERPRINT and TINT must also be rejected for the third slot.
				m_tc.m_color3 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				Assert.IsFalse(m_tc.SupportsColor3);
				try
				{
					sColor = m_tc.Color3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				Assert.IsFalse(m_tc.SupportsColor3);
				try
				{
					sColor = m_tc.Color3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.IsFalse(m_tc.SupportsColor3);
				try
				{
					sColor = m_tc.Color3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.IsFalse(m_tc.SupportsColor3);
				try
				{
					sColor = m_tc.Color3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testColor3_goodType()
			{
				TargetColor sColor = new TargetColor("nick", "nolte", ColorBar.EPatchType.SOLID);
				m_tc.m_color3 = sColor;

				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.IsTrue(m_tc.SupportsColor3);
				Assert.AreSame(sColor, m_tc.Color3);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				Assert.IsTrue(m_tc.SupportsColor3);
				Assert.AreSame(sColor, m_tc.Color3);
			}

			[Test]
			public void testColorData_badType()
			{
				ColorData cd = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				// For each composite type both the getter and the setter must throw.
				m_tc.m_colorData = cd;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				try
				{
					cd = m_tc.ColorData;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				try
				{
					m_tc.ColorData = cd;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				try
				{
					cd = m_tc.ColorData;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				try
				{
					m_tc.ColorData = cd;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				try
				{
					cd = m_tc.ColorData;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				try
				{
					m_tc.ColorData = cd;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }

				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				try
				{
					cd = m_tc.ColorData;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				try
				{
					m_tc.ColorData = cd;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testColorData_goodType()
			{
				// m_tc starts as SOLID, so the setter is allowed; after switching to PAPER the
				// same reference must come back.
				ColorData cd = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				m_tc.ColorData = cd;
				Assert.AreSame(cd, m_tc.ColorData);
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				Assert.AreSame(cd, m_tc.ColorData);
			}

			[Test]
			public void testColorGroupName()
			{
				// Checks the constructor value, the null rejection, and that the setter writes the
				// backing field.
				Assert.AreEqual("count", m_tc.ColorGroupName);
				try
				{
					m_tc.ColorGroupName = null;
					Assert.Fail("should have thrown");
				}
				catch (ArgumentNullException) { }
				m_tc.ColorGroupName = "chocula";
				Assert.AreEqual("chocula", m_tc.ColorGroupName);
				Assert.AreEqual("chocula", m_tc.m_strColorGroupName);
			}

			[Test]
			public void testColorName()
			{
				Assert.AreEqual("chocula", m_tc.ColorName);
				try
				{
					m_tc.ColorName = null;
					Assert.Fail("should have thrown");
				}
				catch (ArgumentNullException) { }
				m_tc.ColorName = "count";
				Assert.AreEqual("count", m_tc.ColorName);
				Assert.AreEqual("count", m_tc.m_strColorName);
			}

			[Test]
			public void testColorType()
			{
				Assert.AreEqual(ColorBar.EPatchType.SOLID, m_tc.ColorType);
			}

			[Test]
			public void testCompareTo()
			{
				// The concatenations are az and za, so the first comparison is negative, a
				// self-comparison zero and the reverse positive.
				TargetColor tc1 = new TargetColor("a", "z", ColorBar.EPatchType.SOLID);
				TargetColor tc2 = new TargetColor("z", "a", ColorBar.EPatchType.SOLID);

				Assert.IsTrue(tc1.CompareTo(tc2) < 0);
				Assert.IsTrue(tc1.CompareTo(tc1) == 0);
				Assert.IsTrue(tc2.CompareTo(tc1) > 0);
			}

			[Test, ExpectedException(typeof(ArgumentNullException))]
			public void testCompareToNull()
			{
				m_tc.CompareTo(null);
			}

			[Test, ExpectedException(typeof(ArgumentException))]
			public void testCompareToWrongObject()
			{
				// A string fails the as-cast to TargetColor and throws ArgumentException.
				m_tc.CompareTo("C$");
			}

			[Test]
			public void testConstructor()
			{
				// Checks every default the constructor sets, including null components and -1 tint
				// slots.
				TargetColor tc = new TargetColor("judy", "judge", ColorBar.EPatchType.PAPER);
				Assert.AreEqual("judy", tc.m_strColorName);
				Assert.AreEqual("judge", tc.m_strColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.PAPER, tc.m_colorType);
				Assert.IsNull(tc.m_colorData);
				Assert.IsNull(tc.m_color1);
				Assert.IsNull(tc.m_color2);
				Assert.IsNull(tc.m_color3);
				Assert.AreEqual(-1, tc.m_iPercent1);
				Assert.AreEqual(-1, tc.m_iPercent2);
				Assert.AreEqual(-1, tc.m_iPercent3);
			}

			[Test, ExpectedException(typeof(InvalidColorTypeException))]
			public void testConstructorBadType()
			{
				// MAGIC is one of the four types IsValidColorType rejects.
				new TargetColor("Never", "SaidIt", ColorBar.EPatchType.MAGIC);
			}

			[Test, ExpectedException(typeof(ArgumentNullException))]
			public void testConstructorNullColorGroupName()
			{
				// A null group name reaches the ColorGroupName setter and throws.
				new TargetColor("Never", null, ColorBar.EPatchType.SOLID);
			}

			[Test, ExpectedException(typeof(ArgumentNullException))]
			public void testConstructorNullColorName()
			{
				// A null color name reaches the ColorName setter and throws.
				new TargetColor(null, "SaidIt", ColorBar.EPatchType.SOLID);
			}

			[Test]
			public void testCreate3ColorOverprint()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Explicit responses are stored unchanged on the whole and on each component, and
				// each component keeps the exact ColorData object passed in.
				TargetColor tc = TargetColor.Create3ColorOverprint("ColorGroupName", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, EDensityResponse.DENSITY_RESPONSE_I);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }), tc.ColorName);
				Assert.AreEqual("ColorGroupName", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYSOLID, tc.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc1.DensityResponse);
				Assert.AreSame(c1, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc2.DensityResponse);
				Assert.AreSame(c2, tc2.ColorData);
				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc3.DensityResponse);
				Assert.AreSame(c3, tc3.ColorData);
			}

			/// <summary>
			/// Three fixed ColorData fixtures of 31 values each under DUAL and T, used by tests
			/// where a density response must be derived; the expected responses rest on how
			/// ColorLibIIIEx classifies them.
			/// </summary>
			readonly ColorData m_YellowColor = new ColorData(new double[]{3.63, 3.34, 3.33, 3.46, 3.73, 4.65, 5.56, 8.74, 13.44, 27.42, 48.03, 63.89, 73.97, 77.26, 77.08, 76.58, 76.15, 76.47, 76.99, 77.32, 77.71, 78.41, 78.98, 78.88, 78.66, 78.7, 78.98, 79.76, 80.57, 80.99, 81.14}, EIllumObs.DUAL, EDensityStatus.T);
			readonly ColorData m_MagentaColor = new ColorData(new double[]{21.44, 28.24, 33.52, 33.63, 30.99, 24.85, 21.43, 16.39, 12.89, 10.5, 8.43, 6.34, 4.85, 4.56, 4.57, 4.14, 4.59, 7.07, 13.45, 28.17, 44.69, 57.83, 67.86, 72.37, 74.21, 75.34, 75.96, 77.17, 78.27, 78.93, 79.26}, EIllumObs.DUAL, EDensityStatus.T);
			readonly ColorData m_CyanColor = new ColorData(new double[]{24.7, 35.45, 45.69, 55.35, 60.93, 65.6, 66.16, 66.61, 65.27, 64.66, 61.21, 56.48, 50.04, 41.48, 32.46, 23.87, 16.7, 12.84, 10.66, 9.11, 8.24, 7.77, 7.65, 7.71, 8.05, 8.9, 9.7, 9.91, 9.75, 9.29, 8.5}, EIllumObs.DUAL, EDensityStatus.T);

			[Test]
			public void testCreate3ColorOverprintWithoutDensityResponses()
			{
				TargetColor tc = TargetColor.Create3ColorOverprint("ColorGroupName", "Fresh", "Prince", m_YellowColor, "Jazzy", "Jeff", m_MagentaColor, "Carlton", "Banks", m_CyanColor);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }), tc.ColorName);
				Assert.AreEqual("ColorGroupName", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYSOLID, tc.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc.DensityResponse);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc1.DensityResponse);
				Assert.AreSame(m_YellowColor, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc2.DensityResponse);
				Assert.AreSame(m_MagentaColor, tc2.ColorData);
				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc3.DensityResponse);
				Assert.AreSame(m_CyanColor, tc3.ColorData);
			}

			[Test]
			public void testCreateDefaultPaper()
			{
				// Compared with AreEqual rather than AreSame, so the factory's data only has to
				// equal what a fresh call to ATSIIConstants returns.
				ColorData cd = ATSIIConstants.GetDefaultPaperColorData(EIllumObs.DUAL, EDensityStatus.T);
				TargetColor tc = TargetColor.CreateDefaultPaper(EIllumObs.DUAL, EDensityStatus.T);

				Assert.AreEqual("Paper", tc.ColorName);
				Assert.AreEqual("DefaultPaperLibrary", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.PAPER, tc.ColorType);
				Assert.AreEqual(cd, tc.ColorData);
			}

			[Test]
			public void testCreateGrayBalance()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Checks the name with percentages, the GRAYTINT type, the three tint percentages,
				// and each component's explicit response and data object.
				TargetColor tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }, new int[] { 75, 20, 5 }), tc.ColorName);
				Assert.AreEqual("Banks", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYTINT, tc.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				Assert.AreEqual(75, tc.TintPercent1);
				Assert.AreEqual(20, tc.TintPercent2);
				Assert.AreEqual(5, tc.TintPercent3);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc1.DensityResponse);
				Assert.AreSame(c1, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc2.DensityResponse);
				Assert.AreSame(c2, tc2.ColorData);
				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc3.DensityResponse);
				Assert.AreSame(c3, tc3.ColorData);
			}

			[Test]
			public void test_StandardTypes()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Walks the StandardType rules: a composite reports its components' common type
				// and its own setter does not change that, a mixed set reports NONE until the odd
				// component changes, and SOLID, PAPER and TINT return whatever was last set.
				TargetColor tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.G7, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, EStandardType.G7, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I, EStandardType.G7);

				Assert.AreEqual(EStandardType.G7, tc.StandardType);
				tc.StandardType = EStandardType.ISO;
				Assert.AreEqual(EStandardType.G7, tc.StandardType);

				tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.ISO, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, EStandardType.ISO, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I, EStandardType.ISO);
				Assert.AreEqual(EStandardType.ISO, tc.StandardType);

				tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.NONE, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, EStandardType.NONE, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I, EStandardType.NONE);
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.ISO, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, EStandardType.ISO, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I, EStandardType.NONE);
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				// The getter recomputes on every read, so changing only Color3 to ISO makes the
				// whole gray balance report ISO.
				tc.Color3.StandardType = EStandardType.ISO;
				Assert.AreEqual(EStandardType.ISO, tc.StandardType);

				tc = TargetColor.CreateSolid("Name", "Group", c1, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.ISO);
				Assert.AreEqual(EStandardType.ISO, tc.StandardType);
				tc.StandardType = EStandardType.G7;
				Assert.AreEqual(EStandardType.G7, tc.StandardType);
				tc.StandardType = EStandardType.NONE;
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				tc = TargetColor.CreatePaper("Paper", "the paper group", c1, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.G7);
				Assert.AreEqual(EStandardType.G7, tc.StandardType);
				tc.StandardType = EStandardType.ISO;
				Assert.AreEqual(EStandardType.ISO, tc.StandardType);
				tc.StandardType = EStandardType.NONE;
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				tc = TargetColor.CreateTint("Color Name", "group stuff", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.ISO);
				Assert.AreEqual(EStandardType.ISO, tc.StandardType);
				tc.StandardType = EStandardType.G7;
				Assert.AreEqual(EStandardType.G7, tc.StandardType);
				tc.StandardType = EStandardType.NONE;
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);
			}

			[Test]
			public void testCreateGrayBalance_WithStandardTypes()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Component types G7, NONE, G7 make the gray balance report NONE while each
				// component keeps its own value.
				TargetColor tc = TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, EStandardType.G7, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, EStandardType.NONE, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I, EStandardType.G7);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }, new int[] { 75, 20, 5 }), tc.ColorName);
				Assert.AreEqual("Banks", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYTINT, tc.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				Assert.AreEqual(75, tc.TintPercent1);
				Assert.AreEqual(20, tc.TintPercent2);
				Assert.AreEqual(5, tc.TintPercent3);
				Assert.AreEqual(EStandardType.NONE, tc.StandardType);

				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc1.DensityResponse);
				Assert.AreSame(c1, tc1.ColorData);
				Assert.AreEqual(EStandardType.G7, tc1.StandardType);

				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc2.DensityResponse);
				Assert.AreSame(c2, tc2.ColorData);
				Assert.AreEqual(EStandardType.NONE, tc2.StandardType);

				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc3.DensityResponse);
				Assert.AreSame(c3, tc3.ColorData);
				Assert.AreEqual(EStandardType.G7, tc3.StandardType);
			}

			[Test]
			public void testCreateGrayBalanceWithoutDensityResponses()
			{
				// The gray balance's own response is NOT_SPECIFIED because this overload derives
				// responses only for the components.
				TargetColor tc = TargetColor.CreateGrayBalance("Banks", "Fresh", "Prince", m_MagentaColor, 75, "Jazzy", "Jeff", m_CyanColor, 20, "Carlton", "Banks", m_YellowColor, 5);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }, new int[] { 75, 20, 5 }), tc.ColorName);
				Assert.AreEqual("Banks", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYTINT, tc.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc.DensityResponse);
				Assert.AreEqual(75, tc.TintPercent1);
				Assert.AreEqual(20, tc.TintPercent2);
				Assert.AreEqual(5, tc.TintPercent3);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc1.DensityResponse);
				Assert.AreSame(m_MagentaColor, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc2.DensityResponse);
				Assert.AreSame(m_CyanColor, tc2.ColorData);
				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc3.DensityResponse);
				Assert.AreSame(m_YellowColor, tc3.ColorData);
			}

			[Test]
			public void testCreateGrayBalanceWithoutDensityResponses_withStandardTypes()
			{
				// Standard types are set on components only, while responses are derived per
				// component and the top level stays NOT_SPECIFIED.
				TargetColor tc = TargetColor.CreateGrayBalance("Banks", "Fresh", "Prince", m_MagentaColor, 75, EStandardType.NONE, "Jazzy", "Jeff", m_CyanColor, 20, EStandardType.G7, "Carlton", "Banks", m_YellowColor, 5, EStandardType.G7);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy", "Carlton" }, new int[] { 75, 20, 5 }), tc.ColorName);
				Assert.AreEqual("Banks", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.GRAYTINT, tc.ColorType);
				// null means you are to set it later
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc.DensityResponse);
				Assert.AreEqual(75, tc.TintPercent1);
				Assert.AreEqual(20, tc.TintPercent2);
				Assert.AreEqual(5, tc.TintPercent3);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc1.DensityResponse);
				Assert.AreSame(m_MagentaColor, tc1.ColorData);
				Assert.AreEqual(EStandardType.NONE, tc1.StandardType);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc2.DensityResponse);
				Assert.AreSame(m_CyanColor, tc2.ColorData);
				Assert.AreEqual(EStandardType.G7, tc2.StandardType);
				TargetColor tc3 = tc.Color3;
				Assert.AreEqual("Carlton", tc3.ColorName);
				Assert.AreEqual("Banks", tc3.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc3.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc3.DensityResponse);
				Assert.AreSame(m_YellowColor, tc3.ColorData);
				Assert.AreEqual(EStandardType.G7, tc3.StandardType);
			}

			[Test]
			public void testCreateOverprint()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Explicit responses go unchanged to the overprint and to each ink.
				TargetColor tc = TargetColor.CreateOverprint("ColorGroupName", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy" }), tc.ColorName);
				Assert.AreEqual("ColorGroupName", tc.ColorGroupName);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				Assert.AreEqual(ColorBar.EPatchType.OVERPRINT, tc.ColorType);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc1.DensityResponse);
				Assert.AreSame(c1, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc2.DensityResponse);
				Assert.AreSame(c2, tc2.ColorData);
			}


			[Test]
			public void testCreateOverprintNoDensityResponse()
			{
				// Derived responses: M for the overprint and its magenta ink, E for the cyan ink.
				TargetColor tc = TargetColor.CreateOverprint("ColorGroupName", "Fresh", "Prince", m_MagentaColor, "Jazzy", "Jeff", m_CyanColor);

				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh", "Jazzy" }), tc.ColorName);
				Assert.AreEqual("ColorGroupName", tc.ColorGroupName);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				Assert.AreEqual(ColorBar.EPatchType.OVERPRINT, tc.ColorType);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc1.DensityResponse);
				Assert.AreSame(m_MagentaColor, tc1.ColorData);
				TargetColor tc2 = tc.Color2;
				Assert.AreEqual("Jazzy", tc2.ColorName);
				Assert.AreEqual("Jeff", tc2.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc2.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc2.DensityResponse);
				Assert.AreSame(m_CyanColor, tc2.ColorData);
			}


			[Test]
			public void testCreatePaper()
			{
				ColorData c = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Only structure and data are checked here; the given response is not asserted.
				TargetColor tc = TargetColor.CreatePaper("Easy", "E", c, EDensityResponse.DENSITY_RESPONSE_M);

				Assert.AreEqual("Easy", tc.ColorName);
				Assert.AreEqual("E", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.PAPER, tc.ColorType);
				Assert.AreSame(c, tc.ColorData);
			}

			[Test]
			public void testCreatePaperNoDensityResponse()
			{
				// The short CreatePaper overload marks the response NOT_SPECIFIED rather than
				// deriving it.
				TargetColor tc = TargetColor.CreatePaper("Easy", "E", m_PaperColor);

				Assert.AreEqual("Easy", tc.ColorName);
				Assert.AreEqual("E", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.PAPER, tc.ColorType);
				Assert.AreSame(m_PaperColor, tc.ColorData);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, tc.DensityResponse);
			}

			[Test]
			public void testCreateSolid()
			{
				ColorData c = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Explicit response and NONE standard; the solid keeps the exact data object.
				TargetColor tc = TargetColor.CreateSolid("Easy", "E", c, EDensityResponse.DENSITY_RESPONSE_M, EStandardType.NONE);

				Assert.AreEqual("Easy", tc.ColorName);
				Assert.AreEqual("E", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc.ColorType);
				Assert.AreSame(c, tc.ColorData);
			}

			[Test]
			public void testCreateSolidNoDensityResponse()
			{
				// The derived response for the yellow fixture is expected to be
				// DENSITY_RESPONSE_I.
				TargetColor tc = TargetColor.CreateSolid("Easy", "E", m_YellowColor);

				Assert.AreEqual("Easy", tc.ColorName);
				Assert.AreEqual("E", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc.ColorType);
				Assert.AreSame(m_YellowColor, tc.ColorData);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_I, tc.DensityResponse);
			}

			[Test]
			public void testCreateTint()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// The single given response appears on both the tint and its solid component.
				TargetColor tc = TargetColor.CreateTint("Fresh", "Prince", c1, 50, EDensityResponse.DENSITY_RESPONSE_E);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh" }, new int[] { 50 }), tc.ColorName);
				Assert.AreEqual("Prince", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.TINT, tc.ColorType);
				Assert.AreEqual(50, tc.TintPercent1);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc.DensityResponse);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, tc1.DensityResponse);
				Assert.AreSame(c1, tc1.ColorData);
			}

			[Test]
			public void testCreateTintNoDensityResponse()
			{
				// Both the tint at 50 percent and its magenta solid derive DENSITY_RESPONSE_M.
				TargetColor tc = TargetColor.CreateTint("Fresh", "Prince", m_MagentaColor, 50);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new string[] { "Fresh" }, new int[] { 50 }), tc.ColorName);
				Assert.AreEqual("Prince", tc.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.TINT, tc.ColorType);
				Assert.AreEqual(50, tc.TintPercent1);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc.DensityResponse);
				TargetColor tc1 = tc.Color1;
				Assert.AreEqual("Fresh", tc1.ColorName);
				Assert.AreEqual("Prince", tc1.ColorGroupName);
				Assert.AreEqual(ColorBar.EPatchType.SOLID, tc1.ColorType);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, tc1.DensityResponse);
				Assert.AreSame(m_MagentaColor, tc1.ColorData);
			}

			[Test]
			public void testDensityResponse()
			{
				// Writes the field and reads the property, then the reverse, to show both sides
				// use m_eDensityResponse.
				m_tc.m_eDensityResponse = EDensityResponse.DENSITY_RESPONSE_E;
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_E, m_tc.DensityResponse);

				m_tc.DensityResponse = EDensityResponse.DENSITY_RESPONSE_M;
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_M, m_tc.m_eDensityResponse);
			}

			[Test]
			public void testGetColor()
			{
				// Builds each of the six constructible types over the same ColorData and checks
				// that GetColor returns a result for every one.
				ColorData cd = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				TargetColor tc = TargetColor.CreateSolid("Easy", "E", cd, EDensityResponse.DENSITY_RESPONSE_M, EStandardType.NONE);
				Assert.IsNotNull(tc.GetColor());

				tc = TargetColor.CreatePaper("Easy", "E", cd, EDensityResponse.DENSITY_RESPONSE_M);
				Assert.IsNotNull(tc.GetColor());

				tc = TargetColor.CreateTint("Easy", "E", cd, 50, EDensityResponse.DENSITY_RESPONSE_M);
				Assert.IsNotNull(tc.GetColor());

				tc = TargetColor.CreateOverprint("E", EDensityResponse.DENSITY_RESPONSE_N, "Easy", "E", cd, EDensityResponse.DENSITY_RESPONSE_N, "A", "Easy", cd, EDensityResponse.DENSITY_RESPONSE_M);
				Assert.IsNotNull(tc.GetColor());

				tc = TargetColor.Create3ColorOverprint("E", EDensityResponse.DENSITY_RESPONSE_N, "Easy", "E", cd, EDensityResponse.DENSITY_RESPONSE_N, "A", "Easy", cd, EDensityResponse.DENSITY_RESPONSE_M, "B", "Easy", cd, EDensityResponse.DENSITY_RESPONSE_N);
				Assert.IsNotNull(tc.GetColor());

				tc = TargetColor.CreateGrayBalance("E", EDensityResponse.DENSITY_RESPONSE_N, "Easy", "E", cd, 20, EDensityResponse.DENSITY_RESPONSE_N, "A", "Easy", cd, 70, EDensityResponse.DENSITY_RESPONSE_M, "B", "Easy", cd, 10, EDensityResponse.DENSITY_RESPONSE_N);
				Assert.IsNotNull(tc.GetColor());
			}

			[Test]
			public void testGetColorGroupName()
			{
				Assert.AreEqual("count", m_tc.GetColorGroupName());
				try
				{
					m_tc.ColorGroupName = null;
					Assert.Fail("should have thrown");
				}
				catch (ArgumentNullException) { }
				m_tc.ColorGroupName = "chocula";
				Assert.AreEqual("chocula", m_tc.GetColorGroupName());
				Assert.AreEqual("chocula", m_tc.m_strColorGroupName);
			}

			[Test]
			public void testGetColorName()
			{
				Assert.AreEqual("chocula", m_tc.GetColorName());
				try
				{
					m_tc.ColorName = null;
					Assert.Fail("should have thrown");
				}
				catch (ArgumentNullException) { }
				m_tc.ColorName = "count";
				Assert.AreEqual("count", m_tc.GetColorName());
				Assert.AreEqual("count", m_tc.m_strColorName);
			}
			[Test]
			public void testGetCombinedColor()
			{
				// The direct combiner is given DUAL and T because the gray balance's Color1, built
				// from the cyan fixture, carries those values.
				TargetColor tc = TargetColor.CreateGrayBalance("gray", EDensityResponse.DENSITY_RESPONSE_E, "over", "print", m_CyanColor, 50, EDensityResponse.DENSITY_RESPONSE_E, "print", "print", m_MagentaColor, 10, EDensityResponse.DENSITY_RESPONSE_E, "again", "print", m_YellowColor, 40, EDensityResponse.DENSITY_RESPONSE_E);

				Assert.AreEqual(new ColorCombiner(tc, m_tcPaper, EIllumObs.DUAL, EDensityStatus.T).GetCombinedColorData(), tc.GetCombinedColor(m_tcPaper));
			}

			[Test]
			public void testGetDensityStatus()
			{
				// For every composite type the expected status is the cyan fixture's, because cyan
				// is passed as the first ink each time.
				TargetColor sc = TargetColor.CreateSolid("", "", m_CyanColor);
				Assert.AreEqual(m_CyanColor.GetDensityStatus(), sc.GetDensityStatus());
				Assert.AreEqual(m_tcPaper.ColorData.GetDensityStatus(), m_tcPaper.GetDensityStatus());
				TargetColor tc = TargetColor.CreateTint("color", "group", m_CyanColor, 50);
				Assert.AreEqual(m_CyanColor.GetDensityStatus(), tc.GetDensityStatus());
				TargetColor tt = TargetColor.CreateOverprint("", "", "", m_CyanColor, "", "", m_MagentaColor);
				Assert.AreEqual(m_CyanColor.GetDensityStatus(), tt.GetDensityStatus());
				tt = TargetColor.Create3ColorOverprint("", "", "", m_CyanColor, "", "", m_MagentaColor, "", "", m_YellowColor);
				Assert.AreEqual(m_CyanColor.GetDensityStatus(), tt.GetDensityStatus());
				tt = TargetColor.CreateGrayBalance("", "", "", m_CyanColor, 50, "", "", m_MagentaColor, 50, "", "", m_YellowColor, 50);
				Assert.AreEqual(m_CyanColor.GetDensityStatus(), tt.GetDensityStatus());
			}

			[Test]
			public void testGetIllumObs()
			{
				// Same pattern as the density status test, for the illuminant/observer.
				TargetColor sc = TargetColor.CreateSolid("", "", m_CyanColor);
				Assert.AreEqual(m_CyanColor.GetIllumOBS(), sc.GetIllumObs());
				Assert.AreEqual(m_tcPaper.ColorData.GetIllumOBS(), m_tcPaper.GetIllumObs());
				TargetColor tc = TargetColor.CreateTint("color", "group", m_CyanColor, 50);
				Assert.AreEqual(m_CyanColor.GetIllumOBS(), tc.GetIllumObs());
				TargetColor tt = TargetColor.CreateOverprint("", "", "", m_CyanColor, "", "", m_MagentaColor);
				Assert.AreEqual(m_CyanColor.GetIllumOBS(), tt.GetIllumObs());
				tt = TargetColor.Create3ColorOverprint("", "", "", m_CyanColor, "", "", m_MagentaColor, "", "", m_YellowColor);
				Assert.AreEqual(m_CyanColor.GetIllumOBS(), tt.GetIllumObs());
				tt = TargetColor.CreateGrayBalance("", "", "", m_CyanColor, 50, "", "", m_MagentaColor, 50, "", "", m_YellowColor, 50);
				Assert.AreEqual(m_CyanColor.GetIllumOBS(), tt.GetIllumObs());
			}

			[Test]
			public void testGetValidAttributeTypes_3coloroverprint()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// GRAYSOLID gives 3 + 4 + 3 = 10 entries.
				ArrayList arrList = new ArrayList(TargetColor.Create3ColorOverprint("ColorGroupName", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(10, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_HUE_ERROR));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAYNESS));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// GRAYTINT outside a G7 job: 4 gray balance entries, 4 delta E variants and L, a,
				// b give 11.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 20, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 5, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(11, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_HighlightRange_G7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// In a G7 job this 50/40/40 patch adds the two G7 attributes, 11 + 2 = 13.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 50, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 40, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 40, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.G7));

				Assert.AreEqual(13, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_DELTAE_AB));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_HighlightRange_notG7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// The same 50/40/40 patch in a job with no standard lists only the 11 base
				// entries.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 50, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 40, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 40, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(11, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_ShadowContrast_G7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// A 75/66/66 patch in a G7 job also qualifies, giving 13.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 66, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 66, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.G7));

				Assert.AreEqual(13, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_DELTAE_AB));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_ShadowContrast_notG7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Outside a G7 job the 75/66/66 patch gives 11.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 66, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 66, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(11, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_HighlightContrast_G7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// A 25/19/19 patch in a G7 job qualifies as well, giving 13.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 25, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 19, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 19, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.G7));

				Assert.AreEqual(13, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_G7_DELTAE_AB));
			}

			[Test]
			public void testGetValidAttributeTypes_graybalance_HighlightContrast_notG7Job()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c3 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// Outside a G7 job the 25/19/19 patch gives 11.
				ArrayList arrList = new ArrayList(TargetColor.CreateGrayBalance("Banks", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, 25, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, 19, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED, "Carlton", "Banks", c3, 19, EDensityResponse.DENSITY_RESPONSE_I).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(11, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_overprint()
			{
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				ColorData c2 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// OVERPRINT adds trapping to the solid set: 4 + 4 + 3 = 11.
				ArrayList arrList = new ArrayList(TargetColor.CreateOverprint("ColorGroupName", EDensityResponse.DENSITY_RESPONSE_M, "Fresh", "Prince", c1, EDensityResponse.DENSITY_RESPONSE_E, "Jazzy", "Jeff", c2, EDensityResponse.DENSITY_RESPONSE_NOT_SPECIFIED).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				Assert.AreEqual(11, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_HUE_ERROR));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAYNESS));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_TRAPPING));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_paper()
			{
				ColorData c = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// PAPER lists density and brightness but no hue error or grayness.
				ArrayList arrList = new ArrayList(TargetColor.CreatePaper("Easy", "E", c, EDensityResponse.DENSITY_RESPONSE_M).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				// 4 deltaE types + 5
				Assert.AreEqual(9, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_BRIGHTNESS));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_solid()
			{
				ColorData c = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// SOLID lists density, hue error and grayness before the delta E and Lab entries.
				ArrayList arrList = new ArrayList(TargetColor.CreateSolid("Easy", "E", c, EDensityResponse.DENSITY_RESPONSE_M, EStandardType.NONE).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));

				// 4 + 6
				Assert.AreEqual(10, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_HUE_ERROR));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_GRAYNESS));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_L));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_A));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_B));
			}

			[Test]
			public void testGetValidAttributeTypes_tint()
			{
				// The mock accepts only 75, so the 50 percent tint below gets no print contrast
				// attribute.
				ColorData c1 = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);

				// DOES NOT SUPPORT PRINT CONTRAST
				ArrayList arrList = new ArrayList(TargetColor.CreateTint("Fresh", "Prince", c1, 50, EDensityResponse.DENSITY_RESPONSE_E).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));
				Assert.AreEqual(2, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DOT_GAIN));

				// SUPPORTS PRINT CONTRAST
				arrList = new ArrayList(TargetColor.CreateTint("Fresh", "Prince", c1, 75, EDensityResponse.DENSITY_RESPONSE_E).GetValidAttributeTypes(m_validPrintContrast, EStandardType.NONE));
				Assert.AreEqual(3, arrList.Count);
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DENSITY));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_DOT_GAIN));
				Assert.IsTrue(arrList.Contains(EAttributeType.ATTRIBUTE_PRINT_CONTRAST));
			}

			[Test]
			public void testIsValidColorType()
			{
				// Exactly the four rejected types return false; the six constructible types return
				// true.
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.GRAYSOLID));
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.GRAYTINT));
				Assert.IsFalse(TargetColor.IsValidColorType(ColorBar.EPatchType.MAGIC));
				Assert.IsFalse(TargetColor.IsValidColorType(ColorBar.EPatchType.MAX));
				Assert.IsFalse(TargetColor.IsValidColorType(ColorBar.EPatchType.NOT_USED));
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.OVERPRINT));
				Assert.IsFalse(TargetColor.IsValidColorType(ColorBar.EPatchType.OVERPRINTTINT));
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.PAPER));
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.SOLID));
				Assert.IsTrue(TargetColor.IsValidColorType(ColorBar.EPatchType.TINT));
			}

			[Test]
			public void testSetColorData()
			{
				ColorData c = new ColorData(new double[31], EIllumObs.DUAL, EDensityStatus.T);
				// SetColorData does not check the type; m_tc happens to be a SOLID anyway.
				m_tc.SetColorData(c);
				Assert.AreSame(c, m_tc.m_colorData);
			}

			[Test, ExpectedException(typeof(ArgumentNullException))]
			public void testSetColorDataNull()
			{
				// Null data must throw ArgumentNullException.
				m_tc.SetColorData(null);
			}

			[Test]
			public void testSetTargetColor()
			{
				TargetColor sc1 = new TargetColor("a", "b", ColorBar.EPatchType.SOLID);
				TargetColor sc2 = new TargetColor("Fresh", "Prince", ColorBar.EPatchType.SOLID);
				TargetColor sc3 = new TargetColor("C", "$", ColorBar.EPatchType.SOLID);

				// Fills all three slots on a SOLID, showing SetTargetColor does not check the
				// patch type.
				m_tc.SetTargetColor(sc1, 1);
				m_tc.SetTargetColor(sc2, 2);
				m_tc.SetTargetColor(sc3, 3);

				Assert.AreSame(sc1, m_tc.m_color1);
				Assert.AreSame(sc2, m_tc.m_color2);
				Assert.AreSame(sc3, m_tc.m_color3);
			}

			[Test]
			public void testSetTargetColorInvalidTargetColorNumber()
			{
				TargetColor sc1 = new TargetColor("a", "b", ColorBar.EPatchType.SOLID);

				try
				{
					// Slots 0 and 4 are just outside the valid range 1 to 3.
					m_tc.SetTargetColor(sc1, 0);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }
				try
				{
					m_tc.SetTargetColor(sc1, 4);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }
			}

			[Test, ExpectedException(typeof(ArgumentNullException))]
			public void testSetTargetColorNull()
			{
				// Null is rejected before the slot number is considered.
				m_tc.SetTargetColor(null, 1);
			}

			[Test]
			public void testSetTint()
			{
				// SetTint also ignores the patch type, so a SOLID accepts all three slots here.
				m_tc.SetTint(50, 1);
				m_tc.SetTint(20, 2);
				m_tc.SetTint(30, 3);

				Assert.AreEqual(50, m_tc.m_iPercent1);
				Assert.AreEqual(20, m_tc.m_iPercent2);
				Assert.AreEqual(30, m_tc.m_iPercent3);
			}

			[Test]
			public void testSetTintCheckBounds()
			{
				// 0 and 100 are stored; the rejected -1 and 101 leave the earlier values in place,
				// as the final asserts show.
				m_tc.SetTint(0, 1);
				try
				{
					m_tc.SetTint(-1, 1);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }

				m_tc.SetTint(100, 2);
				try
				{
					m_tc.SetTint(101, 2);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }

				Assert.AreEqual(0, m_tc.m_iPercent1);
				Assert.AreEqual(100, m_tc.m_iPercent2);
			}

			[Test]
			public void testSetTintInvalidNumber()
			{
				try
				{
					// Slot numbers 0 and 4 throw even with a valid percentage.
					m_tc.SetTint(50, 0);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }
				try
				{
					m_tc.SetTint(50, 4);
					Assert.Fail("Should have thrown");
				}
				catch (ArgumentException) { }
			}

			[Test]
			public void testTintPercent1_badType()
			{
				// Sets a value in the slot and then checks that each non-supporting type still
				// throws.
				int i = 7;
				m_tc.m_iPercent1 = i;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				try
				{
					i = m_tc.TintPercent1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				try
				{
					i = m_tc.TintPercent1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				try
				{
					i = m_tc.TintPercent1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				try
				{
					i = m_tc.TintPercent1;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testTintPercent1_goodType()
			{
				// The value written to the field is returned for both supporting types.
				int i = 7;
				m_tc.m_iPercent1 = i;

				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				Assert.AreEqual(i, m_tc.TintPercent1);
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.AreEqual(i, m_tc.TintPercent1);
			}

			[Test]
			public void testTintPercent2_badType()
			{
				// TINT is rejected for the second slot along with the non-tint types.
				int i = 7;
				m_tc.m_iPercent2 = i;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				try
				{
					i = m_tc.TintPercent2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				try
				{
					i = m_tc.TintPercent2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				try
				{
					i = m_tc.TintPercent2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				try
				{
					i = m_tc.TintPercent2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				try
				{
					i = m_tc.TintPercent2;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testTintPercent2_goodType()
			{
				// Only GRAYTINT reads the second slot.
				int i = 7;
				m_tc.m_iPercent2 = i;
				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.AreEqual(i, m_tc.TintPercent2);
			}


			[Test]
			public void testTintPercent3_badType()
			{
				// TINT is rejected for the third slot along with the non-tint types.
				int i = 7;
				m_tc.m_iPercent3 = i;

				m_tc.m_colorType = ColorBar.EPatchType.SOLID;
				try
				{
					i = m_tc.TintPercent3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.TINT;
				try
				{
					i = m_tc.TintPercent3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.OVERPRINT;
				try
				{
					i = m_tc.TintPercent3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.GRAYSOLID;
				try
				{
					i = m_tc.TintPercent3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
				m_tc.m_colorType = ColorBar.EPatchType.PAPER;
				try
				{
					i = m_tc.TintPercent3;
					Assert.Fail("should have thrown");
				}
				catch (InvalidColorTypeException) { }
			}

			[Test]
			public void testTintPercent3_goodType()
			{
				// Only GRAYTINT reads the third slot.
				int i = 7;
				m_tc.m_iPercent3 = i;

				m_tc.m_colorType = ColorBar.EPatchType.GRAYTINT;
				Assert.AreEqual(i, m_tc.TintPercent3);
			}

			/// <summary>
			/// Accepts only 75 percent, which splits the tint test into its two-attribute and
			/// three-attribute cases.
			/// </summary>
			public class ValidPrintContrastMock : IValidPrintContrast
			{
				public bool IsValidPrintContrast(int iTint)
				{
					return (iTint == 75);
				}
			}
		}
		#endregion
	}
}
