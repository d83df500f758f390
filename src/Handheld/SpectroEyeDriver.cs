using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Threading;
using ATSIICore;
using AlraLio.Utility;
using AlraLio.XdsIII;

namespace Handheld
{
    /// <summary>
    /// Serial driver that waits for a user-triggered reading, then offloads it and measures again
    /// under each missing filter. Readings, handler calls and errors run on a timer thread, not the
    /// caller's thread.
    /// </summary>
    public class SpectroEyeDriver
    {
        // Command requesting a parameter query
        public static readonly string CMD_PARAMETER_REQUEST = " 0";

        // Response to parameter requests
        public static readonly string PARAMETER_RESPONSE_OK = "11";

        // Command requesting a target id (most instruments use 128)
        public static readonly string CMD_TARGET_ID_REQUEST = " 43";

        // Response to a target id request
        public static readonly string TARGET_ID_RESPONSE_OK = "49";

        // SpectroEye target type - index 4 of the response (counting from 0)
        // should return this value.
        public static readonly string TARGET_TECH_TYPE_SPECTROEYE = "6";

        // Command to query if a measurement has been performed
        // This is the command the item button would use to "take a measurement".
        // It does NOT actually query anything.
        // You must send this command, read the ECHO, and then read the RESPONSE.
        // You can assume the response will arrive in a different thread.
        public static readonly string CMD_QUERY_MEASUREMENT_PERFORMED = " 7";

        // Response to the measurement query.  Does NOT indicate if measurement
        // has been taken.
        public static readonly string QUERY_MEASUREMENT_PERFORMED_RESPONSE_OK = "18";

        // Index into the QUERY_MEASUREMENT_PERFORMED_RESPONSE for a positive result.
        public static readonly string HAS_MEASUREMENT = "1";

        // Command to query the spectral results of a measurement with params
        public static readonly string CMD_QUERY_SPECTRAL_RESULTS_AND_PARAMS = " 184 9 0";

        // Response to query of spectral results with params
        public static readonly string QUERY_SPECTRAL_RESULTS_AND_PARAMS_RESPONSE_OK = "185";

        // GetActualFilter and GetActualFilter response aren't relevant.

        // Command to set actual filter
        public static readonly string CMD_SET_ACTUAL_FILTER = " 178";

        // Response to set actual filter
        public static readonly string SET_ACTUAL_FILTER_RESPONSE_OK = "31";

        // Actual filter values (so when this driver promotes measurement modes, we
        // can do so to run the instrument)
        public static readonly string ACTUAL_FILTER_NO_FILTER = "1";
        /// <summary>
        /// The same codes are both sent with the set-filter command and matched against the filter
        /// field of a spectral response.
        /// </summary>
        public static readonly string ACTUAL_FILTER_POLARIZED_FILTER = "2";
        public static readonly string ACTUAL_FILTER_D65_FILTER = "3";

        // Command to take a measurement
        public static readonly string CMD_TAKE_MEASUREMENT = " 32";

        // Response to take measurement
        public static readonly string TAKE_MEASUREMENT_RESPONSE_OK = "37";

        /// <summary>
        /// A fixed culture so the decimal point in instrument replies parses the same on any
        /// machine locale.
        /// </summary>
        private static readonly CultureInfo PARSE_CULTURE = new CultureInfo("en-US");

        /// <summary>
        /// Polling period in milliseconds. A tick that starts while another tick still holds the
        /// lock is skipped, not queued.
        /// </summary>
        private const int PING_TIME = 100;

        /// <summary>
        /// Reflectance values start at this token of the split spectral response. Tokens 6 through
        /// 36 become the 31 values.
        /// </summary>
        private const int RESPONSE_SPECTRAL_RESULTS_REFLECTANCE_BASE_INDEX = 6;

        private GenericEventHandler m_userMeasurementReceivedHandler;
        private GenericEventHandler m_allMeasurementsReceivedHandler;
        private ErrorEventHandler m_errorEventReceivedHandler;
        private object m_timerTickLockObject = new object();

