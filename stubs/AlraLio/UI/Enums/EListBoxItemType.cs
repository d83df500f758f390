// Stand-in for the maker's UI library AlraLio.UI, which can't be had; written from this project's
// calls.
namespace AlraLio.UI.Enums
{
    /// <summary>
    /// How a scalable list box shows the items added to it.
    /// </summary>
    public enum EListBoxItemType
    {
        eTitle
    }
}
