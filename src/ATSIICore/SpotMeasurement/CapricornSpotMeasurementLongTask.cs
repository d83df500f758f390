/*
 * Runs one spot measurement on the instrument and keeps its result for later reads. DoTask builds
 * a command from the current density status and paper info, sends it with a 20-second timeout,
 * rejects replies the error checker flags, and unpacks the reply bytes into a
 * TCapricornSpotMeasurement. It then stores the reflectances and, depending on the instrument's
 * optics type, either the plain or the polarized density with a matching flag. The three getters
 * only return what the last DoTask stored, so they mean something only after it has run.
 */
using System;
using ATSIICore.Measurement.Capricorn;
using GenericGUI;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility;

namespace ATSIICore.SpotMeasurement
{
    public class CapricornSpotMeasurementLongTask : ICapricornSpotMeasurementLongTask, ILongTask
    {
        private readonly ICapricornIO capricornIO;
        private readonly ICapricornCommandFactory capricornCommandFactory;
        private readonly SimpleResultErrorChecker simpleResultErrorChecker;
        private readonly IDensityStatusContainer densityStatusContainer;
        private readonly ICapricornPaperInfoContainer paperInfoContainer;
        private readonly IInstrumentOpticsType opticsType;

        private double[] reflectances;
        private DENSITYSTRUCT measuredDensity;
        private bool isPolarizedDensity;

        public CapricornSpotMeasurementLongTask(ICapricornIO capricornIO,
            ICapricornCommandFactory capricornCommandFactory,
            SimpleResultErrorChecker simpleResultErrorChecker,
            IDensityStatusContainer densityStatusContainer,
            ICapricornPaperInfoContainer paperInfoContainer,
            IInstrumentOpticsType opticsType)
        {
            this.capricornIO = capricornIO;
            this.capricornCommandFactory = capricornCommandFactory;
            this.simpleResultErrorChecker = simpleResultErrorChecker;
            this.densityStatusContainer = densityStatusContainer;
            this.paperInfoContainer = paperInfoContainer;
            this.opticsType = opticsType;
        }

        /// <summary>
        /// Leaves every dependency null, so running the base DoTask on such an instance fails;
        /// subclasses can override the virtual members instead.
        /// </summary>
        protected CapricornSpotMeasurementLongTask() { }

        public virtual double[] GetSpotMeasurementReflectances()
        {
            return reflectances;
        }

        public DENSITYSTRUCT GetMeasuredDensity()
        {
            return measuredDensity;
        }

        public bool IsPolarizedDensity()
        {
            return isPolarizedDensity;
        }

        public virtual void DoTask(object obj)
        {
            // Reset to force exception if exception thrown from SpotMeasurement
            reflectances = null;

            // Unmanaged size of the result struct; the parse copies exactly this many bytes, so a
            // shorter reply fails.
            var readSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TCapricornSpotMeasurement));
            var capricornCommand = capricornCommandFactory.SpotMeasurement(
                densityStatusContainer.GetCurrentDensityStatus(), 
                paperInfoContainer.GetCapricornPaperInfo());

            var sendResult = capricornIO.SendAndReceive(capricornCommand, readSize, 20000 /* ms timeout*/);
            var error = simpleResultErrorChecker.GetError(sendResult);

            if (error != null)
                throw new SimpleResultErrorException(error);

            // Only reflectances was reset, so if anything up to here throws, measuredDensity and
            // isPolarizedDensity keep the previous measurement's values.
            var spotMeasurement = TryParseSpotMeasurementResult(readSize, sendResult);
            // Becomes null when the reply holds no usable spectrum, for example 31 zeros, so
            // callers must accept a null array even after success.
            reflectances = GetSpotMeasurementReflectances(spotMeasurement);

            var currentOpticsType = opticsType.InstrumentOpticsType;

            if (currentOpticsType == EOpticsType.NON_POLARIZED)
            {
                measuredDensity = spotMeasurement.MeasuredDensity;
                isPolarizedDensity = false;
                return;
            }
            
            if (currentOpticsType == EOpticsType.POLARIZED)
            {
                measuredDensity = spotMeasurement.MeasuredPolarizedDensity;
                isPolarizedDensity = true;
                return;
            }

            // Reached for any other optics type, after reflectances was already set from this
            // reply.
            throw new ApplicationException(string.Format("Optics type [{0}] not supported.", currentOpticsType));
        }
        
        private static double[] GetSpotMeasurementReflectances(TCapricornSpotMeasurement spotMeasurement)
        {
            if (HasRefls(spotMeasurement.MeasuredRefls))
                return spotMeasurement.MeasuredRefls;

            return null;
        }

        /// <summary>
        /// Any failure here, such as a null or short Response making Array.Copy throw or the
        /// deserializer rejecting the bytes, becomes one generic exception with a localized
        /// message, and the original error is dropped.
        /// </summary>
        private static TCapricornSpotMeasurement TryParseSpotMeasurementResult(int rawSize, SendResult result)
        {
            try
            {
                var data = result.Response;
                var response = new byte[rawSize];

                Array.Copy(data, 0, response, 0, response.Length);

                return (TCapricornSpotMeasurement)Marshal.RawDeserializeEx(response, typeof(TCapricornSpotMeasurement));
            }
            catch
            {
                throw new Exception(ResourceBundleATSIICore.GetResourceBundle().GetString("Invalid reflectance data received from instrument for Spot Measurement command."));
            }
        }

        /// <summary>
        /// True only for exactly 31 values with at least one nonzero; a 30-value array or 31 zeros
        /// gives false.
        /// </summary>
        private static bool HasRefls(double[] refls)
        {
            if (refls != null &&
                refls.Length == 31)
                for (var i = 0; i < 31; i++)
                    if (refls[i] != 0.0) return true;

            return false;
        }
    }
}
