using System;
using System.Collections;
using System.Windows.Forms;
using GenericGUI;
using LibraryUI;
using AlraLio.Localization;

namespace ATSIICore
{
    /// <summary>
    /// A Color or color library have a name.  The user must put a valid name in they type text into the colorlibrary
    /// such as special characters or empty strings.  This window forces the user to enter a valid name.
    /// </summary>
    public class GoodItemNameInformationShower : IGoodItemNameInformationShower
    {
        /// <summary>
        /// The shower used to show the dialog.
        /// </summary>
        private readonly Shower m_shower;

        private readonly IGoodItemNameInfoModel m_model;

        public GoodItemNameInformationShower(IGoodItemNameInfoModel model, Shower shower)
        {
            m_model = model;
            m_shower = shower;
        }

        public bool Show(INameUserControl nameControl)
        {
            bool bDoneSuccessfully = true;
            try
            {
                // The dialog blocks until closed; Cancel or Abort ends naming with failure.
                DialogResult res = m_shower.PopupDialogAndBlock(nameControl.ParentForm);

                if (res == DialogResult.Cancel || res == DialogResult.Abort)
                {
                    bDoneSuccessfully = false;
                }
                else
                {
                    // Keeps showing the dialog until the name is valid or the user cancels, so an
                    // invalid name can never be returned as a success.
                    while (m_model.IsInvalidItemName(nameControl.ItemName) && bDoneSuccessfully)
                    {
                        // The name is invalid
                        if (m_model.IsItemInLibrary(nameControl.ItemName))
                        {
                            //The name is in the right collection we don't allow that! Only in another.
                            m_shower.PopupMessageBox(
                                String.Format(
                                    ResourceBundleATSIICore.GetResourceBundle().GetString
                                        ("The database already contains a {0} named [{1}].")
                                    , m_model.GetItemTypeName()
                                    , nameControl.ItemName.Trim()
                                    )
                                );
                        }
                        else
                        {
                            // It's an empty or strange name, don't allow them to use it.
                            m_shower.PopupMessageBox(
                                String.Format(
                                    ResourceBundleATSIICore.GetResourceBundle().GetString("Invalid name [{0}]")
                                    , nameControl.ItemName));
                        }
                        //In any case, highlight the errouneous name.
                        nameControl.HighlightName();

                        //Pop the dialog again.
                        res = m_shower.PopupDialogAndBlock(nameControl.ParentForm);

                        //If they cancel the naming, go away.
                        if (res == DialogResult.Cancel || res == DialogResult.Abort)
                        {
                            bDoneSuccessfully = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while showing the dialog is reported as an unsuccessful naming
                // rather than passed on.
                bDoneSuccessfully = false;
            }
            //Clean up
            if (nameControl.ParentForm != null)
            {
                // The parent form is disposed on every path, so nameControl cannot be shown again
                // after this returns.
                nameControl.ParentForm.Dispose();
            }
            return bDoneSuccessfully;
        }

        /// <summary>
        /// Find if the name is in the list regardless of case, and tells where it is before any manipulation such as 
        /// sorting or displaying has occured.
        /// <br/>
        /// NOTE:  It's the responsibility of the user of this class to save this index and know that the context in
        /// which it was used.
        ///</summary>
        public static int GetIndexOfNameInListOfItems(string name, ArrayList names)
        {
            if (name == null)
                return -1;

            // The search name is lower-cased and trimmed, but list entries are only lower-cased,
            // so " red " matches "red" but "red" does not match " red ".
            string sName = name.ToLower();
            sName = sName.Trim();

            for (int i = 0; i < names.Count; i++)
            {
                // Every list entry must be a non-null string or this cast and call throw.
                if (((string) names[i]).ToLower().Equals(sName))
                    return i;
            }
            // -1 for null input or no match; the index refers to the list as passed, before any
            // sorting.
            return -1;
        }
    }
}
