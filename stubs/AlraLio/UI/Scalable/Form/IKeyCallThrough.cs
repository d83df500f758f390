// Stand-in for the maker's UI library AlraLio.UI.Scalable.Form, which can't be had; written from
// this project's calls.
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Form
{
    /// <summary>
    /// A window whose key presses others may listen to, before its controls get them.
    /// </summary>
    public interface IKeyCallThrough
    {
        event KeyEventHandler KeyDown;

        bool KeyPreview { get; set; }
    }
}
