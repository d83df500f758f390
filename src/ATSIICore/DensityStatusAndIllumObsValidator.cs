using ATSIICore;
using ATSIICore.Targets;
using AlraLio.ColorEnumerations;

namespace ATSIICore
{
    /// <summary>
    /// Used to validate colors for Density Status and Illum/Obs
    /// </summary>
    public class DensityStatusAndIllumObsValidator
    {
        /// <summary>
        /// Checks if the color in colorData has the given Illum/Obs and (Density Status if Lab).
        /// It throws an exception if this is not valid.  No action means everything is fine.
        /// </summary>
        /// <param name="colorData"></param>
        /// <param name="eIllumObs"></param>
        /// <param name="eDensityStatus"></param>
        public static void ValidateColorData(ColorData colorData, EIllumObs eIllumObs, EDensityStatus eDensityStatus)
        {
            // Throws an ApplicationException, not an ArgumentException, so callers catching
            // argument errors will not catch this.
            if (!IsColorDataValid(colorData, eIllumObs, eDensityStatus))
                throw new System.ApplicationException("Invalid Illuminant Observer or Density Status for Color Data.");
        }

        /// <summary>
        /// Checks if the color in colorData has the given Illum/Obs and (Density Status if Lab).
        /// Returns true if it does, false otherwise.  No exceptions thrown.
        /// </summary>
        /// <param name="colorData"></param>
        /// <param name="eIllumObs"></param>
        /// <param name="eDensityStatus"></param>
        /// <returns></returns>
        public static bool IsColorDataValid(ColorData colorData, EIllumObs eIllumObs, EDensityStatus eDensityStatus)
        {
            // Reflectance data is accepted whatever illuminant and density status are asked for,
            // since it is checked before Lab.
            if (colorData.IsReflsAvailable())
                return true;
            // Data with neither reflectances nor Lab is never valid.
            if (!colorData.IsLabAvailable())
                return false;
            // Lab data must match both the illuminant/observer and the density status exactly.
            if
                (colorData.GetIllumOBS() != eIllumObs ||
                 colorData.GetDensityStatus() != eDensityStatus)
                return false;
            return true;
        }

        /// <summary>
        /// Same as IsColorDataValid but extracts the color data out of a target color.  The target color
        /// must either be a paper or solid.  Thows an argument exception otherwise.
        /// </summary>
        public static bool IsTargetColorValid(TargetColor tc, EIllumObs eIllumObs, EDensityStatus eDensityStatus)
        {
            // Only paper and solid patches are accepted; any other patch type throws before the
            // colour data is looked at.
            if (tc.ColorType != ColorBar.EPatchType.PAPER && tc.ColorType != ColorBar.EPatchType.SOLID)
                throw new System.ArgumentException("Target Color must be a Paper or a Solid", "tc");
            return IsColorDataValid(tc.ColorData, eIllumObs, eDensityStatus);
        }
    }
}
