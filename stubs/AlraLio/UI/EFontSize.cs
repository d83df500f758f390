// Stand-in for the maker's UI library AlraLio.UI, which can't be had; written from this project's
// calls.
namespace AlraLio.UI
{
    /// <summary>
    /// The size of a scalable control's font, in points; the files spell it several ways.
    /// </summary>
    public enum EFontSize
    {
        SIZE_5 = 5,
        SIZE_6 = 6,
        SIZE_9 = 9,
        eExtraSmall = 7,
        eSmall = 8,
        eMedium = 10,
        FontMedium = eMedium,
        eLarge = 12
    }
}
