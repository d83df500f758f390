using System;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.Connection.Handheld;
using ATSIICore.Jobs;
using ATSIICore.Targets;
using ATSIICore.Util;
using AlraLio.Utility;
using GenericGUI;
using Handheld;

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
            ToolStripMenuItem instrument = AddMenu("&Instrument");
            AddItem(instrument, "&Handheld connection", delegate
            {
                CreateHandheldConnectionLauncher(Program.InstrumentOptions, new ShowerWaitDialog(this)).Launch(this);
            });
            ToolStripMenuItem targets = AddMenu("&Targets");
            AddItem(targets, "&Ink", delegate { ShowTargets(ETargetType.INK); });
            AddItem(targets, "&Paper", delegate { ShowTargets(ETargetType.PAPER); });
            AddItem(targets, "&Overprint", delegate { ShowTargets(ETargetType.TWO_COLOR_OVERPRINT); });
            AddItem(targets, "&3-colour overprint", delegate { ShowTargets(ETargetType.THREE_COLOR_OVERPRINT); });
            AddItem(targets, "&Gray balance", delegate { ShowTargets(ETargetType.GRAY_BALANCE); });
            ToolStripMenuItem help = AddMenu("&Help");
            AddItem(help, "&About", delegate { ShowAbout(); });
            MainMenuStrip = m_menu;
            Controls.Add(m_menu);
        }

        /// <summary>
        /// The open job, or null when no job is open.
        /// </summary>
        public Job Job { get; set; }

        /// <summary>
        /// Targets > Ink, Paper, ...: the open job's targets of that kind, their details and editors.
        /// </summary>
        private void ShowTargets(ETargetType eTargetType)
        {
            if (Job == null)
            {
                new Shower(this).PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString("There is no open job."));
                return;
            }
            using (DlgJobTargets dlgJobTargets = new DlgJobTargets(Job, eTargetType, Program.InstrumentOptions, Program.ATS2IniFile))
            {
                dlgJobTargets.ShowDialog(this);
            }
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
        /// Instrument > Handheld connection: the dialog over the handheld device manager, with this
        /// computer's serial ports and the instrument named in the instrument settings.
        /// </summary>
        public static IHandheldConnectionLauncher CreateHandheldConnectionLauncher(InstrumentOptions instrumentOptions, ShowerWaitDialog shower)
        {
            HandheldDeviceManager manager = HandheldDeviceManager.GetInstance();
            HandheldConnectionModel model = new HandheldConnectionModel(new SerialPortSystemInfo(), manager,
                instrumentOptions.GetInstrumentName(), manager, new SerialPortCommunicationHandler());
            return new HandheldConnectionLauncher(new HandheldConnectionConstructor(model, manager, shower), shower);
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
