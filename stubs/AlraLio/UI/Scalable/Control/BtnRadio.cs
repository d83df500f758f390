// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A choice button: the presenter sets Selected on the chosen one.
    /// </summary>
    public class BtnRadio : ScalableButton
    {
    }
}
