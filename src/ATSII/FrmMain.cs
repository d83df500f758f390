using System;
using System.Windows.Forms;
using ATSIICore;

namespace ATSII
{
    /// <summary>
    /// The main window: a menu whose items open the jobs of the program.
    /// </summary>
    public class FrmMain : Form
    {
        private readonly MenuStrip m_menu = new MenuStrip();

        public FrmMain()
        {
            // The title names the edition that the program's ApplicationType attribute sets.
            Text = "ATSII " + new ApplicationTypeModel().ApplicationType;
            Width = 800;
            Height = 600;
            ToolStripMenuItem file = AddMenu("&File");
            AddItem(file, "E&xit", delegate { Close(); });
            ToolStripMenuItem help = AddMenu("&Help");
            AddItem(help, "&About", delegate { ShowAbout(); });
            MainMenuStrip = m_menu;
            Controls.Add(m_menu);
        }

        /// <summary>
        /// Help > About: CopyriteController tells the dialog whether to show the maker's copyright.
        /// </summary>
        private void ShowAbout()
        {
            using (DlgAbout dlgAbout = new DlgAbout())
            {
                new CopyriteController(dlgAbout);
                dlgAbout.ShowDialog(this);
            }
        }

        /// <summary>
        /// Adds a top-level menu.
        /// </summary>
        protected ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            m_menu.Items.Add(menu);
            return menu;
        }

        /// <summary>
        /// Adds an item to a menu that runs the given job.
        /// </summary>
        protected static ToolStripMenuItem AddItem(ToolStripMenuItem menu, string text, EventHandler onClick)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, onClick);
            menu.DropDownItems.Add(item);
            return item;
        }
    }
}
