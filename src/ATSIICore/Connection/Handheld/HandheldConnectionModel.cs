using System;
using Handheld;
using AlraLio.Utility;

namespace ATSIICore.Connection.Handheld
{
    /// <summary>
    /// State for the Handheld connection dialog.
    /// </summary>
    public class HandheldConnectionModel : IHandheldConnectionModel
    {
        /// Indicates that a port was not selected
        public const int NO_PORT_SELECTED = -1;

        /// <summary>
        /// Constructor that takes a list of available ports and an IHandheldConnect that we will connect to or from depending
        /// on where the key was pressed.
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="handheldConnect">IHandheldConnectDisconnect.</param>
        /// <param name="strIntelliTraxInstrument"></param>
        /// <param name="handheldConnectionStatus"></param>
        public HandheldConnectionModel(ISerialPortSystemInfo serialPortSystemInfo, IHandheldConnectDisconnect handheldConnectDisconnect, string strIntelliTraxInstrument, IHandheldConnectionStatus handheldConnectionStatus, SerialPortCommunicationHandler serialPortCommunicationHandler)
        {
            // The reported parameter names differ from the actual ones; the handleConnectionStatus
            // argument is not checked, and a null one only fails when IsDeviceConnected is read.
            if (serialPortSystemInfo == null)
            {
                throw new ArgumentNullException("serialPort");
            }
            if (handheldConnectDisconnect == null)
            {
                throw new ArgumentNullException("handheldConnect");
            }
            if (serialPortCommunicationHandler == null)
            {
                throw new ArgumentNullException("serialPortCommunicationHandler");
            }

            m_serialPortSystemInfo = serialPortSystemInfo;
            m_handheldConnectDisconnect = handheldConnectDisconnect;
            m_handheldConnectionStatus = handheldConnectionStatus;
            m_serialPortCommunicationHandler = serialPortCommunicationHandler;

            // Starts with no port selected (-1), so ConnectThroughComPort does nothing until a
            // port is chosen.
            InitComPorts();

            // The stored flag decides which kind of last port (serial or instrument) is read back.
            bool bLAstConnectPortSerial = m_handheldConnectDisconnect.GetIsLastConnectPortSerial();
            // We always want to know what the last connected port was, 
            // either Serial or Instrument based on status of the handheld.
            m_strLastConnectedPortName = m_handheldConnectDisconnect.GetLastConnectedPort(bLAstConnectPortSerial);

            // Otherwise it can be disconnected if we weren't connected before.
            InitConnectionInformation(!bLAstConnectPortSerial,
                                      m_handheldConnectDisconnect.GetLastConnectedPort(bLAstConnectPortSerial),
                                      strIntelliTraxInstrument);
        }

        /// <summary>
        /// Gets available COM ports.
        /// </summary>
        /// <returns>String array of COM ports.</returns>
        public string[] GetAvailableComPorts()
        {
            return m_serialPortSystemInfo.GetAvailableSerialPorts();
        }

        /// <summary>
        /// Gets the selected com port.
        /// </summary>
        /// <returns>integer of com port selected.</returns>
        public int GetSelectedPort()
        {
            return m_iSelectedComPort;
        }

        /// <summary>
        /// Sets the selected com port.
        /// </summary>
        /// <param name="iSelectedIndex">integer of com port selected.</param>
        public void SetSelectedComPort(int iSelectedIndex)
        {
            m_iSelectedComPort = iSelectedIndex;
        }

        /// <summary>
        /// Sets after connection whether connected through the instrument or com port.
        /// </summary>
        /// <param name="bConnectedThroughInstrument">Boolean true/false.</param>
        public void SetConnectedThroughInstrument(bool bConnectedThroughInstrument)
        {
            m_bConnectedThroughInstrument = bConnectedThroughInstrument;
        }

        /// <summary>
        /// True if connected through an instrument or false if not.
        /// </summary>
        /// <returns>Connected through the handheld.</returns>
        public bool GetConnectedThroughInstrument()
        {
            return m_bConnectedThroughInstrument;
        }

        /// <summary>
        /// Gets the instrument name.
        /// </summary>
        /// <returns>The name of the instrument.</returns>
        public string GetInstrumentName()
        {
            return m_strInstrumentName;
        }

        /// <summary>
        /// Sets the instrument name.
        /// </summary>
        /// <param name="strInstrumentName">The instrument name.</param>
        public void SetInstrumentName(string strInstrumentName)
        {
            if (strInstrumentName == null)
            {
                throw new ArgumentNullException("strInstrumentName");
            }

            m_strInstrumentName = strInstrumentName;
        }

