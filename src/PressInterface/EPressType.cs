/*
 * Press kinds. PRESS_MAX comes after the four real values, so it equals 4.
 */
namespace PressInterface
{
   public enum EPressType
   {
      PRESS_NONPERFECTED,
      PRESS_PERFECTING,
      PRESS_SUPER_PERFECTING,
      PRESS_PERFECTING_REVERSE,
      PRESS_MAX
   }
}
