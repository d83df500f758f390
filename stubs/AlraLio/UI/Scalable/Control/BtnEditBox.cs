// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A button that shows a value to edit, touched to edit it: the value (Text) opens in a box over its form,
    /// and OK or Enter keeps what the user typed.
    /// </summary>
    public class BtnEditBox : ScalableButton
    {
        private char m_passwordChar;

        public char PasswordChar
        {
            get { return m_passwordChar; }
            set { m_passwordChar = value; Invalidate(); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (System.Windows.Forms.Form dlgEdit = new System.Windows.Forms.Form { FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                ClientSize = new Size(300, 75), ShowInTaskbar = false, Text = Application.ProductName })
            {
                TextBox txtValue = new TextBox { Text = Text, PasswordChar = m_passwordChar, Bounds = new Rectangle(10, 10, 280, 25) };
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(120, 42, 80, 25) };
                Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(210, 42, 80, 25) };
                dlgEdit.Controls.AddRange(new System.Windows.Forms.Control[] { txtValue, btnOK, btnCancel });
                dlgEdit.AcceptButton = btnOK;
                dlgEdit.CancelButton = btnCancel;
                if (dlgEdit.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    Text = txtValue.Text;
                }
            }
        }
    }
}
