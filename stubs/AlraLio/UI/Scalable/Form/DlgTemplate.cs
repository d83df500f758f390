// Stand-in for the maker's UI library AlraLio.UI.Scalable.Form, which can't be had; written from
// this project's calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.Help;

namespace AlraLio.UI.Scalable.Form
{
    /// <summary>
    /// The program's dialog frame: a title line, Close and Cancel buttons with their captions, and
    /// a Help button that raises eOnHelpEvent. Subclasses place the buttons.
    /// </summary>
    public class DlgTemplate : System.Windows.Forms.Form, IKeyCallThrough
    {
        protected Button m_btnClose;
        protected Button m_btnCancel;
        protected Label m_lblClose;
        protected Label m_lblCancel;
        private readonly Label m_lblTitle;
        private readonly Button m_btnHelp;

        public event OnHelpEvent eOnHelpEvent;

        public DlgTemplate()
        {
            m_lblTitle = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold) };
            m_btnClose = new Button { Size = new Size(64, 48), Text = "X" };
            m_lblClose = new Label { AutoSize = true, Text = "Close" };
            m_btnCancel = new Button { Size = new Size(64, 48), Text = "X", DialogResult = DialogResult.Cancel };
            m_lblCancel = new Label { AutoSize = true, Text = "Cancel" };
            m_btnHelp = new Button { Size = new Size(48, 48), Text = "?", Visible = false, Location = new Point(4, 36) };
            m_btnHelp.Click += OnHelpClicked;
            CancelButton = m_btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.AddRange(new System.Windows.Forms.Control[] { m_btnClose, m_lblClose, m_btnCancel, m_lblCancel, m_btnHelp, m_lblTitle });
        }

        public string TitleText
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        public bool ShowHelpButton
        {
            get { return m_btnHelp.Visible; }
            set { m_btnHelp.Visible = value; }
        }

        public Size SizeOfDialog
        {
            get { return ClientSize; }
            set { ClientSize = value; }
        }

        /// <summary>
        /// Shrinks a dialog larger than the screen's working area to fit it, and centres it there.
        /// </summary>
        public void AdjustFormToUsersResolution()
        {
            Rectangle area = Screen.FromControl(this).WorkingArea;
            float factor = Math.Min(1f, Math.Min((float)area.Width / Width, (float)area.Height / Height));
            if (factor < 1f)
            {
                Scale(new SizeF(factor, factor));
            }
            StartPosition = FormStartPosition.Manual;
            Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            if (eOnHelpEvent != null)
            {
                eOnHelpEvent();
            }
        }
    }
}