        private InstrumentConnection m_connection;
        private Timer m_timer;

        private bool m_bInitialized;
        private bool m_bDone;
        private ArrayList m_alCurrentMessage;
        private bool m_bGetD65FilterRefls;

        private double[] m_darrNoFilterRefls;
        private double[] m_darrPolarizedFilterRefls;
        private double[] m_darrD65FilterRefls;

        /// <summary>
        /// The timer is created stopped and only starts polling in StartListening, so commands sent
        /// by Initialize cannot interleave with polling.
        /// </summary>
        public SpectroEyeDriver(InstrumentConnection connection)
        {
            m_connection = connection;
            m_alCurrentMessage = new ArrayList();

            SetGetD65FilterRefls(false);

            // The due time is Timeout.Infinite, so nothing fires until Change is called.
            m_timer = new Timer(OnTimerTick, null, Timeout.Infinite, PING_TIME);
        }

        /// <summary>
        /// Proxy constructor
        /// </summary>
        protected SpectroEyeDriver()
        {
        }

        /// <summary>
        /// Order matters: the baud check is a retry loop that tolerates a cold start, the device
        /// check assumes the link already answers, and the clear discards any reading left from
        /// earlier. StartListening throws until this completes.
        /// </summary>
        public virtual void Initialize()
        {
            CheckBaudRate();
            CheckDeviceIsSpectroEye();
            ClearInstrumentMeasurements();

            m_bInitialized = true;
        }

        public virtual void SetGetD65FilterRefls(bool bGetD65FilterRefls)
        {
            m_bGetD65FilterRefls = bGetD65FilterRefls;
        }

        public virtual void StartListening()
        {
            CheckInitialized();

            // The tick holds this lock for a whole measurement cycle, so Change waits until any
            // running cycle ends.
            lock (m_timerTickLockObject)
            {
                m_timer.Change(PING_TIME, PING_TIME);
            }
        }

