namespace ColorBar
{
    /// <summary>
    /// Makes the changed patches a colour bar modification puts in place of the old ones.
    /// </summary>
    public class ColorBarModifierFactory
    {
        /// <summary>
        /// A copy of the patch printing the ink wells iOffset wells further on.
        /// </summary>
        public virtual Patch CreateShiftedPatch(Patch patch, int iOffset)
        {
            Patch shifted = patch.Copy(patch.Width, patch.PatchNumber);
            for (int i = 0; i < 3; i++)
            {
                if (shifted.GetInkWell(i) > 0)
                {
                    shifted.SetInkWell(i, shifted.GetInkWell(i) + iOffset);
                }
            }
            return shifted;
        }
    }
}
