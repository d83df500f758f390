using System.Collections;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.Standards
{
	/// <summary>
	/// The standard a sheet side is printed to: the one all the inks its colour bar prints
	/// follow, which a paper marked with a standard must follow too, and which the edition must
	/// have; NONE otherwise.
	/// </summary>
	public class SheetSideStandardTypeDeterminer
	{
		private readonly IConfigurationSettings m_configurationSettings;

		public SheetSideStandardTypeDeterminer(IConfigurationSettings configurationSettings)
		{
			if (configurationSettings == null)
			{
				throw new System.ArgumentNullException("configurationSettings");
			}
			m_configurationSettings = configurationSettings;
		}

		public virtual EStandardType GetSheetSideStandardType(InkWellsInterface inkWells, ColorBarDefinition colorBarDefinition, TargetColor tcPaper)
		{
			bool bAnyInk = false;
			EStandardType eStandard = EStandardType.NONE;
			IEnumerator patchSignatures = new PatchSignatureEnumerator(new ColorBarDefinition[] { colorBarDefinition }, inkWells);
			while (patchSignatures.MoveNext())
			{
				TPatchSignature tps = (TPatchSignature)patchSignatures.Current;
				foreach (int iInkWell in new int[] { tps.IInkWell1, tps.IInkWell2, tps.IInkWell3 })
				{
					if (iInkWell <= 0)
					{
						continue;
					}
					EStandardType eInkStandard = inkWells.GetInk(inkWells.StartLocation + iInkWell - 1).StandardType;
					if (bAnyInk && eInkStandard != eStandard)
					{
						return EStandardType.NONE;
					}
					eStandard = eInkStandard;
					bAnyInk = true;
				}
			}
			if (tcPaper != null && tcPaper.StandardType != EStandardType.NONE && tcPaper.StandardType != eStandard)
			{
				return EStandardType.NONE;
			}
			return IsEnabled(eStandard) ? eStandard : EStandardType.NONE;
		}

		private bool IsEnabled(EStandardType eStandard)
		{
			switch (eStandard)
			{
				case EStandardType.G7:
					return m_configurationSettings.IsG7Enabled();
				case EStandardType.ISO:
					return m_configurationSettings.IsISOEnabled();
				default:
					return false;
			}
		}
	}
}
