/*
 * Read-only press settings: a per-side sheet limit per job, and sheet alignment override,
 * centering and zone offsets.
 */
namespace ATSIICore.Util
{
   public interface IPressToolOptions
   {
      int GetMaximumSheetsAllowedInJobPerSide();
      bool IsSheetAlignmentOverrideEnabled();
      bool IsSheetAlignmentCentered();
      int GetSheetAlignmentZoneOffset();
      int GetSheetAlignmentPartialZoneOffset();
   }
}
