using System.Windows.Forms;
using AlraLio.Utility;

namespace ATSIICore.Connection.Instrument
{
    /// <summary>
    /// The instrument connection dialog: connect, disconnect, calibrate, calibration-check report.
    /// </summary>
    public interface IIntelliTraxConnectionView
    {
        event GenericEventHandler ConnectEvent;
        event GenericEventHandler DisconnectEvent;
        event GenericEventHandler CalibrateEvent;
        event GenericEventHandler CalibrationCheckReportEvent;

        /// <summary>
        /// Shows the connection state and enables the buttons that fit it.
        /// </summary>
        bool Connected { set; }

        /// <summary>
        /// The file to write the calibration-check report to, or null.
        /// </summary>
        string AskReportFile();

        DialogResult ShowDialog(IWin32Window owner);
    }
}
