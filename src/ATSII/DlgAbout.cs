using System.Windows.Forms;
using AlraLio.Utility.Application;
using ATSIICore;

namespace ATSII
{
    /// <summary>
    /// Help > About: the edition and, when CopyriteController says so, the maker's copyright.
    /// </summary>
    public class DlgAbout : Form, IAbout
    {
        /// <summary>
        /// A field, unlike the other controls, so ShowCopyright can hide it after the dialog is
        /// built; it is visible until then.
        /// </summary>
        private readonly Label m_lblCopyright = new Label();

        public DlgAbout()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 160;
            Label lblEdition = new Label();
            lblEdition.Text = "ATSII " + ApplicationOptions.ApplicationType;
            lblEdition.SetBounds(12, 12, 280, 20);
            m_lblCopyright.Text = "Copyright AlraLio";
            m_lblCopyright.SetBounds(12, 40, 280, 20);
            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(110, 80, 80, 25);
            AcceptButton = btnOk;
            Controls.AddRange(new Control[] { lblEdition, m_lblCopyright, btnOk });
        }

        #region IAbout Members

        /// <summary>
        /// Only Visible changes; the label keeps its bounds, so hiding it leaves empty space
        /// between the edition and the OK button.
        /// </summary>
        public void ShowCopyright(bool show)
        {
            m_lblCopyright.Visible = show;
        }

        #endregion
    }
}
