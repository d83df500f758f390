// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A wide grey key button.
    /// </summary>
    public class BtnKeyDoubleWidthGray : ScalableButton
    {
    }
}
