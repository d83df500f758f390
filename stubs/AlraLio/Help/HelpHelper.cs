// Stand-in for the maker's help library AlraLio.Help, which can't be had; written from this project's
// calls.
using System;
using System.IO;
using System.Windows.Forms;

namespace AlraLio.Help
{
    /// <summary>
    /// Makes the help events of dialogs.
    /// </summary>
    public static class HelpHelper
    {
        /// <summary>
        /// The help page is given without the application's folder: it is looked up in the Help
        /// folder beside the program. The page's backslashes stand for this system's separator.
        /// </summary>
        public static HelpEvent CreateHelpEventWithOutApplicationName(Type dialogType, Form owner, string helpPage)
        {
            string page = helpPage.Replace('\\', Path.DirectorySeparatorChar);
            return new HelpEvent(owner, Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), page));
        }
    }
}
