using System;
using System.Collections;
using ATSIICore.Util;
using GenericGUI;
using AlraLio.Localization;

namespace ATSIICore.Library.Model
{
	/// <summary>
	/// Base for a named item library. Holds the list selection index, where -1 means nothing is
	/// selected; subclasses supply the names and the storage.
	/// </summary>
	public abstract class LibraryModel : IGoodItemNameInfoModel
	{
		private int m_iItemListIndex;

		public abstract bool CanRemoveLibraryItem(string strName);

		public abstract void RenameLibraryItem(string strCurrentName, string strNewName);

		public abstract void RemoveLibraryItem(string name);

		/// <summary>
		/// Return the type of item in this library (e.g. Image, Page Size, Spot Solid, etc.)
		/// </summary>
		/// <returns></returns>
		public abstract string GetLibraryType();

		// IGoodItemNameInfoModel methods

		/// <summary>
		/// Get all the item names in this library
		/// </summary>
		public abstract ArrayList GetItemNames();

		public abstract void ReloadItemNames();

		public LibraryModel()
		{
			// Starts with no selection, so the selected-item operations throw or return false
			// until an index is set.
			UnSelectListIndex();
		}

		public abstract string GetFileFilterString(bool bForImport);

		/// <summary>
		/// Clears the item list index to -1
		/// </summary>
		public virtual void UnSelectListIndex()
		{
			m_iItemListIndex = -1;
		}

		public virtual int ItemListIndex
		{
			get { return m_iItemListIndex; }
			set { m_iItemListIndex = value; }
		}

		public virtual bool IsItemSelectionListSelected
		{
			get { return (m_iItemListIndex != -1); }
		}

		public virtual bool IsInvalidItemName(string name)
		{
			if (name == null)
				return true;

			// A name is invalid when null, blank after trimming, or already present, so renaming
			// to an existing name is refused.
			return (IsItemInLibrary(name) || "".Equals(name.Trim()));
		}

		/// <summary>
		/// Checks to see if an item with the given name exists
		/// </summary>
		public virtual bool IsItemInLibrary(string name)
		{
			return (GetItemInLibraryIndex(name) != -1);
		}

		/// <summary>
		/// Gets a description about the items in this library
		/// </summary>
		/// <returns></returns>
		public string GetItemTypeName()
		{
			return GetLibraryType();
		}

		/// <summary>
		/// Gets the index of the item with the given name
		/// </summary>
		public virtual int GetItemInLibraryIndex(string name)
		{
			ArrayList items = GetItemNames();
			return GoodItemNameInformationShower.GetIndexOfNameInListOfItems(name, items);
		}

		/// <summary>
		/// Removes the selected item.  Useful for automated testing.
		/// </summary>
		public virtual void RemoveSelectedItem()
		{
			if (!IsItemSelectionListSelected)
				throw new ApplicationException(String.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("LibraryModel.No {0} name is selected in the List Selection Box"), GetLibraryType()));

			// The index is read before the reload, so it must still point at the removed item's
			// name in the old list.
			RemoveLibraryItem((string)GetItemNames()[ItemListIndex]);
			ReloadItemNames();

			// After a removal the selection moves to the first item, or is cleared when the
			// library is now empty, so a stale index is never left past the end.
			if (GetItemNames().Count == 0)
				UnSelectListIndex();
			else
				ItemListIndex = 0;
		}

		/// <summary>
		/// Renames the selected item.  Useful for automated testing.
		/// </summary>
		public virtual void RenameSelectedItem(string strNewName)
		{
			if (strNewName == null)
				throw new ArgumentNullException("strNewName");
			if (!IsItemSelectionListSelected)
				throw new ApplicationException(String.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("LibraryModel.No {0} name is selected in the List Selection Box"), GetLibraryType()));

			// The new name is not checked here; callers that need the name rules should call
			// IsInvalidItemName first.
			RenameLibraryItem((string)GetItemNames()[ItemListIndex], strNewName);
		}

		/// <summary>
		/// Returns true if the library can remove the selected item, false if its built in or read only
		/// </summary>
		public virtual bool CanRemoveSelectedItem()
		{
			if (!IsItemSelectionListSelected)
				return false;

			return CanRemoveLibraryItem((string)GetItemNames()[ItemListIndex]);
		}
	}
}
