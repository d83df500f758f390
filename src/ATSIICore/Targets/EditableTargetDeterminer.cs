/*
 * Decides which tolerance attribute types may be edited for each standard type. Every list starts
 * from the attribute values made by casting 0 through 22 to EAttributeType. For ISO, target and
 * control lists drop the L/a/b, delta E, dot gain, brightness, G7 and gray balance attributes.
 * NONE and G7 allow every value, except that target lists drop L, a and b unless the instance was
 * built for editors. Action tolerances are never filtered. Any standard type outside NONE, G7 and
 * ISO makes the list methods throw ApplicationException.
 */
using System;
using System.Collections.Generic;
using ATSIICore.DefaultSettings;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	public class EditableTargetDeterminer : IEditableTargetDeterminer
	{
		/// <summary>
		/// The flag only changes the result of GetEditableTargets for NONE and G7.
		/// </summary>
		public EditableTargetDeterminer(bool bForEditors)
		{
			_bForEditors = bForEditors;
		}

		/// <summary>
		/// Builds a new list on every call, so the Remove calls made by one method never affect
		/// another call's result. The fixed count of 23 sets the range of values produced.
		/// </summary>
		private static List<EAttributeType> GetAllAttributeTypes()
		{
			List<EAttributeType> eList = new List<EAttributeType>();
			for (int i = 0; i < 23; i++)
			{
				eList.Add((EAttributeType) i);
			}
			return eList;
		}

		#region IEditableTargetDeterminer Members

		/// <summary>
		/// List.Remove deletes the first match and does nothing if the value is absent. Since 0
		/// through 22 are distinct, each removed value drops at most one entry.
		/// </summary>
		public List<EAttributeType> GetEditableTargets(EStandardType standardType)
		{
			switch (standardType)
			{
				case EStandardType.ISO:
                    List<EAttributeType> eList = GetAllAttributeTypes();
                    eList.Remove(EAttributeType.ATTRIBUTE_L);
                    eList.Remove(EAttributeType.ATTRIBUTE_A);
                    eList.Remove(EAttributeType.ATTRIBUTE_B);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CIE2000);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CIE94);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CMC);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_LAB);
                    eList.Remove(EAttributeType.ATTRIBUTE_DOT_GAIN);
                    eList.Remove(EAttributeType.ATTRIBUTE_BRIGHTNESS);
                    eList.Remove(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY);
                    eList.Remove(EAttributeType.ATTRIBUTE_G7_DELTAE_AB);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3);
					return eList;
				case EStandardType.NONE:
				case EStandardType.G7:
					List<EAttributeType> eListAll = GetAllAttributeTypes();
					// For editors, NONE and G7 return every value. Otherwise only L, a and b are
					// removed.
					if (_bForEditors)
					{
						return eListAll;
					}
					eListAll.Remove(EAttributeType.ATTRIBUTE_L);
					eListAll.Remove(EAttributeType.ATTRIBUTE_A);
					eListAll.Remove(EAttributeType.ATTRIBUTE_B);
					return eListAll;
				default:
					throw new ApplicationException(String.Format("The standard type {0} is not supported by this method", standardType.ToString()));
			}
		}

		/// <summary>
		/// The three supported standards all return the full unfiltered list.
		/// </summary>
		public List<EAttributeType> GetEditableActionTolerances(EStandardType standardType)
		{
			switch (standardType)
			{
				case EStandardType.NONE:
				case EStandardType.G7:
				case EStandardType.ISO:
					return GetAllAttributeTypes();
				default:
					throw new ApplicationException(String.Format("The standard type {0} is not supported by this method", standardType.ToString()));
			}
		}

		/// <summary>
		/// Repeats the same ISO removals as GetEditableTargets as a separate copy, so a change to
		/// one list does not change the other.
		/// </summary>
		public List<EAttributeType> GetEditableControlTolerances(EStandardType standardType)
		{
			switch (standardType)
			{
				case EStandardType.ISO:
                    List<EAttributeType> eList = GetAllAttributeTypes();
                    eList.Remove(EAttributeType.ATTRIBUTE_L);
                    eList.Remove(EAttributeType.ATTRIBUTE_A);
                    eList.Remove(EAttributeType.ATTRIBUTE_B);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CIE2000);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CIE94);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_CMC);
                    eList.Remove(EAttributeType.ATTRIBUTE_DELTAE_LAB);
                    eList.Remove(EAttributeType.ATTRIBUTE_DOT_GAIN);
                    eList.Remove(EAttributeType.ATTRIBUTE_BRIGHTNESS);
                    eList.Remove(EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY);
                    eList.Remove(EAttributeType.ATTRIBUTE_G7_DELTAE_AB);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2);
                    eList.Remove(EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3);
					return eList;
				case EStandardType.NONE:
				case EStandardType.G7:
					return GetAllAttributeTypes();
				default:
					throw new ApplicationException(String.Format("The standard type {0} is not supported by this method", standardType.ToString()));
			}
		}

		/// <summary>
		/// Returns true only for G7 and NONE. ISO and any other value return false instead of
		/// throwing, unlike the list methods.
		/// </summary>
		public bool IsUpdateScanAllowed(EStandardType standardType)
		{
			return standardType == EStandardType.G7 || standardType == EStandardType.NONE;
		}

		#endregion

		private readonly bool _bForEditors;
	}
}
