/*
 * Four settable double coordinates, two X and two Y, for manual tracking.
 */
namespace ColorBar
{
   public interface IManualTrackingPositions
   {
      double X1Position { get; set; }
      double X2Position { get; set; }
      double Y1Position { get; set; }
      double Y2Position { get; set; }
   }
}
