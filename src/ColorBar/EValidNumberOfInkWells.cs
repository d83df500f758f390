/*
 * Starts at 1, so each value equals its inkwell count; MAX_INKWELLS is 4.
 */
namespace ColorBar
{
   public enum EValidNumberOfInkWells
   {
      ONE_INKWELL = 1,
      TWO_INKWELLS,
      THREE_INKWELLS,
      MAX_INKWELLS
   }
}
