using System;
using ATSIICore.Calibration;
using GenericGUI;
using Handheld;
using AlraLio.Localization;
using AlraLio.Utility;
using ATSIICore.Connection.Handheld;

namespace ATSIICore.Connection.Handheld
{
    /// <summary>
    /// The HandheldConnectionPresenter translates user interface actions (like selection of
    /// combo box items) into model updates, and model updates into user interface updates.
    /// </summary>
    ///
    /// This class is the presenter-part of the connection MVP (Model-View-Presenter) pattern.
    /// It translates user interface actions (like selection of combo box items) into
    /// model updates, and model updates into user interface updates.
    public class HandheldConnectionPresenter
    {
        /// <summary>
        /// Constructor takes a view and model to construct a connection presenter.
        /// </summary>
        /// <param name="view">The view that this presenter will affect.</param>
        /// <param name="model">The model that this presenter will save its state to.</param>
        /// <param name="shower">The shower that we will use modal dialogs with.</param>
        /// This constructor fills out the view with the info it needs from the sate model
        /// and connects to the view's events.
        public HandheldConnectionPresenter(IHandheldConnectionView view, IHandheldConnectionModel model, IHandheldCalibrate calibrateModel, IShowerWait shower)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            if (calibrateModel == null)
            {
                throw new ArgumentNullException("calibrateModel");
            }
            if (shower == null)
            {
                throw new ArgumentNullException("shower");
            }

            m_view = view;
            m_model = model;
            m_calibrateModel = calibrateModel;
            m_shower = shower;

            // We were previously connected, so that means we stay connected.
            bool bConnectedThroughInstrument = m_model.GetConnectedThroughInstrument();
            // Order matters: enabled state and name first, then the port list, and
            // RefreshWidgetsEnabled last so that connection status overrides the radio-button
            // enabling.
            UpdateThroughInstrumentEnabledState(bConnectedThroughInstrument);
            UpdateInstrumentName();
            // The combo box is pre-selected only when the last connection was serial.
            UpdateComPorts(!bConnectedThroughInstrument);
            RefreshWidgetsEnabled();

            // Handlers are attached after initialisation; the OnComPortChanged calls inside
            // UpdateComPorts are direct calls, not view events.
            AddListeners();
        }

        private void AddListeners()
        {
            m_view.AddCloseHandler(OnClose);
            m_view.AddThroughInstrumentHandler(OnThroughInstrument);
            m_view.AddThroughSerialPortHandler(OnThroughSerialPort);
            m_view.AddComPortChangedHandler(OnComPortChanged);
            m_view.AddConnectHandler(OnConnect);
            m_view.AddCalibrateHandler(OnCalibrate);
            m_view.AddDisconnectHandler(OnDisconnect);
        }

        private class ConnectThroughInstrumentLongTask : ILongTask
        {
            /// <summary>
            /// obj must be the IHandheldConnectionModel passed to ShowWaitDialog.
            /// </summary>
            public void DoTask(Object obj)
            {
                ((IHandheldConnectionModel)obj).ConnectThroughInstrument();
            }
        }

        private class ConnectThroughComPortLongTask : ILongTask
        {
            /// <summary>
            /// obj must be the IHandheldConnectionModel passed to ShowWaitDialog.
            /// </summary>
            public void DoTask(Object obj)
            {
                ((IHandheldConnectionModel)obj).ConnectThroughComPort();
            }
        }

        /// <summary>
        /// Handles the Close event of the IHandheldConnectionView object.
        /// </summary>
        private void OnClose()
        {
            try
            {
                m_view.Close();
            }
            catch (Exception e)
            {
                m_shower.PopupErrorMessageBox(e);
            }
        }

        private void OnCalibrate()
        {
            try
            {
                m_calibrateModel.CalibrateDevice();
                // The prompt is shown only if CalibrateDevice returns without throwing; the
                // finally always resets the button.
                m_shower.PopupMessageBoxWithTitle(ResourceBundleATSIICore.GetResourceBundle().GetString("Check your handheld and follow the instructions displayed."), ResourceBundleATSIICore.GetResourceBundle().GetString("Handheld Calibration"));
            }
            catch (Exception e)
            {
                m_shower.PopupErrorMessageBox(e);
            }
            finally
            {
                m_view.SelectedCalibrateButton = false;
            }
        }

