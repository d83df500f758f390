/*
 * Receives three integer console values in the order nm460, nm540, nm620.
 */
namespace ATSIICore.Util
{
   public interface ITableTopValues
   {
      void SetConsoleValues(int nm460, int nm540, int nm620);
   }
}
