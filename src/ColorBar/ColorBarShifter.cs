using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// Moves every patch of a colour bar a number of ink wells further on.
    /// </summary>
    public class ColorBarShifter
    {
        public virtual void Shift(ColorBarDefinition colorBar, int iOffset, ColorBarModifierFactory modifierFactory)
        {
            ArrayList alShifted = new ArrayList();
            foreach (Patch patch in colorBar.GetPatches())
            {
                alShifted.Add(modifierFactory.CreateShiftedPatch(patch, iOffset));
            }
            colorBar.ColorBarSegment.Patches = alShifted;
        }
    }
}
