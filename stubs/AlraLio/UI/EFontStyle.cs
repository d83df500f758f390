// Stand-in for the maker's UI library AlraLio.UI, which can't be had; written from this project's
// calls.
namespace AlraLio.UI
{
    /// <summary>
    /// The style of a scalable control's font; the files spell it several ways.
    /// </summary>
    public enum EFontStyle
    {
        eRegular = 0,
        Regular = eRegular,
        StyleNormal = eRegular,
        eBold = 1
    }
}
