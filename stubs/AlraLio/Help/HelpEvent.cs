// Stand-in for the maker's help library AlraLio.Help, which can't be had; written from this project's
// calls.
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AlraLio.Help
{
    /// <summary>
    /// One dialog's help page: DisplayHelpDialog opens the page from the Help folder beside the
    /// program with the system's viewer, or tells the user when the page is not installed.
    /// </summary>
    public class HelpEvent
    {
        private readonly IWin32Window m_owner;
        private readonly string m_helpPagePath;

        public HelpEvent(IWin32Window owner, string helpPagePath)
        {
            m_owner = owner;
            m_helpPagePath = helpPagePath;
        }

        public string HelpPagePath
        {
            get { return m_helpPagePath; }
        }

        public void DisplayHelpDialog()
        {
            if (File.Exists(m_helpPagePath))
            {
                Process.Start(m_helpPagePath);
            }
            else
            {
                MessageBox.Show(m_owner, "The help page " + m_helpPagePath + " is not installed.", "Help",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
