using System.Collections.Generic;

namespace ATSIICore.Targets
{
	/// <summary>
	/// Which targets and tolerances may be edited under a standard.
	/// </summary>
	public interface IEditableTargetDeterminer
	{
		List<EAttributeType> GetEditableTargets(EStandardType standardType);
		List<EAttributeType> GetEditableActionTolerances(EStandardType standardType);
		List<EAttributeType> GetEditableControlTolerances(EStandardType standardType);
		bool IsUpdateScanAllowed(EStandardType standardType);
	}
}
