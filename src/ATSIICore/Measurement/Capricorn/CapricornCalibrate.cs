/*
 * Drives instrument calibration. SetupCalibration shows an instruction dialog with an embedded
 * image and returns the dialog's result. Calibrate sends the calibrate command and fires
 * CalibrationSucceeded when it works. GetLastCalibratedTime asks the instrument when it was last
 * calibrated. Both instrument commands first check the connection, turn error broadcasting off for
 * the exchange and back on in a finally block. They report failures through the user-error adder
 * instead of throwing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using ATSIICore.Driver.Commands;
using ATSIICore.Errors;
using AlraLio.Utility;
using AlraLio.Utility.Logging;
using System.Drawing;

namespace ATSIICore.Measurement.Capricorn
{
    public class CapricornCalibrate : ICalibrate
    {
        private readonly ICapricornConnectionState m_connection;
        private readonly ICapricornIO m_capricornIO;
        private readonly IErrorBroadcaster m_errorBroadcaster;
        private readonly IErrorChecker m_errorChecker;
        private readonly IUserErrorAdder m_errorAdder;
        private readonly ICommandEncoderFactory m_commandFactory;
        private readonly IDateTime m_dateTime;
        private readonly IShowerHolder _showerHolder;

        public event GenericEventHandler CalibrationSucceeded;

        public CapricornCalibrate(ICapricornConnectionState connection,
            ICapricornIO capricornIO,
            IErrorBroadcaster errorBroadcaster,
            IErrorChecker errorChecker,
            IUserErrorAdder errorAdder,
            ICommandEncoderFactory commandFactory,
            IDateTime dateTime,
            IShowerHolder showerHolder)
        {
            m_connection = connection;
            m_capricornIO = capricornIO;
            m_errorBroadcaster = errorBroadcaster;
            m_errorChecker = errorChecker;
            m_errorAdder = errorAdder;
            m_commandFactory = commandFactory;
            m_dateTime = dateTime;
            _showerHolder = showerHolder;
        }

        public bool SetupCalibration()
        {

            // The image can be null when the embedded resource is missing. The two direction
            // strings are joined with a blank line between them.
            GenericGUI.ShowerWaitDialog shower = _showerHolder.Shower;
            Image directImage = GetPerformCalibrationImage();

            string directions = ResourceBundleATSIICore.GetResourceBundle().GetString("capricorn.calibrate.directions1") + Environment.NewLine + Environment.NewLine + ResourceBundleATSIICore.GetResourceBundle().GetString("capricorn.calibrate.directions2");

            return shower.PopupCancelMessageBoxWithImage(directions, ResourceBundleATSIICore.GetResourceBundle().GetString("capricorn.calibrate.directions.title"), directImage); 
        }
        public bool Calibrate()
        {
            if (!m_connection.IsConnected())
            {
                ATSIIScanLogger.LogWarning("Instrument was not connected.  Aborting Calibration.");
                return false;
            }
            // Error broadcasting is off during the command and turned back on in finally, whatever
            // the outcome.
            m_errorBroadcaster.BroadcastErrors(false);
            ATSIIScanLogger.LogEvent("Starting Calibration");
            try
            {
                // The command is stamped with the time from the injected IDateTime, not read from
                // the system clock here.
                ICommandEncoder commandEncoder = m_commandFactory.CalibrateCommand(m_dateTime.Now);

                // This call allows a 1024-byte response and a timeout of 20000.
                // GetLastCalibratedTime uses the single-argument overload instead.
                SendResult receivedStreamInfo = m_capricornIO.SendAndReceive(commandEncoder.GetCommandStream(), 1024, 20000);
                if (m_errorChecker.HasError(receivedStreamInfo))
                {
                    ATSIIScanLogger.LogEvent("Calibration failed starting the calibration");
                    return false;
                }
            }
            catch (Exception exception)
            {
                ATSIIScanLogger.LogException(exception);
                // Exceptions become a user error and a false result, so the caller only sees the
                // bool.
                m_errorAdder.AddUserError(exception.Message, exception.StackTrace);
                return false;
            }
            finally
            {
                m_errorBroadcaster.BroadcastErrors(true);
            }

            ATSIIScanLogger.LogEvent("Ending Calibration");
            // This fires after the finally block and outside the try. An exception thrown by a
            // subscriber therefore reaches the caller instead of becoming a user error.
            GenericEventHandlerHelper.FireEvent(CalibrationSucceeded);
            return true;
        }

        public DateTime GetLastCalibratedTime()
        {
            // Unlike Calibrate, a disconnected instrument here yields DateTime.Now rather than the
            // failure value DateTime.MinValue.
            if (!m_connection.IsConnected())
            {
                ATSIIScanLogger.LogWarning("Instrument was not connected.  Reporting current time as last calibration time.");
                return DateTime.Now;
            }

            m_errorBroadcaster.BroadcastErrors(false);
            ATSIIScanLogger.LogEvent("Starting GetLastCalibrationTime command");
            try
            {
                ICommandEncoder commandEncoder = m_commandFactory.LastCalibrateCommand();

                SendResult receivedStreamInfo = m_capricornIO.SendAndReceive(commandEncoder.GetCommandStream());

                SimpleResultError error = m_errorChecker.GetError(receivedStreamInfo);
                // An instrument error is recorded but does not stop the method; the response is
                // still decoded below.
                if (error != null)
                {
                    m_errorAdder.AddUserError(new UserError(error.Message, error.Details));
                }

                ATSIIScanLogger.LogEvent("Ending GetLastCalibrationTime");

                // Returning inside the try still runs the finally, so broadcasting is restored. A
                // decode failure throws ArgumentException, which the catch turns into a user
                // error, and the method then returns DateTime.MinValue.
                return GetDateTimeFromReceiveBuffer(receivedStreamInfo.Response);

            }
            catch (Exception exception)
            {
                ATSIIScanLogger.LogException(exception);
                m_errorAdder.AddUserError(new UserError(exception.Message,exception.StackTrace));
            }
            finally
            {
                m_errorBroadcaster.BroadcastErrors(true);
            }
            ATSIIScanLogger.LogEvent("GetLastCalibrationTime failed");
            return DateTime.MinValue;

        }

        /// <summary>
        /// Reads the first eight bytes as a little-endian Int64 tick count. A buffer shorter than
        /// eight bytes, or a tick value outside DateTime's range, is rethrown as ArgumentException
        /// with the original as the inner exception.
        /// </summary>
        private static DateTime GetDateTimeFromReceiveBuffer(byte[] byReceiveBuffer)
        {
            BinaryReader binRdr = new BinaryReader(new MemoryStream(byReceiveBuffer));
            try
            {
                long ticks = binRdr.ReadInt64();
                return new DateTime(ticks);
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ResourceBundleATSIICore.GetResourceBundle().GetString("Did not receive a valid last calibration time from the instrument."), ex);
            }
        }

        static Image GetPerformCalibrationImage()
        {
            // Returns null when the manifest resource is not found.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ATSIICore.whiteCalDouble.PNG");
            Image calImage = null;
            if (stream != null)
            {
                calImage = Image.FromStream(stream);
            }

            return calImage;
        }
    }
}
