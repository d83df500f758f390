using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Library.Model;
using GenericGUI;
using LibraryUI;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The name dialog comes back until the user gives a name that is neither blank nor
    /// already in the library, or cancels.
    /// </summary>
    [TestFixture]
    public class GoodItemNameTests
    {
        /// <summary>
        /// A library of job names.
        /// </summary>
        private class JobNameLibrary : LibraryModel
        {
            private readonly ArrayList m_names = new ArrayList { "Red", "Blue" };

            public override ArrayList GetItemNames() { return m_names; }
            public override string GetLibraryType() { return "Job"; }
            public override bool CanRemoveLibraryItem(string strName) { return true; }
            public override void RenameLibraryItem(string strCurrentName, string strNewName) { }
            public override void RemoveLibraryItem(string name) { }
            public override void ReloadItemNames() { }
            public override string GetFileFilterString(bool bForImport) { return ""; }
        }

        /// <summary>
        /// Answers for the user: each time the dialog is shown it types the next name and
        /// presses OK, or Cancel when the names run out.
        /// </summary>
        private class UserAtShower : Shower
        {
            private readonly NameUserControl m_nameControl;
            private readonly Queue<string> m_names;
            public readonly List<string> Messages = new List<string>();

            public UserAtShower(NameUserControl nameControl, params string[] names)
            {
                m_nameControl = nameControl;
                m_names = new Queue<string>(names);
            }

            public override DialogResult PopupDialogAndBlock(Form form)
            {
                // The dialog shown must be the form holding the name control being filled.
                Assert.AreSame(m_nameControl.ParentForm, form);
                if (m_names.Count == 0)
                {
                    // When the names run out, the user cancels, which ends the naming loop.
                    return DialogResult.Cancel;
                }
                m_nameControl.ItemName = m_names.Dequeue();
                return DialogResult.OK;
            }

            public override void PopupMessageBox(string message)
            {
                Messages.Add(message);
            }
        }

        [Test]
        public void NameInLibraryIsRefusedThenNewNameIsTaken()
        {
            DlgItemName dialog = new DlgItemName("New job", "Job name", "");
            // " red " is refused although the library holds "Red", so the check trims and ignores
            // case. Then "Green" is accepted.
            UserAtShower user = new UserAtShower(dialog.NameControl, " red ", "Green");

            bool named = new GoodItemNameInformationShower(new JobNameLibrary(), user).Show(dialog.NameControl);

            Assert.IsTrue(named);
            // The message quotes the trimmed name and the library type given by GetLibraryType.
            Assert.AreEqual(new[] { "The database already contains a Job named [red]." }, user.Messages);
            Assert.AreEqual("Green", dialog.NameControl.ItemName);
            // The dialog is disposed once a name is taken.
            Assert.IsTrue(dialog.IsDisposed);
        }

        [Test]
        public void BlankNameIsRefusedAndCancelEndsNaming()
        {
            DlgItemName dialog = new DlgItemName("New job", "Job name", "");
            // After the blank name is refused, no names are left, so the next showing is cancelled
            // and Show returns false.
            UserAtShower user = new UserAtShower(dialog.NameControl, "  ");

            bool named = new GoodItemNameInformationShower(new JobNameLibrary(), user).Show(dialog.NameControl);

            Assert.IsFalse(named);
            // The blank-name message keeps the name untrimmed.
            Assert.AreEqual(new[] { "Invalid name [  ]" }, user.Messages);
        }
    }
}
