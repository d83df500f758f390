using ATSIICore;
using AlraLio.ColorEnumerations;

namespace ATSIICore.Targets
{
    /// <summary>
    /// The Target Color Utility contains common utility functions.
    /// </summary>
    public class TargetColorUtility
    {
        /// <summary>
        /// Get the Tint Percentages for a specified TargetColor.
        /// </summary>
        /// <param name="tc">The Target Color.</param>
        /// <returns>An array of up to 3 elements holding the supported tint percentages, in order.</returns>
        public int[] GetTintPercentages(TargetColor tc)
        {
            // Each slot is read only if every earlier slot is supported, so a gap in support ends
            // the list at the first unsupported slot.
            int t1;
            if(tc.SupportsTintPercent1)
            {
                t1 = tc.TintPercent1;
            }
            else
            {
                // Empty array, not null, so callers can iterate or check Length without a null
                // test; a solid target ends up here.
                return new int[0];
            }

            int t2;
            if (tc.SupportsTintPercent2)
            {
                t2 = tc.TintPercent2;
            }
            else
            {
                // Single-tint target, e.g. a 50% tint returns { 50 }.
                return new int[] { t1 };
            }

            int t3;
            if (tc.SupportsTintPercent3)
            {
                t3 = tc.TintPercent3;
            }
            else
            {
                return new int[] { t1, t2 };
            }

            // All three slots supported, e.g. a gray balance built with 20, 40 and 60 returns {
            // 20, 40, 60 }.
            return new int[] { t1, t2, t3 };
        }

        /// <summary>
        /// This is a work around, due to C# limitation:
        /// Even if given overridden parameter value in the caller,
        /// in C# we can not substitute a mock object for this function.
        /// This work around allows us, to substitute this class with our own,
        /// override this function and retun our own loaded databae values for this.
        /// </summary>
        public virtual TargetColor CreateSolid(string name, string library, ColorData cd)
        {
            // Kept virtual so a subclass can return its own TargetColor instead of calling the
            // static factory.
            return TargetColor.CreateSolid(name, library, cd);
        }
    }

}
