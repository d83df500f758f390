using System;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;

namespace ATSIICore.Standards.G7
{
	/// <summary>
	/// The G7 gray patches and their targets. A CMY gray is HC at 25/19/19, HR at 50/40/40 and
	/// SC at 75/66/66 (cyan/magenta/yellow tints), with neutral density targets 0.25, 0.54 and
	/// 0.90; a neutral black tint is HC at 25, HR at 50 and SC at 75 percent, with visual density
	/// targets 0.22, 0.50 and 0.90.
	/// </summary>
	public class G7Utility
	{
		private const double HC_CMY_DENSITY = 0.25;
		private const double HR_CMY_DENSITY = 0.54;
		private const double SC_CMY_DENSITY = 0.90;
		private const double HC_K_DENSITY = 0.22;
		private const double HR_K_DENSITY = 0.50;
		private const double SC_K_DENSITY = 0.90;

		public G7Utility()
		{
		}

		public static bool IsGrayBalanceHighlightContrast(TargetColor tc)
		{
			return GetGrayBalancePatchType(tc) == EG7GrayBalancePatch.HIGHLIGHT_CONTRAST;
		}

		public static bool IsGrayBalanceHighlightRange(TargetColor tc)
		{
			return GetGrayBalancePatchType(tc) == EG7GrayBalancePatch.HIGHLIGHT_RANGE;
		}

		public static bool IsGrayBalanceShadowContrast(TargetColor tc)
		{
			return GetGrayBalancePatchType(tc) == EG7GrayBalancePatch.SHADOW_CONTRAST;
		}

		/// <summary>
		/// A G7 gray: one of the three gray patches, all of whose inks follow G7.
		/// </summary>
		public static bool IsG7GrayBalance(TargetColor tc)
		{
			return GetGrayBalancePatchType(tc) != EG7GrayBalancePatch.INVALID
				&& tc.Color1.StandardType == EStandardType.G7
				&& tc.Color2.StandardType == EStandardType.G7
				&& tc.Color3.StandardType == EStandardType.G7;
		}

		/// <summary>
		/// The G7 gray patch of a gray tint; throws for any other colour or tints.
		/// </summary>
		public EG7GrayBalancePatch GetG7PatchType(TargetColor tc)
		{
			if (tc.ColorType != ColorBar.EPatchType.GRAYTINT)
			{
				throw new ApplicationException(string.Format("{0} is not a gray tint.", tc));
			}
			return CheckValid(GetGrayBalancePatchType(tc.TintPercent1, tc.TintPercent2, tc.TintPercent3));
		}

		/// <summary>
		/// The G7 gray patch of a gray tint signature; throws for any other patch or tints.
		/// </summary>
		public EG7GrayBalancePatch GetG7PatchType(ColorBar.TPatchSignature tps)
		{
			if (tps.PatchType != ColorBar.EPatchType.GRAYTINT)
			{
				throw new ApplicationException(string.Format("{0} is not a gray tint.", tps));
			}
			return CheckValid(GetGrayBalancePatchType(tps.ITintPercent1, tps.ITintPercent2, tps.ITintPercent3));
		}

		public bool IsGrayBalanceHighlightRange(ColorBar.TPatchSignature tps)
		{
			return tps.PatchType == ColorBar.EPatchType.GRAYTINT
				&& GetGrayBalancePatchType(tps.ITintPercent1, tps.ITintPercent2, tps.ITintPercent3) == EG7GrayBalancePatch.HIGHLIGHT_RANGE;
		}

		/// <summary>
		/// The name of a neutral tint patch by its first tint, e.g. "HR_K".
		/// </summary>
		public string GetNeutralTintPatchName(ColorBar.TPatchSignature tps)
		{
			return GetPatchAbbreviation(GetNeutralTintPatchType(tps.ITintPercent1)) + "_K";
		}

		/// <summary>
		/// The CMY neutral density target of a G7 gray, 0 for any other colour.
		/// </summary>
		public double GetNeutralDensityCMYTarget(TargetColor tc)
		{
			if (!IsG7GrayBalance(tc))
			{
				return 0.0;
			}
			switch (GetGrayBalancePatchType(tc))
			{
				case EG7GrayBalancePatch.HIGHLIGHT_CONTRAST:
					return HC_CMY_DENSITY;
				case EG7GrayBalancePatch.HIGHLIGHT_RANGE:
					return HR_CMY_DENSITY;
				default:
					return SC_CMY_DENSITY;
			}
		}

