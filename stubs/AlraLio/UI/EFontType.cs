// Stand-in for the maker's UI library AlraLio.UI, which can't be had; written from this project's
// calls.
namespace AlraLio.UI
{
    /// <summary>
    /// The face of a scalable control's font: the bold or the normal face; the files spell it
    /// several ways.
    /// </summary>
    public enum EFontType
    {
        BOLD = 0,
        eEuro = BOLD,
        NORMAL = 1,
        eBank = NORMAL,
        FontTahoma = NORMAL
    }
}
