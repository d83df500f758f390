namespace ATSIICore.Util
{
   public interface IMeasurementOptions
   {
      /// <summary>
      /// The warmup wait is in milliseconds and may differ for Belrero jobs.
      /// </summary>
      int GetVacuumWarmupSleepMS(bool isBelrero);
   }
}
