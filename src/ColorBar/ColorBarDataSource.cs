using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// A store of colour bar definitions, by name; a job's bars are loaded by name, tier and side.
    /// </summary>
    public abstract class ColorBarDataSource
    {
        public abstract ArrayList ListColorBarNames();
        public abstract int RenameColorBarDefinition(string strCurrentColorBarName, string strNewColorBarName);
        public abstract bool CanRemoveColorBarDefinition(string strName);
        public abstract ColorBarDefinition LoadColorBarDefinition(string strName);
        public abstract ColorBarDefinition LoadColorBarDefinition(string strName, EColorBarTier eTier, bool bIsFront);
        public abstract void RemoveColorBarDefinition(string strName);
        public abstract int StoreColorBarDefinition(ColorBarDefinition colorBarDefinition);
    }
}
