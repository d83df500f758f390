/*
 * Exposes a single operation, ResetPatchZones, with no arguments or result.
 */
namespace ColorBar
{
   public interface IPatchReInitializer
   {
      void ResetPatchZones();
   }
}
