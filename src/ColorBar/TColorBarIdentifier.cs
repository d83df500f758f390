namespace ColorBar
{
    /// <summary>
    /// Names one colour bar of a job: its name, tier and sheet side. Equal values compare equal,
    /// so it keys the table of stored colour bar IDs.
    /// </summary>
    public struct TColorBarIdentifier
    {
        public readonly string ColorBarName;
        public readonly EColorBarTier Tier;
        public readonly bool IsFront;

        public TColorBarIdentifier(string strColorBarName, EColorBarTier eTier, bool bIsFront)
        {
            ColorBarName = strColorBarName;
            Tier = eTier;
            IsFront = bIsFront;
        }
    }
}
