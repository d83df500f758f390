// Stand-in for the maker's on-screen keyboard library AlraLio.UI.VirtualKeyboard, which can't be
// had: the keyboard type that ATSII.ini stores as a number (VirtualKeyboardSetting). The code
// names no member; it casts the number to and from this type.
namespace AlraLio.UI.VirtualKeyboard
{
    /// <summary>
    /// Which on-screen keyboard the program shows, by its number in ATSII.ini.
    /// </summary>
    public enum EKeyboardType
    {
    }
}