		/// <summary>
		/// The visual density target of a G7 neutral tint, 0 for any other colour.
		/// </summary>
		public double GetNeutralTintDensityTarget(TargetColor tc)
		{
			switch (GetNeutralTintPatchType(tc))
			{
				case EG7GrayBalancePatch.HIGHLIGHT_CONTRAST:
					return HC_K_DENSITY;
				case EG7GrayBalancePatch.HIGHLIGHT_RANGE:
					return HR_K_DENSITY;
				case EG7GrayBalancePatch.SHADOW_CONTRAST:
					return SC_K_DENSITY;
				default:
					return 0.0;
			}
		}

		/// <summary>
		/// A G7 neutral tint: a tint measured with the visual response, whose standard is G7, at
		/// 25, 50 or 75 percent.
		/// </summary>
		public static bool IsValidNeutralTintPatch(TargetColor tc)
		{
			return GetNeutralTintPatchType(tc) != EG7GrayBalancePatch.INVALID;
		}

		public static EG7GrayBalancePatch GetNeutralTintPatchType(TargetColor tc)
		{
			if (tc.ColorType != ColorBar.EPatchType.TINT
				|| tc.DensityResponse != EDensityResponse.Visual
				|| tc.StandardType != EStandardType.G7)
			{
				return EG7GrayBalancePatch.INVALID;
			}
			return GetNeutralTintPatchType(tc.TintPercent1);
		}

		public static EG7GrayBalancePatch GetNeutralTintPatchType(int iTintPercent)
		{
			switch (iTintPercent)
			{
				case 25:
					return EG7GrayBalancePatch.HIGHLIGHT_CONTRAST;
				case 50:
					return EG7GrayBalancePatch.HIGHLIGHT_RANGE;
				case 75:
					return EG7GrayBalancePatch.SHADOW_CONTRAST;
				default:
					return EG7GrayBalancePatch.INVALID;
			}
		}

		/// <summary>
		/// The name of a CMY gray patch, e.g. "HR_CMY".
		/// </summary>
		public string GetGrayTintPatchName(EG7GrayBalancePatch ePatch)
		{
			return GetPatchAbbreviation(ePatch) + "_CMY";
		}

		private static string GetPatchAbbreviation(EG7GrayBalancePatch ePatch)
		{
			switch (ePatch)
			{
				case EG7GrayBalancePatch.HIGHLIGHT_CONTRAST:
					return "HC";
				case EG7GrayBalancePatch.HIGHLIGHT_RANGE:
					return "HR";
				case EG7GrayBalancePatch.SHADOW_CONTRAST:
					return "SC";
				default:
					throw new ApplicationException(string.Format("[{0}] is not a G7 gray patch.", ePatch));
			}
		}

		private static EG7GrayBalancePatch CheckValid(EG7GrayBalancePatch ePatch)
		{
			if (ePatch == EG7GrayBalancePatch.INVALID)
			{
				throw new ApplicationException("The tints are not those of a G7 gray patch.");
			}
			return ePatch;
		}

		private static EG7GrayBalancePatch GetGrayBalancePatchType(TargetColor tc)
		{
			if (tc.ColorType != ColorBar.EPatchType.GRAYTINT)
			{
				return EG7GrayBalancePatch.INVALID;
			}
			return GetGrayBalancePatchType(tc.TintPercent1, tc.TintPercent2, tc.TintPercent3);
		}

		private static EG7GrayBalancePatch GetGrayBalancePatchType(int iCyan, int iMagenta, int iYellow)
		{
			if (iCyan == 25 && iMagenta == 19 && iYellow == 19)
			{
				return EG7GrayBalancePatch.HIGHLIGHT_CONTRAST;
			}
			if (iCyan == 50 && iMagenta == 40 && iYellow == 40)
			{
				return EG7GrayBalancePatch.HIGHLIGHT_RANGE;
			}
			if (iCyan == 75 && iMagenta == 66 && iYellow == 66)
			{
				return EG7GrayBalancePatch.SHADOW_CONTRAST;
			}
			return EG7GrayBalancePatch.INVALID;
		}
	}
}
