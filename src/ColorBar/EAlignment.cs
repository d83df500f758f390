/*
 * Alignment choices. AlignmentMax comes after the four real values, so it equals 4.
 */
namespace ColorBar
{
   public enum EAlignment
   {
      LeftAlignment,
      RightAlignment,
      CenterAlignment,
      AutoAlignment,
      AlignmentMax
   }
}
