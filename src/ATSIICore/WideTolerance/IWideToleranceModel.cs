/*
 * Wide tolerance model: a value that can be set and read, plus read-only minimum and maximum.
 */
namespace ATSIICore.WideTolerance
{
   public interface IWideToleranceModel
   {
      double GetMinValue();
      double GetMaxValue();
      void SetValue(double dValue);
      double GetValue();
   }
}
