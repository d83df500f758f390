using System;
using AlraLio.Utility;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore
{
	/// <summary>
	/// The library key (colour name and group) of the colour a patch prints, named as the job
	/// names the target colours it creates: the paper and solids by their own names, tints and
	/// overprints by the combined names of their inks, in the group of the first ink.
	/// </summary>
	public static class ColorKeyUtility
	{
		public static ColorKey GetColorKeyForPatch(TPatchSignature tps, InkWellsInterface inkWells, TargetColor tcPaper)
		{
			switch (tps.PatchType)
			{
				case EPatchType.PAPER:
					return new ColorKey(tcPaper.ColorName, tcPaper.ColorGroupName);
				case EPatchType.SOLID:
					Ink ink = GetInk(inkWells, tps.IInkWell1);
					return new ColorKey(ink.InkUniqueName, ink.ColorLibraryName);
				case EPatchType.TINT:
					return CreateKey(inkWells, new int[] { tps.IInkWell1 }, new int[] { tps.ITintPercent1 });
				case EPatchType.OVERPRINT:
					return CreateKey(inkWells, new int[] { tps.IInkWell1, tps.IInkWell2 }, null);
				case EPatchType.GRAYSOLID:
					return CreateKey(inkWells, new int[] { tps.IInkWell1, tps.IInkWell2, tps.IInkWell3 }, null);
				case EPatchType.GRAYTINT:
					return CreateKey(inkWells, new int[] { tps.IInkWell1, tps.IInkWell2, tps.IInkWell3 },
						new int[] { tps.ITintPercent1, tps.ITintPercent2, tps.ITintPercent3 });
				default:
					throw new ApplicationException(string.Format("No colour key for a patch of type [{0}].", tps.PatchType));
			}
		}

		/// <summary>
		/// The key of the inks in the given wells, with their tint percentages if given.
		/// </summary>
		private static ColorKey CreateKey(InkWellsInterface inkWells, int[] arrInkWells, int[] arrPercents)
		{
			string[] arrNames = new string[arrInkWells.Length];
			for (int i = 0; i < arrInkWells.Length; i++)
			{
				arrNames[i] = GetInk(inkWells, arrInkWells[i]).InkUniqueName;
			}
			string strName = arrPercents == null
				? TargetColorNamer.CreateCombinedColorName(arrNames)
				: TargetColorNamer.CreateCombinedColorName(arrNames, arrPercents);
			return new ColorKey(strName, GetInk(inkWells, arrInkWells[0]).ColorLibraryName);
		}

		/// <summary>
		/// The ink of a patch's ink well, numbered from the side's first well.
		/// </summary>
		private static Ink GetInk(InkWellsInterface inkWells, int iInkWell)
		{
			return inkWells.GetInk(inkWells.StartLocation + iInkWell - 1);
		}
	}
}