        public virtual void StopListening()
        {
            lock (m_timerTickLockObject)
            {
                m_timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        public virtual void AddUserMeasurementReceivedHandler(GenericEventHandler handler)
        {
            m_userMeasurementReceivedHandler += handler;
        }

        public virtual void AddAllMeasurementsReceivedHandler(GenericEventHandler handler)
        {
            m_allMeasurementsReceivedHandler += handler;
        }

        public virtual void AddErrorEventReceivedHandler(ErrorEventHandler handler)
        {
            m_errorEventReceivedHandler += handler;
        }

        /// <summary>
        /// This may be null before the first complete cycle. It is replaced, not copied, on each
        /// cycle.
        /// </summary>
        public virtual double[] GetNoFilterRefls()
        {
            return m_darrNoFilterRefls;
        }

        public virtual double[] GetPolarizedFilterRefls()
        {
            return m_darrPolarizedFilterRefls;
        }

        /// <summary>
        /// This depends only on the D65 flag, so it can return null or an array from an earlier
        /// cycle when the flag was set after a measurement.
        /// </summary>
        public virtual double[] GetD65FilterRefls()
        {
            if (!HasD65FilterRefls())
            {
                throw new System.ApplicationException("Cannot get D65 refls.");
            }
            return m_darrD65FilterRefls;
        }

        public virtual bool HasD65FilterRefls()
        {
            return m_bGetD65FilterRefls;
        }

        private void CheckInitialized()
        {
            if (!m_bInitialized)
            {
                throw new ApplicationException("Class not initialized.");
            }
        }

        private void FireUserMeasurementReceived()
        {
            GenericEventHandlerHelper.FireEvent(m_userMeasurementReceivedHandler);
        }

        private void FireAllMeasurementsReceived()
        {
            GenericEventHandlerHelper.FireEvent(m_allMeasurementsReceivedHandler);
        }

        private void FireErrorEventReceived(Exception ex)
        {
            ErrorEventHandler handler = m_errorEventReceivedHandler;
            if (handler != null)
            {
                handler(ex);
            }
        }

        /// <summary>
        /// Fires once for each received chunk. Bytes build up across chunks until a reply that
        /// starts with a colon and ends in CRLF is complete.
        /// </summary>
        private void OnMessageReceived(MessageReceivedEvent messageReceivedEvent)
        {
            lock (m_alCurrentMessage.SyncRoot)
            {
                byte[] data = ((EventByteData)messageReceivedEvent).Data;
                // XON (0x11) and XOFF (0x13) are dropped so that a flow-control byte after the
                // CRLF cannot hide the end of the message.
                for (int j = 0; j < data.Length; ++j)
                {
                    //Remove XON and XOFF from consideration, they will confound the inevitable uncertainty about when a
                    //measurement is completed.
                    if (data[j] != 0x11 && data[j] != 0x13)
                    {
                        m_alCurrentMessage.Add(data[j]);
                    }
                }

                //Now remove from the beginning of the collection until we find a colon.
                while (m_alCurrentMessage.Count > 0 && 
                    (byte)(m_alCurrentMessage[0]) != ':')
                {
                    m_alCurrentMessage.RemoveAt(0);
                }

                //If we're still here, the message is terminating with the last two items denoted by a CRLF...
                if (m_alCurrentMessage.Count > 1 && 
                    (byte)(m_alCurrentMessage[m_alCurrentMessage.Count - 2]) == '\r' &&
                    (byte)(m_alCurrentMessage[m_alCurrentMessage.Count - 1]) == '\n')
                {
                    // Read without a lock by SimpleSendAndBlock's polling loop. It is reset only
                    // by ResetBuffer.
                    m_bDone = true;
                }
            }
        }

        private void OnTimerTick(Object o)
        {
            // A zero wait means an overlapping tick returns at once instead of stacking up behind
            // a long measurement.
            if(Monitor.TryEnter(m_timerTickLockObject, 0))
            {
                try
                {
                    CheckForMeasurementTaken();
                }
                catch(Exception e)
                {
                    // Exceptions must not escape a timer callback, where they would end the
                    // process, so they go to the error handlers.
                    FireErrorEventReceived(e);
                }
                finally
                {
                    Monitor.Exit(m_timerTickLockObject);
                }
            }
        }

        /// <summary>
        /// Sending the query clears the instrument's pending reading. Its result is deliberately
        /// ignored.
        /// </summary>
        private void ClearInstrumentMeasurements()
        {
            //Clear the instrument's internal measurements by performing a HasMeasurement query.
            InstrumentHasMeasurement();
        }

        private string GetQueryMeasurementPerformedCommand()
        {
            return String.Format(";{0}\r\n", CMD_QUERY_MEASUREMENT_PERFORMED);
        }

        /// <summary>
        /// Determine if the instrument has a measurement to present, or if we're
        /// still waiting for that measurement to be taken.
        /// </summary>
        /// <returns>True if the instrument is ready to offload a reading; false otherwise.</returns>
        private bool InstrumentHasMeasurement()
        {
            // Reply tokens look like ":", "18", flag. Index 2 must exist, or this throws
            // IndexOutOfRange, which the tick reports as an error.
            string strResponse = SimpleSendAndBlock(GetQueryMeasurementPerformedCommand());
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            if (!QUERY_MEASUREMENT_PERFORMED_RESPONSE_OK.Equals(response[1]))
            {
                return false;
            }

            //Check measurement present result.
            if (!HAS_MEASUREMENT.Equals(response[2]))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Query the spectro eye for a measurement.  If one is found, offload the measurement and notify any listeners.
        /// </summary>
        private void CheckForMeasurementTaken()
        {
            // Order: announce the user's reading, store it under the filter it reports, fill in
            // the other filters, then clear and announce completion.
            if (InstrumentHasMeasurement())
            {
                FireUserMeasurementReceived();

                //Offload current measurement, promoting filter types.
                double[] refls;
                // INVALID leaves refls null and stores nothing, and every filter pass still runs,
                // including a no-filter pass.
                ActualFilterType measurementActualFilterType = 
                    QuerySpectralResults(out refls);
                //Save the measurement and its filter type.
                SetReflsFromActualFilterType(measurementActualFilterType, refls);
                
                //If the measurement wasn't taken with "no filter", set the filter and
                //take a measurement with it.
                if (measurementActualFilterType != ActualFilterType.NONE)
                {
                    MeasureReflsFromActualFilterType(ActualFilterType.NONE);
                }

                //Now do the D65 measurement if enabled and this instrument
                //returned a filter other than D65.
                if (measurementActualFilterType != ActualFilterType.D65 &&
                    m_bGetD65FilterRefls)
                {
                    // The D65 pass runs only when enabled, so GetD65FilterRefls can't report a
                    // value that was never measured this cycle.
                    MeasureReflsFromActualFilterType(ActualFilterType.D65);
                }

                //Now do a polarized filter.
                if (measurementActualFilterType != ActualFilterType.POLARIZED)
                {
                    // Polarized runs last, so the instrument is left set to the polarized filter
                    // unless the user's own reading was polarized.
                    MeasureReflsFromActualFilterType(ActualFilterType.POLARIZED);
                }

                // This clears the reading made by this driver's own triggers, so the next tick
                // does not treat it as a new user measurement.
                ClearInstrumentMeasurements();

                //We're done, notify all parties.
                FireAllMeasurementsReceived();
            }
        }

        private void SetReflsFromActualFilterType(ActualFilterType actualFilterType, double[] refls)
        {
            switch (actualFilterType)
            {
            case ActualFilterType.NONE:
                m_darrNoFilterRefls = refls;
                break;
            case ActualFilterType.POLARIZED:
                m_darrPolarizedFilterRefls = refls;
                break;
            case ActualFilterType.D65:
                m_darrD65FilterRefls = refls;
                break;
            }
        }

        /// <summary>
        /// The filter has to be set before triggering. The result is stored under the requested
        /// type, whatever filter the reply reports.
        /// </summary>
        private void MeasureReflsFromActualFilterType(ActualFilterType actualFilterType)
        {
            SetActualFilterOnInstrument(actualFilterType);
            InitiateMeasurement();

            double[] refls;
            QuerySpectralResults(out refls);
            SetReflsFromActualFilterType(actualFilterType, refls);
        }

        private void SetActualFilterOnInstrument(ActualFilterType actualFilterType)
        {
            string strFilter = GetFilterFromActualFilterType(actualFilterType);
            string strResponse = SimpleSendAndBlock(String.Format(";{0} {1}\r\n", 
                CMD_SET_ACTUAL_FILTER, 
                strFilter));
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            if (!SET_ACTUAL_FILTER_RESPONSE_OK.Equals(response[1]))
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Invalid response detected from SpectroEye."));
            }
        }

        /// <summary>
        /// INVALID and any other value throw, so this can never ask the instrument for an
        /// unsupported filter.
        /// </summary>
        internal static string GetFilterFromActualFilterType(ActualFilterType actualFilterType)
        {
            switch (actualFilterType)
            {
            default:
                throw new System.ApplicationException("Invalid actual filter type specified.");
            case ActualFilterType.NONE:
                return ACTUAL_FILTER_NO_FILTER;
            case ActualFilterType.POLARIZED:
                return ACTUAL_FILTER_POLARIZED_FILTER;
            case ActualFilterType.D65:
                return ACTUAL_FILTER_D65_FILTER;
            }
        }

        private void InitiateMeasurement()
        {
            string strResponse = SimpleSendAndBlock(String.Format(";{0}\r\n", CMD_TAKE_MEASUREMENT));
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            if (!TAKE_MEASUREMENT_RESPONSE_OK.Equals(response[1]))
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Invalid response detected from SpectroEye."));
            }
        }

        private ActualFilterType QuerySpectralResults(out double[] refls)
        {
            refls = null;
            string strResponse = SimpleSendAndBlock(String.Format(";{0}\r\n", 
                CMD_QUERY_SPECTRAL_RESULTS_AND_PARAMS));
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            if (!QUERY_SPECTRAL_RESULTS_AND_PARAMS_RESPONSE_OK.Equals(response[1]))
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Invalid response detected from SpectroEye."));
            }

            // The filter code is the fourth token from the end, so it does not depend on how many
            // reflectance tokens come before it.
            string strFilter = response[response.Length - 4];
            ActualFilterType filter = GetActualFilterTypeFromResponse(strFilter);
            if (filter != ActualFilterType.INVALID)
            {
                //Valid filter.  Also has measurement data.
                refls = GetReflsFromResponseParts(response);
            }

            return filter;
        }

