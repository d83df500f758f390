using System;
using System.Collections;
using System.Data.SqlClient;
using AlraLio.Utility;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Stores with a job the colours its colour bar patches print beyond the solids and the
	/// paper (which JobUploaderToDB stores itself), each with a target and tolerances for every
	/// valid attribute, taken from the generator: tints, two-colour overprints, three-colour
	/// overprints (gray solids) and gray balance (gray tint) patches.
	/// </summary>
	public class DBTarTolsUploader
	{
		private int m_iJobID;
		private ITarTolGenerator m_tarTolGenerator;

		public DBTarTolsUploader(int iJobID, ITarTolGenerator tarTolGenerator)
		{
			if (tarTolGenerator == null)
			{
				throw new ArgumentNullException("tarTolGenerator");
			}
			m_iJobID = iJobID;
			m_tarTolGenerator = tarTolGenerator;
		}

		public void UploadTarTols(ColorBarDefinition[] colorBarDefinitions, InkWellsInterface inkWells, TargetColor paperTc,
			EDeltaECalculation deltaECalculation, IValidPrintContrast validPrintContrast, EStandardType jobStandardType, bool bIsFrontSide,
			SqlTransaction trans)
		{
			DBTarTolDataSource currentTarTolDataSource = new TarTolDataSourceFactory().CreateCurrentTarTolDataSource(m_iJobID);
			Hashtable htStored = new Hashtable();
			foreach (ColorBarDefinition colorBarDefinition in colorBarDefinitions)
			{
				if (colorBarDefinition == null)
				{
					continue;
				}
				foreach (Patch patch in colorBarDefinition.GetPatches())
				{
					TargetColor tc = patch.Enabled ? CreatePatchColor(patch.GetTPatchSignature(), inkWells, bIsFrontSide) : null;
					// Several patches print the same colour; it is stored once.
					if (tc == null || htStored.ContainsKey(tc.ColorName + "\n" + tc.ColorGroupName))
					{
						continue;
					}
					int iColorID = m_tarTolGenerator.StoreTargetColor(tc, trans);
					htStored[tc.ColorName + "\n" + tc.ColorGroupName] = iColorID;
					foreach (EAttributeType eAttributeType in tc.GetValidAttributeTypes(deltaECalculation, validPrintContrast, jobStandardType))
					{
						currentTarTolDataSource.StoreTarTolData(m_tarTolGenerator.GenerateTarTol(tc, eAttributeType, paperTc, trans),
							iColorID, eAttributeType, trans);
					}
				}
			}
		}

		/// <summary>
		/// The colour a patch prints from the inks in its wells, named after the side's solids;
		/// null where a well is empty or the patch type is not stored here.
		/// </summary>
		private static TargetColor CreatePatchColor(TPatchSignature signature, InkWellsInterface inkWells, bool bIsFrontSide)
		{
			Ink ink1 = inkWells.GetInk(signature.IInkWell1);
			if (ink1 == null)
			{
				return null;
			}
			if (signature.PatchType == EPatchType.TINT)
			{
				return TargetColor.CreateTint(SolidName(ink1, bIsFrontSide, signature.IInkWell1), ink1.ColorLibraryName, ink1.GetInkColor(),
					signature.ITintPercent1, ink1.DensityResponse, ink1.StandardType);
			}
			if (signature.PatchType == EPatchType.OVERPRINT)
			{
				Ink ink2 = inkWells.GetInk(signature.IInkWell2);
				if (ink2 == null)
				{
					return null;
				}
				return TargetColor.CreateOverprint(ink1.ColorLibraryName,
					SolidName(ink1, bIsFrontSide, signature.IInkWell1), ink1.ColorLibraryName, ink1.GetInkColor(),
					SolidName(ink2, bIsFrontSide, signature.IInkWell2), ink2.ColorLibraryName, ink2.GetInkColor());
			}
			if (signature.PatchType == EPatchType.GRAYSOLID || signature.PatchType == EPatchType.GRAYTINT)
			{
				Ink ink2 = inkWells.GetInk(signature.IInkWell2);
				Ink ink3 = inkWells.GetInk(signature.IInkWell3);
				if (ink2 == null || ink3 == null)
				{
					return null;
				}
				if (signature.PatchType == EPatchType.GRAYSOLID)
				{
					return TargetColor.Create3ColorOverprint(ink1.ColorLibraryName,
						SolidName(ink1, bIsFrontSide, signature.IInkWell1), ink1.ColorLibraryName, ink1.GetInkColor(),
						SolidName(ink2, bIsFrontSide, signature.IInkWell2), ink2.ColorLibraryName, ink2.GetInkColor(),
						SolidName(ink3, bIsFrontSide, signature.IInkWell3), ink3.ColorLibraryName, ink3.GetInkColor());
				}
				return TargetColor.CreateGrayBalance(ink1.ColorLibraryName, ink1.DensityResponse,
					SolidName(ink1, bIsFrontSide, signature.IInkWell1), ink1.ColorLibraryName, ink1.GetInkColor(), signature.ITintPercent1, ink1.DensityResponse,
					SolidName(ink2, bIsFrontSide, signature.IInkWell2), ink2.ColorLibraryName, ink2.GetInkColor(), signature.ITintPercent2, ink2.DensityResponse,
					SolidName(ink3, bIsFrontSide, signature.IInkWell3), ink3.ColorLibraryName, ink3.GetInkColor(), signature.ITintPercent3, ink3.DensityResponse);
			}
			return null;
		}

		private static string SolidName(Ink ink, bool bIsFrontSide, int iInkWell)
		{
			return TargetColorNamer.CreateSheetSideInkWellSolidColorName(
				TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(ink.InkUniqueName), bIsFrontSide, iInkWell);
		}
	}
}
