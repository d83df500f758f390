namespace ColorBar
{
    /// <summary>
    /// Questions about patch signatures that the colour bar shifting asks.
    /// </summary>
    public class TPatchSignatureUtility
    {
        /// <summary>
        /// The highest ink well the patch prints, 0 for a patch that prints no ink.
        /// </summary>
        public virtual int GetHighestInkWell(TPatchSignature tps)
        {
            int iHighest = 0;
            foreach (int iInkWell in new int[] { tps.IInkWell1, tps.IInkWell2, tps.IInkWell3 })
            {
                if (iInkWell > iHighest)
                {
                    iHighest = iInkWell;
                }
            }
            return iHighest;
        }
    }
}