        /// <summary>
        /// Any unknown code, including a reading that has no filter set, maps to INVALID instead of
        /// throwing.
        /// </summary>
        private ActualFilterType GetActualFilterTypeFromResponse(string strFilter)
        {
            if (ACTUAL_FILTER_NO_FILTER.Equals(strFilter))
            {
                return ActualFilterType.NONE;
            }
            if (ACTUAL_FILTER_POLARIZED_FILTER.Equals(strFilter))
            {
                return ActualFilterType.POLARIZED;
            }
            if (ACTUAL_FILTER_D65_FILTER.Equals(strFilter))
            {
                return ActualFilterType.D65;
            }
            //Good chance of this path, since we're pulling a measurement with "INVALID", 
            //which is not a valid filter to set.
            return ActualFilterType.INVALID;
        }

        private double[] GetReflsFromResponseParts(string[] responseParts)
        {
            // 31 bands, and the instrument's 0..1 fractions are scaled to percent. For example
            // "0.4523" becomes 45.23.
            double[] refls = new double[31];
            for (int j = RESPONSE_SPECTRAL_RESULTS_REFLECTANCE_BASE_INDEX; j < refls.Length + RESPONSE_SPECTRAL_RESULTS_REFLECTANCE_BASE_INDEX; ++j)
            {
                // If the reply has fewer than 37 tokens this throws, and the error is reported
                // through the tick's catch.
                refls[j - RESPONSE_SPECTRAL_RESULTS_REFLECTANCE_BASE_INDEX] = Double.Parse(responseParts[j], PARSE_CULTURE) * 100.0;
            }
            return refls;
        }

