/*
 * Builds the wide tolerance MVP for a given view and tolerance factor.
 */
using ATSIICore.TargetTolerance;

namespace ATSIICore.WideTolerance
{
   public interface IWideToleranceMVPBuilder
   {
      void BuildWideToleranceMVP(IWideToleranceView view, IWideToleranceFactor wideToleranceFactor);
   }
}
