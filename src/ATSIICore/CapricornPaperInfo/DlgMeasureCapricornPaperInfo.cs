using System.Windows.Forms;
using AlraLio.Utility;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// The paper measurement dialog: Measure, and a busy sign while the paper is measured, when the
    /// dialog can't be closed. Closing it otherwise than by CloseDialog is the user's CloseDialogEvent. CloseDialog and
    /// the window's close (WM_CLOSE) set the DialogResult, which ends ShowDialog: Mono's Form leaves a WM_CLOSE unhandled
    /// while another modal form is the active one, as the ink editor stays when a station-button push opens the dialog
    /// over it.
    /// </summary>
    public class DlgMeasureCapricornPaperInfo : Form, IMeasureCapricornPaperInfoView
    {
        private readonly Button m_btnMeasure;
        private readonly ProgressBar m_busy = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom, Visible = false };
        private bool m_bClosedByPresenter;

        public event GenericEventHandler MeasurePaperEvent;
        public event GenericEventHandler CloseDialogEvent;

        public DlgMeasureCapricornPaperInfo()
        {
            Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Measure Paper");
            Width = 360;
            Height = 180;
            m_btnMeasure = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Measure"), AutoSize = true, Dock = DockStyle.Bottom };
            m_btnMeasure.Click += delegate { GenericEventHandlerHelper.FireEvent(MeasurePaperEvent); };
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Place the read head on the paper, then press Measure or the station button.")
            });
            Controls.Add(m_btnMeasure);
            Controls.Add(m_busy);
        }

        public bool MeasurePaperEnabled
        {
            set { m_btnMeasure.Enabled = value; }
        }

        public bool ShowBusyIndicator
        {
            set
            {
                m_busy.Visible = value;
                UseWaitCursor = value;
            }
        }

        public void CloseDialog()
        {
            m_bClosedByPresenter = true;
            DialogResult = DialogResult.OK;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_CLOSE = 0x10;
            if (m.Msg == WM_CLOSE && !m_busy.Visible)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = m_busy.Visible;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!m_bClosedByPresenter)
            {
                GenericEventHandlerHelper.FireEvent(CloseDialogEvent);
            }
        }
    }
}
