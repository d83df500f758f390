namespace ATSIICore.Util
{
   /// <summary>
   /// The answer can differ for Belrero jobs, so callers pass the job kind.
   /// </summary>
   public interface IInkShiftOptions
   {
      bool GetInkBumpEnabled(bool isBelreroJob);
   }
}
