using System;
using System.Windows.Forms;
using ATSIICore.Connection.Instrument;
using AlraLio.Utility;

namespace ATSIICore.Connection.UI
{
    /// <summary>
    /// The Capricorn instrument's connection dialog: its state and the buttons Connect, Disconnect,
    /// Calibrate and Calibration check report.
    /// </summary>
    public class DlgCapricornConnection : Form, IIntelliTraxConnectionView
    {
        private readonly Label m_lblState = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly Button m_btnConnect;
        private readonly Button m_btnDisconnect;
        private readonly Button m_btnCalibrate;
        private readonly Button m_btnReport;

        public event GenericEventHandler ConnectEvent;
        public event GenericEventHandler DisconnectEvent;
        public event GenericEventHandler CalibrateEvent;
        public event GenericEventHandler CalibrationCheckReportEvent;

        public DlgCapricornConnection()
        {
            Text = ResourceBundleATSIICore.GetResourceBundle().GetString("Instrument Connection");
            Width = 360;
            Height = 220;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            // Buttons appear in the flow panel in the order of these calls.
            m_btnConnect = AddButton(buttons, "Connect", delegate { GenericEventHandlerHelper.FireEvent(ConnectEvent); });
            m_btnDisconnect = AddButton(buttons, "Disconnect", delegate { GenericEventHandlerHelper.FireEvent(DisconnectEvent); });
            m_btnCalibrate = AddButton(buttons, "Calibrate", delegate { GenericEventHandlerHelper.FireEvent(CalibrateEvent); });
            m_btnReport = AddButton(buttons, "Calibration Check Report", delegate { GenericEventHandlerHelper.FireEvent(CalibrationCheckReportEvent); });
            // The Fill panel goes in before the Top label because WinForms docks the last-added
            // control first: the label takes the top strip and the panel fills the rest.
            Controls.Add(buttons);
            Controls.Add(m_lblState);
        }

        private static Button AddButton(FlowLayoutPanel buttons, string text, EventHandler onClick)
        {
            // The text is the resource key, and the caption is its looked-up string.
            Button button = new Button { Text = ResourceBundleATSIICore.GetResourceBundle().GetString(text), AutoSize = true };
            button.Click += onClick;
            buttons.Controls.Add(button);
            return button;
        }

        public bool Connected
        {
            // Connect is enabled only while disconnected; Disconnect, Calibrate and the report
            // only while connected.
            set
            {
                m_lblState.Text = ResourceBundleATSIICore.GetResourceBundle().GetString(value ? "Connected" : "Not connected");
                m_btnConnect.Enabled = !value;
                m_btnDisconnect.Enabled = value;
                m_btnCalibrate.Enabled = value;
                m_btnReport.Enabled = value;
            }
        }

        public string AskReportFile()
        {
            // Only .xml files are offered, with CalibrationCheck.xml as the suggested name.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "XML (*.xml)|*.xml", FileName = "CalibrationCheck.xml" })
            {
                // Cancel gives null, which the controller takes as no report wanted.
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
