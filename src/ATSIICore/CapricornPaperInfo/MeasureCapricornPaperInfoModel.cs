using System;
using System.ComponentModel;
using System.Threading;
using AlraLio.Utility;
using ATSIICore.Jobs;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// Measures the paper on its own thread, checks it against the job's paper and keeps its paper
    /// information (and its reflectances, when the instrument gave some) for the job.
    /// </summary>
    public class MeasureCapricornPaperInfoModel : IMeasureCapricornPaperInfoModel
    {
        /// <summary>
        /// Limits handed to the verifier; paper measured farther than these from the job's paper is
        /// rejected.
        /// </summary>
        private const int MAX_DELTA_E = 10;
        private const double MAX_DENSITY_DIFFERENCE = 0.5;

        private readonly ICapricornPaperInfoContainer m_paperInfoContainer;
        private readonly ICapricornPaperMeasurer m_paperMeasurer;
        private readonly IMeasureCapricornPaperInfoVerifier m_verifier;
        private readonly IPaperRefls m_jobPaper;
        private readonly IJobColorSettings m_jobColorSettings;

        public event GenericEventHandler MeasurePaperCompletedEvent;
        public event PaperMeasurementErrorHandler MeasurePaperErrorEvent;
        public event GenericEventHandler MeasureRequestFromModelEvent;
        public event PaperMeasurementCompletedHandler PaperMeasurementCompleted;

        /// <summary>
        /// Where the outcome's events run (the dialog's thread); null: on the measuring thread.
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject { get; set; }

        public MeasureCapricornPaperInfoModel(ICapricornPaperInfoContainer paperInfoContainer, ICapricornPaperMeasurer paperMeasurer,
            IMeasureCapricornPaperInfoVerifier verifier, IPaperRefls jobPaper, IJobColorSettings jobColorSettings)
        {
            m_paperInfoContainer = paperInfoContainer;
            m_paperMeasurer = paperMeasurer;
            m_verifier = verifier;
            m_jobPaper = jobPaper;
            m_jobColorSettings = jobColorSettings;
        }

        /// <summary>
        /// The station button was pushed in paper mode.
        /// </summary>
        public void OnMeasurePaperRequestedFromInstrument()
        {
            GenericEventHandlerHelper.FireEvent(MeasureRequestFromModelEvent);
        }

        /// <summary>
        /// Returns at once; the outcome comes as MeasurePaperCompletedEvent and
        /// PaperMeasurementCompleted, or MeasurePaperErrorEvent.
        /// </summary>
        public void PerformMeasurePaperCommand()
        {
            // A new background thread per request, so it does not keep the process alive. Nothing
            // here stops two running at once; the presenter disables its triggers meanwhile.
            Thread thread = new Thread(MeasurePaper);
            thread.Name = "Measure paper";
            thread.IsBackground = true;
            thread.Start();
        }

        private void MeasurePaper()
        {
            TCapricornPaperMeasurement measurement;
            try
            {
                measurement = m_paperMeasurer.MeasureCapricornPaper();
                // Checked before anything is stored, so rejected paper leaves the container as it
                // was.
                if (!m_verifier.IsPaperMeasurementCloseToStandard(measurement, m_jobPaper.GetPaperColorData(), m_jobColorSettings.GetIllumOBS(),
                    MAX_DELTA_E, MAX_DENSITY_DIFFERENCE))
                {
                    FireError("Measured paper was inconsistent with the job's defined paper. Verify position of the read head on the paper and try again."
                        + Environment.NewLine + "If this problem continues, modify the job's defined paper in the Sheet Info section.");
                    return;
                }
                m_paperInfoContainer.SetCapricornPaperInfo(measurement.PaperInfo);
                // Reflectances are replaced only when the instrument sent some; otherwise the
                // earlier ones stay.
                if (measurement.PaperUVIncludedRefls != null)
                {
                    m_paperInfoContainer.SetPaperReflsFromPaperMeasurement(measurement.PaperUVIncludedRefls);
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here as an error event carrying its message, so no exception
                // escapes the thread.
                FireError(ex.Message);
                return;
            }
            // Outside the try, so a handler's exception is not reported as a measurement error.
            // The container is already updated when the handlers run.
            SynchronizedInvokeHelper.ExecuteOnCreateThread(SynchronizingObject, delegate
            {
                GenericEventHandlerHelper.FireEvent(MeasurePaperCompletedEvent);
                PaperMeasurementCompletedHandler completed = PaperMeasurementCompleted;
                if (completed != null)
                {
                    completed(measurement);
                }
            });
        }

        private void FireError(string message)
        {
            // Read once so the check and the call see the same delegate; with no subscriber the
            // error is dropped.
            PaperMeasurementErrorHandler handler = MeasurePaperErrorEvent;
            if (handler != null)
            {
                SynchronizedInvokeHelper.ExecuteOnCreateThread(SynchronizingObject, delegate { handler(message); });
            }
        }
    }
}