        /// <summary>
        /// This function synchronously waits for a list of data to be sent back.
        /// </summary>
        private string SimpleSendAndBlock(string strMessageToSend)
        {
            // The budget is counted in sleep steps, 100 sleeps of 200 ms, so the real wall time
            // can run past 20 s. The message reports the nominal value.
            int iTimeout = 20000;
            //Record the time, since we can't rely on iTimeout to be even close to the length of time actually elapsed.
            int iElapsedTime = iTimeout;
            // The buffer must be cleared before the listener is attached, or the tail of an
            // earlier reply could mark this one done.
            ResetBuffer();
            byte[] msgData = Encoding.ASCII.GetBytes(strMessageToSend);
            m_connection.AddMessageReceivedListener(OnMessageReceived);
            try
            {
                m_connection.SendAsync(msgData, 0, EIcpMessageType.MSG_ICP_ECHO);
                bool first = true;
                int iRetryCount = 0;
                int iMaxRetryCount = 10;
                int iSleepIncrement = 200;
                while (!m_bDone && iTimeout > 0)
                {
                    // While nothing has arrived, a 0xFF byte is sent on each later pass to prod
                    // the instrument.
                    if (!first && IsRecMessageEmpty())
                    {
                        m_connection.SendAsync(new byte[] { 0xff }, 0, EIcpMessageType.MSG_ICP_ECHO);
                        iRetryCount++;
                    }
                    first = false;
                    Thread.Sleep(iSleepIncrement);
                    iTimeout -= iSleepIncrement;
                    // Only the measurement query is resent, after every 10 prods with no reply,
                    // and the other commands are not. Resending a filter or trigger command could
                    // act twice.
                    if (!m_bDone && iRetryCount > 0 && iRetryCount % iMaxRetryCount == 0 &&
                        GetQueryMeasurementPerformedCommand().Equals(strMessageToSend) &&
                        IsRecMessageEmpty())
                    {
                        //Echo again to see if the other communication ports are causing a problem.
                        m_connection.SendAsync(msgData, 0, EIcpMessageType.MSG_ICP_ECHO);
                    }
                }
            }
            finally
            {
                // Removed in finally so a send failure can't leave stale listeners that append to
                // later replies.
                m_connection.RemoveMessageReceivedListener(OnMessageReceived);
            }
            if (!m_bDone)
            {
                throw new ApplicationException(String.Format(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Spectro Eye did not respond to command {0} within {1}ms."), 
                        strMessageToSend,
                        iElapsedTime));
            }
            return this.GetCurrentMessage();
        }

