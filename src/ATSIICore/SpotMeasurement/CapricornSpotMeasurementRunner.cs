/*
 * Shows a wait dialog while the spot measurement task runs, then packs the task's reflectances,
 * density and polarization flag into an EventHandheld. Any exception that reaches Run is shown to
 * the user and turned into a null return, so callers must check for null.
 */
using System;
using Handheld;
using GenericGUI;

namespace ATSIICore.SpotMeasurement
{
    public class CapricornSpotMeasurementRunner
    {
        private readonly ICapricornSpotMeasurementLongTask task;

        private readonly ShowerWaitDialog waitShower;

        public CapricornSpotMeasurementRunner(ICapricornSpotMeasurementLongTask task, ShowerWaitDialog waitShower)
        {
            this.task = task;
            this.waitShower = waitShower;
        }

        /// <summary>
        /// Leaves task and shower null, so only subclasses that override Run can use it.
        /// </summary>
        protected CapricornSpotMeasurementRunner() { }

        public virtual EventHandheld Run()
        {
            try
            {
                PerformSpotMeasurement();
                return new EventHandheld(new HandheldData(task.GetSpotMeasurementReflectances(),
                    task.GetMeasuredDensity(), task.IsPolarizedDensity()));
            }
            catch (Exception ex)
            {
                waitShower.PopupErrorMessageBox(ex);
                return null;
            }
        }

        private void PerformSpotMeasurement()
        {
            waitShower.ShowWaitDialog(task, null, ResourceBundleATSIICore.GetResourceBundle().GetString("Conducting Spot Measurement"));
        }
    }
}