        /// <summary>
        /// Updates the com port widget enabled state if the instrument was selected not if the com port was selected.
        /// </summary>
        /// <param name="bEnabledState">Boolean.</param>
        private void UpdateThroughInstrumentEnabledState(bool bEnabledState)
        {
            m_view.EnabledInstrumentNameEdit = bEnabledState;
            m_view.EnabledInstrumentNameLabel = bEnabledState;

            m_view.EnabledSerialPortListBox = (!bEnabledState);
            m_view.SelectedThroughInstrumentBtn = bEnabledState;
            m_view.SelectedThroughSerialPortBtn = !bEnabledState;
        }

        /// <summary>
        /// Updates the instrument name in the connectoin dialog.
        /// </summary>
        private void UpdateInstrumentName()
        {
            m_view.InstrumentName = m_model.GetInstrumentName();
        }

        /// <summary>
        /// Updates the com ports combo box in the connection dialog.
        /// </summary>
        /// <param name="bIsSerial">True if the Connection was made with a COM port versus the Instrument widget.</param>
        private void UpdateComPorts(bool bIsSerial)
        {
            string[] availableComPorts = m_model.GetAvailableComPorts();

            // The cached count limits the loop below and the fallback in OnThroughSerialPort; it
            // is refreshed only here.
            m_iComPortCount = availableComPorts.Length;
            m_view.SetAvailableComPorts(availableComPorts);

            // We pass in whether we are connected and calling this function and verify that the last connect / disconnect was to the serial port.
            // If so then we attempt to update the widget to the last com port that was selected, otherwise the first.
            if (bIsSerial)
            {
                string strLastConnectedPort = m_model.LastConnectedPortName;
                bool bPortSelected = false;
                // A null or empty last port name skips the search and falls through to the first
                // port.
                if ((strLastConnectedPort != null) && (!strLastConnectedPort.Equals("")))
                {
                    for (int comNum = 0; comNum < m_iComPortCount; comNum++)
                    {
                        if (availableComPorts[comNum].Equals(strLastConnectedPort))
                        {
                            m_view.SetSelectedComPortIndex(comNum);
                            // SetSelectedComPortIndex is a view call, so the model is synced
                            // explicitly through OnComPortChanged.
                            OnComPortChanged();
                            bPortSelected = true;
                            break;
                        }
                    }
                }
                // If the last port is gone, the first port is used; with no ports at all, the
                // model keeps its previous selection.
                if (!bPortSelected)
                {
                    if (m_iComPortCount > 0)
                    {
                        m_view.SetSelectedComPortIndex(0);
                        OnComPortChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ThroughInstrument event of the IHandheldConnectionView object.
        /// This means that the state of the view was changed to the Through instrument radiobutton.
        /// </summary>
        private void OnThroughInstrument()
        {
            try
            {
                m_model.SetConnectedThroughInstrument(true);
                UpdateThroughInstrumentEnabledState(m_model.GetConnectedThroughInstrument());
            }
            catch (Exception e)
            {
                m_shower.PopupErrorMessageBox(e);
            }
        }

        /// <summary>
        /// Handles the ThroughSerialPort event of the IHandheldConnectionView object.
        /// This means that the state of the view was changed to the Through serial port radiobutton.
        /// </summary>
        private void OnThroughSerialPort()
        {
            try
            {
                m_model.SetConnectedThroughInstrument(false);
                UpdateThroughInstrumentEnabledState(m_model.GetConnectedThroughInstrument());
                var port = m_model.GetSelectedPort();

                // The model's port is shown; with none, the first port is chosen in the view and
                // the model, as UpdateComPorts does.
                if (port > -1)
                {
                    m_view.SetSelectedComPortIndex(port);
                }
                else
                {
                    if (m_iComPortCount > 0)
                    {
                        m_view.SetSelectedComPortIndex(0);
                        OnComPortChanged();
                    }
                }
            }
            catch (Exception e)
            {
                m_shower.PopupErrorMessageBox(e);
            }
        }

        /// <summary>
        /// Handles the Com Port Changed event of the IHandheldConnectionView object.
        /// </summary>
        private void OnComPortChanged()
        {
            try
            {
                // The view index is stored as is; a -1 from an empty combo becomes
                // NO_PORT_SELECTED.
                m_model.SetSelectedComPort(m_view.GetSelectedComPortIndex());
            }
            catch (Exception e)
            {
                m_shower.PopupErrorMessageBox(e);
            }
        }

        /// <summary>
        /// Handles the Connect event of the IHandheldConnectionView object.
        /// </summary>
        private void OnConnect()
        {
            // Declared outside the try so the catch can rebuild the port list for the mode that
            // was used.
            bool bWasConnectedThroughInstrument = false;
            try
            {
                bWasConnectedThroughInstrument = m_model.GetConnectedThroughInstrument();
                if (bWasConnectedThroughInstrument)
                {
                    m_model.SetInstrumentName(m_view.InstrumentName);
                    m_shower.ShowWaitDialog(new ConnectThroughInstrumentLongTask(), m_model, ResourceBundleATSIICore.GetResourceBundle().GetString("Connecting to handheld instrument"));
                    // The dialog closes only if the wait dialog returns without an exception.
                    m_view.Close();
                }
                else
                {
                    // The port is probed before connecting so a busy or missing port gets a
                    // specific message instead of the generic failure.
                    if (m_model.IsAvailablePort())
                    {
                        m_shower.ShowWaitDialog(new ConnectThroughComPortLongTask(), m_model, ResourceBundleATSIICore.GetResourceBundle().GetString("Connecting to handheld instrument"));
                        m_view.Close();
                    }
                    else
                    {
                        m_shower.PopupMessageBoxWithTitle(ResourceBundleATSIICore.GetResourceBundle().GetString("COM port either does not exist or is being used by another application. Please close any other application that might be using the port and try again. If the problem persists, try another port."), ResourceBundleATSIICore.GetResourceBundle().GetString("Connection Failure"));
                    }
                }
            }
            catch
            {
                m_shower.PopupMessageBoxWithTitle(ResourceBundleATSIICore.GetResourceBundle().GetString("Failed to connect to handheld device. Please close any other application that might be using the device and try again."), ResourceBundleATSIICore.GetResourceBundle().GetString("Connection Failure"));
                // Any failure, including a port removed since the list was built, re-reads the
                // ports so the combo matches the system.
                UpdateComPorts(!bWasConnectedThroughInstrument);
            }
            finally
            {
                m_view.SelectedConnectButton = false;
                // Runs on success and on failure so the buttons follow the real connection status.
                RefreshWidgetsEnabled();
            }
        }

        /// <summary>
        /// Handles the Disconnect event of the IHandheldConnectionView object.
        /// </summary>
        private void OnDisconnect()
        {
            try
            {
                m_model.Disconnect();
            }
            catch
            {
                m_shower.PopupMessageBoxWithTitle(ResourceBundleATSIICore.GetResourceBundle().GetString("Failed to disconnect from handheld device."), ResourceBundleATSIICore.GetResourceBundle().GetString("Disconnect Failure"));
            }
            finally
            {
                m_view.SelectedDisconnectButton = false;
                RefreshWidgetsEnabled();
            }
        }

        /// <summary>
        /// Refreshes the widget's enabled state.
        /// </summary>
        private void RefreshWidgetsEnabled()
        {
            bool bIsConnected = m_model.IsDeviceConnected;

            m_view.EnabledConnectBtn = !bIsConnected;
            // Calibrate is enabled only when connected and the calibration model supports it.
            m_view.EnabledCalibrateBtn = bIsConnected && m_calibrateModel.CalibrationSupported;
            m_view.EnabledDisconnectBtn = bIsConnected;

            // When not connected allow both to be selected in the view.
            // otherwise disable the one that is.
            if (bIsConnected)
            {
                // While connected, only the radio button for the active path stays enabled, which
                // prevents a path switch in mid-connection.
                bool bConnectedThroughInstrument = m_model.GetConnectedThroughInstrument();

                m_view.SelectedThroughInstrumentEnabled = bConnectedThroughInstrument;
                m_view.SelectedThroughSerialEnabled = !bConnectedThroughInstrument;
            }
            else
            {
                m_view.SelectedThroughInstrumentEnabled = true;
                m_view.SelectedThroughSerialEnabled = true;
            }
        }

        private IHandheldConnectionView m_view;
        private IHandheldConnectionModel m_model;
        private IShowerWait m_shower;
        private IHandheldCalibrate m_calibrateModel;
        private int m_iComPortCount;
    }
}
