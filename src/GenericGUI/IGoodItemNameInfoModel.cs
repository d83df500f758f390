namespace GenericGUI
{
	/// <summary>
	/// What GoodItemNameInformationShower asks about a name the user typed for an item.
	/// </summary>
	public interface IGoodItemNameInfoModel
	{
		/// <summary>
		/// The kind of item, as shown to the user.
		/// </summary>
		string GetItemTypeName();

		bool IsInvalidItemName(string name);

		bool IsItemInLibrary(string name);
	}
}
