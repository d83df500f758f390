using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.DB;
using ATSII;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.Targets;
using ColorBar;
using ColorBarEditor;
using ColorLibrary.UI;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// Job > Ink colours of the main window sets the open job's inks from a colour group of the
    /// template library, through the SQL Server stand-in.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class InkColorChangerTests
    {
        /// <summary>A spectrum rising (red) or falling (blue) from 400 to 700 nm.</summary>
        private static ColorData Ramp(bool bRising)
        {
            // 31 values, one per 10 nm from 400 to 700 nm, stepping by 2.5 from 5. Rising gives 5
            // at 400 nm and 5 + 2.5 * 30 = 80 at 700 nm; falling is the mirror.
            return new ColorData(Enumerable.Range(0, 31).Select(i => 5 + 2.5 * (bRising ? i : 30 - i)).ToArray(), EIllumObs.D50, EDensityStatus.STATUS_T);
        }

        /// <summary>
        /// Picking two library colours fills wells 1 and 2 (the changer opens on well 1 and moves on
        /// after each pick); "Colour not used" on well 3 empties it.
        /// </summary>
        [Test]
        public void PickedColoursBecomeTheJobsInks()
        {
            Program.ReadSettings(new string[0]);
            SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
            // The connection is shared and may already be open from another test, and
            // SqlConnection.Open throws on an open connection.
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            // A fresh group name for each run keeps it from clashing with groups left by earlier
            // runs. "N" gives 32 hex digits without hyphens, and the "T" makes the name start with
            // a letter.
            string strGroup = "T" + Guid.NewGuid().ToString("N");
            InkDefinition definition = new InkDefinition(strGroup);
            definition.AddInk(new Ink("Blue", strGroup, EDensityResponse.DENSITY_RESPONSE_Y, Ramp(false), EStandardType.NONE));
            definition.AddInk(new Ink("Red", strGroup, EDensityResponse.DENSITY_RESPONSE_C, Ramp(true), EStandardType.NONE));
            Assert.Greater(new ColorDataSourceFactory().CreateDBTemplateColorDataSource(EIllumObs.D50, EDensityStatus.STATUS_T,
                new ApplicationTypeModel().ApplicationType).StoreInkDefinition(definition), 0);

            InkWellsInterface inkWells = new InkWellsInterface();
            // Wells 1 to 3 start with "Old" inks, so the asserts see replacement in wells 1 and 2
            // and emptying in well 3.
            for (int i = 1; i <= 3; i++)
            {
                inkWells.FillInk(new Ink("Old" + i, "Old", EDensityResponse.DENSITY_RESPONSE_Y, Ramp(true), EStandardType.NONE), i);
            }
            Job job = new Job(1, "Project 1", null, inkWells, null, 700, EDensityStatus.STATUS_T, EIllumObs.D50, EDeltaECalculation.LABCH,
                false, false, false, null, null, null, null, 1, 1, 1, 1, 1, 1, EVerbalColorType.LCH, 1, null,
                new Dictionary<TPatchSignature, TargetColor>(), 1, null, null, null, null, false, false, EStandardType.NONE, false, false, null);
            Exception failure = null;
            EventHandler onIdle = null;
            // The handler does nothing until the changer form is visible, staying subscribed
            // through the idle events before it shows.
            onIdle = delegate
            {
                FrmInkColorChanger form = Application.OpenForms.OfType<FrmInkColorChanger>().FirstOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }
                // It unsubscribes before touching the form, so idle events raised while it works
                // don't run it again.
                Application.Idle -= onIdle;
                try
                {
                    // The library goes first, since the colour names are looked up in the selected
                    // library. Red is picked before Blue to fill well 1, then well 2.
                    form.ColorLibraryUserControl.LibraryList.SelectedItem = strGroup;
                    form.ColorLibraryUserControl.ColorList.SelectedItem = "Red";
                    form.ColorLibraryUserControl.ColorList.SelectedItem = "Blue";
                    ((Button)form.Controls.Find("m_btnColorNotUsed", true).Single()).PerformClick();
                }
                catch (Exception ex)
                {
                    // An exception here would be raised inside the dialog's message loop, so it is
                    // kept and rethrown once the dialog has closed.
                    failure = ex;
                }
                // The result is set even after a failure, because setting DialogResult closes the
                // form and the menu click can then return.
                form.DialogResult = DialogResult.OK;
            };
            // The handler must be subscribed before the menu click so it is in place when the
            // changer form shows.
            Application.Idle += onIdle;
            using (FrmMain main = new FrmMain { Job = job })
            {
                // Menu texts include the "&" mnemonic marker, so the match has to include it too.
                ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Job");
                menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Ink &colours").PerformClick();
            }
            if (failure != null)
            {
                throw failure;
            }
            Assert.AreEqual(new[] { "Red", "Blue" }, new[] { 1, 2 }.Select(i => job.GetInkWellsInterface().GetInk(i).GetColorName()));
            Assert.AreEqual(strGroup, job.GetInkWellsInterface().GetInk(1).GetColorGroupName());
            // Index 30 is 700 nm; Ramp(true) gives 5 + 2.5 * 30 = 80 there.
            Assert.AreEqual(80, job.GetInkWellsInterface().GetInk(1).GetInkColor().GetRefls()[30], 1e-6);
            // "Colour not used" leaves well 3 with no ink at all, not an empty ink.
            Assert.IsNull(job.GetInkWellsInterface().GetInk(3));
        }
    }
}
