using System;
using System.Globalization;
using System.Text;
using ATSIICore.Errors;
using ATSIICore.Exceptions;
using ATSIICore.Util;
using AlraLio.Utility.Logging;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Opens the link to the instrument and checks that this software can work with it: its OEM
    /// type against the application, its optics, its type against the density-only setting, and
    /// a new lamp or read head that needs its replacement procedure first. Then reads its track
    /// length. Each command is answered within 2 s; any failure closes the link and throws an
    /// ExceptionIntelliTraxConnection that tells the user what to do.
    /// </summary>
    public class CapricornConnectionCreator : ICapricornConnectionState, IReconnectConnection, IInstrumentOpticsType, IDisposable
    {
        private const int READ_SIZE = 1024;
        private const uint COMMAND_TIMEOUT = 2000;
        /// <summary>
        /// Applying the track length can take up to 60 s, where every other command gets 2 s.
        /// </summary>
        private const uint SET_TRACK_LENGTH_TIMEOUT = 60000;

        /// <summary>
        /// Replies are compared with ==, so a reply only matches if its text is exactly this, with
        /// no padding or terminator.
        /// </summary>
        private const string OEM_ALRALIO = "1";
        private const string INSTRUMENT_TYPE_DENSITOMETER = "3";

        /// <summary>
        /// Bits of the hex "ST" reply. For example, "30000000" parses to 0x30000000, which has both
        /// STATUS_NEW_LAMP and STATUS_NEW_READ_HEAD set.
        /// </summary>
        private const uint STATUS_NEW_LAMP = 0x10000000;
        private const uint STATUS_NEW_READ_HEAD = 0x20000000;
        private const uint STATUS_NEW_READ_HEAD_2 = 0x40000000;

        private const string CONTACT_DETAILS = "Contact your closest office or reseller for assistance.";

        private readonly ICapricornInstrumentConnectionWrapper m_connection;
        private readonly IErrorBroadcaster m_errorBroadcaster;
        private readonly ICapricornCommandFactory m_commandFactory;
        private readonly IErrorChecker m_errorChecker;
        private readonly InstrumentOptions m_instrumentOptions;
        private readonly IConfigurationSettings m_configurationSettings;

        /// <summary>
        /// Set by CheckInstrument as each of its steps passes, and left at the default until a
        /// check gets that far.
        /// </summary>
        private bool m_bIsDensityOnlyDevice;
        private EOpticsType m_eOpticsType;
        private double m_dTrackLength;

        public CapricornConnectionCreator(ICapricornInstrumentConnectionWrapper connection, IErrorBroadcaster errorBroadcaster,
            ICapricornCommandFactory commandFactory, IErrorChecker errorChecker, InstrumentOptions instrumentOptions,
            IConfigurationSettings configurationSettings)
        {
            m_connection = connection;
            m_errorBroadcaster = errorBroadcaster;
            m_commandFactory = commandFactory;
            m_errorChecker = errorChecker;
            m_instrumentOptions = instrumentOptions;
            m_configurationSettings = configurationSettings;
        }

        public bool IsDensityOnlyDevice
        {
            get { return m_bIsDensityOnlyDevice; }
        }

        public EOpticsType InstrumentOpticsType
        {
            get { return m_eOpticsType; }
        }

        /// <summary>
        /// The track length the instrument reported, in mm.
        /// </summary>
        public double TrackLength
        {
            get { return m_dTrackLength; }
        }

        public bool IsDeviceConnected
        {
            get { return m_connection.IsConnected(); }
        }

        public bool IsConnected()
        {
            return m_connection.IsConnected();
        }

        public uint GetEthernetPort()
        {
            return m_instrumentOptions.GetCapricornPort();
        }

        /// <summary>
        /// Sets up the link to the named instrument; result gets the link's error code.
        /// </summary>
        public bool CreateConnection(string name, int port, ref int result)
        {
            SimpleResult connectResult = m_connection.CreateConnection(name, (uint)port);
            result = connectResult.ErrorCode;
            return connectResult.Success;
        }

        /// <summary>
        /// Opens the link set up by CreateConnection and checks the instrument.
        /// </summary>
        public void EstablishConnection(string name)
        {
            if (!m_connection.Connect())
            {
                throw new ExceptionIntelliTraxConnection(String.Format("Could not connect to the instrument [{0}].", name),
                    "Check that the instrument is switched on and on the network, and try again.");
            }
            // A first connection only reads the track length. Only Reconnect has the instrument
            // apply it again.
            CheckInstrument(false);
        }

        /// <summary>
        /// Closes the link and opens it again on the port of the instrument options, then checks
        /// the instrument and has it apply its track length again.
        /// </summary>
        public bool Reconnect(string name, uint port)
        {
            // Stops the instrument's events while the old link is still open, before it is closed.
            DisposeConnection();
            if (!m_connection.ReconnectConnection(name, m_instrumentOptions.GetCapricornPort()))
            {
                return false;
            }
            try
            {
                CheckInstrument(true);
            }
            catch (ExceptionIntelliTraxConnection ex)
            {
                ATSIIScanLogger.LogException(ex);
                return false;
            }
            return true;
        }

        public void Disconnect()
        {
            // Does nothing on a link that is not connected.
            if (m_connection.IsConnected())
            {
                DisposeConnection();
                m_connection.Disconnect();
            }
        }

        public void Dispose()
        {
            // Stops the events first, then lets the wrapper close the link.
            DisposeConnection();
            m_connection.Dispose();
        }

        /// <summary>
        /// Stops the instrument's events on a live link.
        /// </summary>
        private void DisposeConnection()
        {
            if (!m_connection.IsConnected())
            {
                return;
            }
            SendResult result = m_connection.SendAndReceive(m_commandFactory.DisableInstrumentEvents());
            // A failure here is only logged, so closing or reconnecting carries on.
            if (m_errorChecker.GetError(result) != null)
            {
                ATSIIScanLogger.LogWarning("The instrument did not stop its events.");
            }
        }

        private void CheckInstrument(bool bSetTrackLength)
        {
            try
            {
                m_errorBroadcaster.ClearErrors();
                // Sent first. Its reply is not used, but a missing reply still fails the check
                // through Send.
                Send(m_commandFactory.Configure(), COMMAND_TIMEOUT);

                string oemType = Send(m_commandFactory.GetOEMTypeCommand(), COMMAND_TIMEOUT);
                // The OEM type is refused only when running as the Belrero application.
                if (m_configurationSettings.IsBelreroApplication() && oemType == OEM_ALRALIO)
                {
                    throw new ExceptionIntelliTraxConnection("The scanning instrument is not compatible with this version of the software.", CONTACT_DETAILS);
                }

                // A non-numeric reply makes Int32.Parse throw a FormatException, which is handled
                // below. Any number casts to the enum, so the next line catches values it does not
                // name.
                EOpticsType opticsType = (EOpticsType)Int32.Parse(Send(m_commandFactory.GetOpticsTypeCommand(), COMMAND_TIMEOUT), CultureInfo.InvariantCulture);
                if (opticsType != EOpticsType.NON_POLARIZED && opticsType != EOpticsType.POLARIZED)
                {
                    throw new ExceptionIntelliTraxConnection(String.Format("The instrument optics type [{0}] is not compatible with this version of the software.", opticsType), CONTACT_DETAILS);
                }
                m_eOpticsType = opticsType;

                // Only a densitometer with spectral software is refused. A spectrophotometer is
                // accepted in density-only mode too.
                bool bDensitometer = Send(m_commandFactory.GetInstrumentTypeCommand(), COMMAND_TIMEOUT) == INSTRUMENT_TYPE_DENSITOMETER;
                if (bDensitometer && !m_configurationSettings.IsDensityOnly())
                {
                    throw new ExceptionIntelliTraxConnection("Instrument type [DENSITOMETER] does not match software type.",
                        "Software is in Spectral mode and instrument is not a spectrophotometer.");
                }
                m_bIsDensityOnlyDevice = bDensitometer;

                // Parsed as plain hex digits, so a reply with a "0x" prefix would be a
                // FormatException.
                uint status = UInt32.Parse(Send(m_commandFactory.CreateGenericCommandBytes("ST"), COMMAND_TIMEOUT), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                // The read head is checked before the lamp. With both bits set, the user is sent
                // to the read head procedure first.
                if ((status & (STATUS_NEW_READ_HEAD | STATUS_NEW_READ_HEAD_2)) != 0)
                {
                    throw new ExceptionIntelliTraxConnection("Instrument has a new read head.",
                        "Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Read Head Replacement procedure.");
                }
                if ((status & STATUS_NEW_LAMP) != 0)
                {
                    throw new ExceptionIntelliTraxConnection("Instrument has a new lamp.",
                        "Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Lamp Replacement procedure.");
                }

                // Parsed with the invariant culture, so a reply such as "652.5" reads the same
                // whatever the PC's locale.
                m_dTrackLength = Double.Parse(Send(m_commandFactory.GetTrackLength(), COMMAND_TIMEOUT), CultureInfo.InvariantCulture);
                if (bSetTrackLength)
                {
                    Send(m_commandFactory.SetTrackLength(), SET_TRACK_LENGTH_TIMEOUT);
                }
            }
            catch (ExceptionIntelliTraxConnection)
            {
                // Closes the link so a half-checked instrument is never left connected.
                m_connection.Disconnect();
                throw;
            }
            catch (FormatException ex)
            {
                m_connection.Disconnect();
                // Turns an unreadable reply into the connection exception, so callers such as
                // Reconnect only need to catch that one type.
                throw new ExceptionIntelliTraxConnection("The instrument gave a reply this software does not understand: " + ex.Message, CONTACT_DETAILS);
            }
        }

        /// <summary>
        /// Sends a command and returns the instrument's reply text.
        /// </summary>
        private string Send(byte[] command, uint timeout)
        {
            SendResult result = m_connection.SendAndReceive(command, READ_SIZE, timeout);
            if (m_errorChecker.HasError(result))
            {
                throw new ExceptionIntelliTraxConnection("The instrument did not answer a command.",
                    "Check that the instrument is switched on and on the network, and try again.");
            }
            // The status byte has already been stripped by the wrapper, so this is the reply data
            // only.
            return Encoding.ASCII.GetString(result.Response);
        }
    }
}
