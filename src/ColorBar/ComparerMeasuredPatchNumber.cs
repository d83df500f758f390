using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// Orders measured patches by their number in the colour bar.
    /// </summary>
    public class ComparerMeasuredPatchNumber : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((PatchMeasured)x).PatchNumber.CompareTo(((PatchMeasured)y).PatchNumber);
        }
    }
}
