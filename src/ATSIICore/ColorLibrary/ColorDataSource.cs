using System.Collections;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.ColorLibrary
{
	/// <summary>
	/// A colour library: colour groups holding target colours, and ink definitions (a group of solids).
	/// </summary>
	public abstract class ColorDataSource
	{
		/// <summary>
		/// Parameter order differs: HasTargetColor and LoadTargetColor take the colour name first,
		/// while DeleteColor, CanDeleteColor, RenameTargetColor and LoadInk take the group first.
		/// </summary>
		public abstract bool HasTargetColor(string strColorName, string strColorGroupName);
		public abstract TargetColor LoadTargetColor(string strColorName, string strColorGroupName);
		public abstract int AddColor(string strColorGroupName, Ink ink);
		public abstract int AddColorGroup(string strColorGroupName);
		public abstract void DeleteColor(string strColorGroupName, string strColorName);
		public abstract void DeleteColorGroup(string strColorGroupName);
		public abstract bool CanDeleteColor(string strColorGroupName, string strColorName);
		public abstract bool CanDeleteColorGroup(string strColorGroupName);
		public abstract int RenameTargetColor(string strColorGroupName, string strColorName, string strNewColorName);
		public abstract int RenameColorGroup(string strCurrentName, string strNewName);
		public abstract ArrayList ListColorGroupNames();
		public abstract ArrayList ListTargetColorNames(string strColorGroupName, EPatchType ePatchType);
		public abstract ArrayList ListInkNames(string strColorGroupName);
		public abstract Ink LoadInk(string strColorGroupName, string strColorName);
		public abstract InkDefinition LoadInkDefinition(string name);
		public abstract int StoreInkDefinition(InkDefinition inkDefn);
	}
}