        private bool IsRecMessageEmpty()
        {
            lock (m_alCurrentMessage.SyncRoot)
            {
                return m_alCurrentMessage.Count == 0;
            }
        }
        private string GetCurrentMessage()
        {
            lock (m_alCurrentMessage.SyncRoot)
            {
                return Encoding.ASCII.GetString((byte[])m_alCurrentMessage.ToArray(typeof(byte)));
            }
        }

        private void ResetBuffer()
        {
            lock (m_alCurrentMessage.SyncRoot)
            {
                m_bDone = false;
                m_alCurrentMessage.Clear();
            }
        }

        /// <summary>
        /// Parse a response into the response parts.
        /// </summary>
        private String[] GetResponseParts(string strResponse)
        {
            // Tokens are split on single spaces, so a double space gives an empty token that
            // shifts the fixed indexes. Replies must have at least the ":" token and a status
            // token.
            strResponse = strResponse.Trim();
            String[] response = strResponse.Split(new char[] { ' ' });
            if (response.Length < 2)
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Invalid response detected from SpectroEye."));
            }
            return response;
        }

        /// <summary>
        /// This instrument comes standard at 9600.  Confirm we're actually using that baud rate.
        /// This also queries the totally unused "ID" number of the instrument - a non-validated 
        /// number entered at the factory.
        /// We will try a couple of times in case this is a cold start.
        /// </summary>
        private void CheckBaudRate()
        {
            // At most two attempts. A timeout throws out of SimpleSendAndBlock instead of counting
            // as a failed attempt.
            for (int j = 0; j < 2; ++j)
            {
                if (CheckInstrumentParameters())
                {
                    //Feedback confirms baud rate was when we found it to be.
                    return;
                }
            }
            //If we're here, the first two times had *NO* confirmation of baud rate.
            throw new ApplicationException(
                ResourceBundleATSIICore.GetResourceBundle().GetString(
                    "Invalid response detected from SpectroEye."));
        }

        /// <summary>
        /// Query the instrument parameters.  This will confirm the baud rate (HOPEFULLY).
        /// </summary>
        /// <returns>True if a valid response from the device confirms that it's in the right re-ordering.</returns>
        private bool CheckInstrumentParameters()
        {
            string strResponse = SimpleSendAndBlock(String.Format(";{0}\r\n", CMD_PARAMETER_REQUEST));
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            return PARAMETER_RESPONSE_OK.Equals(response[1]);
        }

        /// <summary>
        /// Verify that this device is a SpectroEye - This instrument claims the same PID
        /// as the SpectroScan, since they share the same drivers internally.  
        /// This fact causes misses during instrument detection.
        /// </summary>
        private void CheckDeviceIsSpectroEye()
        {
            string strResponse = SimpleSendAndBlock(String.Format(";{0}\r\n", CMD_TARGET_ID_REQUEST));
            String[] response = GetResponseParts(strResponse);

            //Check ok response.
            if (!TARGET_ID_RESPONSE_OK.Equals(response[1]))
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Invalid response detected from SpectroEye."));
            }

            //Now if it's not the DT Type that we expect, we're connected to something else.
            if (response.Length <= 4 || !TARGET_TECH_TYPE_SPECTROEYE.Equals(response[4]))
            {
                throw new ApplicationException(
                    ResourceBundleATSIICore.GetResourceBundle().GetString(
                        "Detected non-SpectroEye device."));
            }
        }
    }
}