        /// <summary>
        /// Connects to the instrument through.
        /// </summary>
        public void ConnectThroughInstrument()
        {
            // false marks the name as an instrument rather than a serial port.
            m_handheldConnectDisconnect.ConfigureDevice(GetInstrumentName(), false);
        }

        /// <summary>
        /// Connect to the com port through.
        /// </summary>
        public void ConnectThroughComPort()
        {
            // Having no port selected returns silently without connecting; an index past the end
            // of the port list throws instead.
            if (IsComPortSelected())
            {
                if (IsValidComPortSelected())
                {
                    m_handheldConnectDisconnect.ConfigureDevice(GetSelectedComPortName(), true);
                }
                else
                {
                    throw new ApplicationException("Valid Com Port was Not Selected");
                }
            }
        }

        /// <summary>
        /// Turn off the the handheld and all its systems, speach, power widget etc.
        /// </summary>
        public void Disconnect()
        {
            m_handheldConnectDisconnect.Disconnect();
        }

        /// <summary>
        /// True if com port selected is available on the computer.
        /// </summary>
        /// <returns>True/false</returns>
        public bool IsAvailablePort()
        {
            // Checks that the port is free by opening it and closing it again straight away. The
            // index is checked against the current port list, so a port that disappeared since
            // selection makes GetSelectedComPortName throw.
            bool isPortAvailable = m_serialPortCommunicationHandler.OpenComPort(GetSelectedComPortName(), false);
            
            if (isPortAvailable)
                m_serialPortCommunicationHandler.CloseComPort();

            return isPortAvailable;
        }

        /// <summary>
        /// True if the handheld is connected.
        /// </summary>
        /// <returns>True/false.</returns>
        public bool IsDeviceConnected { get { return m_handheldConnectionStatus.IsDeviceConnected; }}

        /// <summary>
        /// The last connected port name through instrument or serial.
        /// </summary>
        /// <returns>String of port name.</returns>
        public string LastConnectedPortName { get { return m_strLastConnectedPortName; } }

        /// <summary>
        /// True if the com port is selected.
        /// </summary>
        /// <returns>True/false.</returns>
        private bool IsComPortSelected()
        {
            // Any value other than -1 counts as selected, including other negative indexes.
            return (GetSelectedPort() != NO_PORT_SELECTED);
        }

        /// <summary>
        /// Gets the name of the selected com port.
        /// </summary>
        /// <returns>The name of a com port ie. COM1 </returns>
        private string GetSelectedComPortName()
        {
            if (IsValidComPortSelected() == false)
            {
                throw new ApplicationException("Valid Com Port was Not Selected");
            }

            // The port list is queried again on each call, so the index refers to the list as it
            // is now and not the list shown in the view. Example: index 1 with ports {COM1, COM3}
            // gives COM3.
            return GetAvailableComPorts()[GetSelectedPort()];
        }

        /// <summary>
        /// True if a valid com port that we are available to use.
        /// </summary>
        /// <returns>True/false.</returns>
        private bool IsValidComPortSelected()
        {
            // Only the upper bound is checked. Example: with 2 ports, indexes 0 and 1 pass and 2
            // fails.
            return (GetSelectedPort() < GetAvailableComPorts().Length);
        }

        /// <summary>
        /// Initialize the connection info.
        /// </summary>
        /// <param name="bIsConnectedThroughInstrument">Boolean.</param>
        /// <param name="strLastHandheldConnectionName">String.</param>
        /// <param name="strInstrumentName">String.</param>
        private void InitConnectionInformation(bool bIsConnectedThroughInstrument, string strLastHandheldConnectionName, string strInstrumentName)
        {
            SetConnectedThroughInstrument(bIsConnectedThroughInstrument);

            if (bIsConnectedThroughInstrument)
            {
                SetInstrumentName(strLastHandheldConnectionName);
            }
            else
            {
                SetInstrumentName(strInstrumentName);
            }
        }
        
        /// <summary>
        /// Initializes the com port selection to no port selected.
        /// </summary>
        private void InitComPorts()
        {
            SetSelectedComPort(NO_PORT_SELECTED);
        }

        private int m_iSelectedComPort;           // Combo box value
        private bool m_bConnectedThroughInstrument;  // Radio button instrument
        private string m_strInstrumentName;          // Text widget for connected instrument.
        private ISerialPortSystemInfo m_serialPortSystemInfo;
        private IHandheldConnectionStatus m_handheldConnectionStatus;
        private IHandheldConnectDisconnect m_handheldConnectDisconnect;
        private SerialPortCommunicationHandler m_serialPortCommunicationHandler;

        private string m_strLastConnectedPortName;
    }
}
