namespace ColorBar
{
    /// <summary>
    /// The tier a colour bar is printed in: the bottom bar is always there, the top bar only on
    /// two-tiered jobs.
    /// </summary>
    public enum EColorBarTier
    {
        BOTTOM,
        TOP
    }
}
