// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// The base of the program's panels: a Windows Forms user control.
    /// </summary>
    public class ScalablePanel : UserControl
    {
    }
}
