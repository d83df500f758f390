using System;
using System.Collections;
using System.Windows.Forms;
using ATSIICore;

namespace ATSII
{
    /// <summary>
    /// A list to choose one item from (Job > New job: the template projects), with OK and Cancel.
    /// </summary>
    public class DlgChooseItem : Form
    {
        private readonly ListBox m_lstItems = new ListBox();

        public DlgChooseItem(string strTitle, ICollection items)
        {
            Text = strTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 320);
            m_lstItems.SetBounds(10, 10, 280, 260);
            // Items keep the collection's order, as the list box is not sorted. Each must be a
            // string, because ItemChosen casts the selection to one.
            foreach (object item in items)
            {
                m_lstItems.Items.Add(item);
            }
            Button btnOK = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString("OK") };
            Button btnCancel = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Cancel"), DialogResult = DialogResult.Cancel };
            btnOK.SetBounds(120, 285, 80, 25);
            btnCancel.SetBounds(210, 285, 80, 25);
            // OK and double-click close the dialog with OK only while an item is selected; with
            // none, it stays open. Cancel and Esc close it through DialogResult.Cancel.
            EventHandler onChosen = delegate { if (ItemChosen != null) { DialogResult = DialogResult.OK; } };
            m_lstItems.DoubleClick += onChosen;
            btnOK.Click += onChosen;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { m_lstItems, btnOK, btnCancel });
        }

        /// <summary>
        /// The item chosen, null when none is.
        /// </summary>
        public string ItemChosen
        {
            get { return (string)m_lstItems.SelectedItem; }
        }
    }
}
