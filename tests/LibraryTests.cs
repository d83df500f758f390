/*
 * Runs store, list, load and remove round trips against the database-backed data sources for
 * template libraries and for single jobs, covering projects, colour groups and inks, the fan deck,
 * colour bars, ink targets with tolerances, presses and notes. Before every test, SetUp opens the
 * one shared connection and picks a fresh name, and each test keys all its records by that name.
 * Several steps run inside a SqlTransaction on that same connection and commit before later reads,
 * or roll back when they only read. Private helpers build spectra from the CYAN table, a filled-in
 * project, and the argument list for the non-public job project source.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Data.SqlClient;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.ColorLookUp;
using ATSIICore.DefaultSettings;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility.DB;
using ATSIICore.Notes;
using ColorBar;
using ColorBarEditor;
using JobData;
using ProjectLibrary;
using ATSIICore.Jobs;
using ATSIICore.Util;
using AlraLio.Utility.IniFile;
using PressInterface;
using PressLibrary.Data;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The template libraries in the database: through the SQL Server stand-in to the procedures
    /// in db/library.sql, on the program's connection.
    /// </summary>
    [TestFixture]
    public class LibraryTests
    {
        /// <summary>The cyan of TargetTests (percent, 400 to 700 nm every 10 nm).</summary>
        private static readonly double[] CYAN = new double[]
        {
            35.06, 47.4, 57.32, 64.08, 70.88, 74.9, 76.04, 75.88, 74.97, 72.88, 70.16, 65.07, 58.21, 50.28, 41.13, 31.42,
            22.5, 16.59, 12.62, 10.29, 9.08, 8.34, 8.1, 8.29, 8.98, 10.56, 12.11, 12.81, 12.74, 11.84, 10.14
        };

        /// <summary>
        /// Given only as L*a*b* under D65/10, unlike the spectral colours built by Spectrum, so the
        /// tests can check that a colour without reflectances keeps its own illuminant when stored
        /// by a D50 data source.
        /// </summary>
        private static readonly ColorData RED = new ColorData(new CIELABCOORD(48, 70, 40), EIllumObs.D65_10, EDensityStatus.STATUS_T);

        /// <summary>
        /// Set anew by SetUp before every test, so each test's records carry a name no other run
        /// produces; it is static so the static helper NewProject can read it.
        /// </summary>
        private static string m_strName;

        [SetUp]
        public void OpenConnection()
        {
            // Every data source and transaction in these tests uses this same connection; it is
            // opened only when not already open, because SqlConnection.Open throws on a connection
            // that is open.
            SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            // The "N" format gives 32 hex digits with no hyphens, so the name is the letter T
            // followed by 32 hex characters.
            m_strName = "T" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Builds a 31-point D50 spectrum from CYAN, scaled by dFactor and optionally read back to
        /// front, giving a lighter cyan or a clearly different colour with the same shape.
        /// </summary>
        private static ColorData Spectrum(double dFactor, bool bReversed)
        {
            double[] dRefls = new double[31];
            for (int i = 0; i < 31; i++)
            {
                // Each value is capped at 100 percent. With a factor of 1.05, point 6 is 76.04 ×
                // 1.05 = 79.842; reversed, point 0 reads CYAN[30], which is 10.14.
                dRefls[i] = Math.Min(100, CYAN[bReversed ? 30 - i : i] * dFactor);
            }
            return new ColorData(dRefls, EIllumObs.D50, EDensityStatus.STATUS_T);
        }

        [Test]
        public void TemplateProject()
        {
            PressToolOptionsFromIniFile pressTool = new PressToolOptionsFromIniFile(new TestingINIFileFactory());
            // A template project source built with the EasyTrax configuration, the press tool
            // options and an INI file, all from the testing INI factory.
            ProjectDataSource projects = new ProjectDataSourceFactory().CreateTemplateProjectDataSource(
                ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX), pressTool, new ATS2IniFile(new TestingINIFileFactory()));
            Project project = NewProject(pressTool);
            // Set here because NewProject leaves the alignment alone, so this checks that the
            // field itself is stored.
            project.EColorBarAlignmentFront = EAlignment.RightAlignment;
            projects.StoreProject(project);

            CollectionAssert.Contains(projects.ListProjectNames(), m_strName);
            Project loaded = projects.LoadProject(m_strName);
            Assert.AreEqual("Press 1", loaded.StrPress);
            Assert.AreEqual("White", loaded.StrPaperReflColName);
            Assert.AreEqual("Bar", loaded.StrColorBarFrontBottom);
            // NewProject sets only the bottom bar, so the top bar loads back as null.
            Assert.IsNull(loaded.StrColorBarFrontTop);
            Assert.AreEqual(EColorbarLocation.COLORBAR_GRIPPER, loaded.EColorBarLocationFront);
            Assert.AreEqual(EAlignment.RightAlignment, loaded.EColorBarAlignmentFront);
            Assert.AreEqual(1.5, loaded.dWideToleranceFactorFront);
            // The comparisons are element by element, so the unset wells must round trip as well
            // as well 3.
            CollectionAssert.AreEqual(project.ArrStrFrontInkColorNames, loaded.ArrStrFrontInkColorNames);
            CollectionAssert.AreEqual(project.ArrStrFrontColorLibraryNames, loaded.ArrStrFrontColorLibraryNames);
            CollectionAssert.AreEqual(project.ArrStrTags, loaded.ArrStrTags);
            Assert.AreEqual(70.5, loaded.DSheetLength);

            // RenameProject returns a count that must be 1 here. After the renamed project is
            // removed, neither name may be listed.
            Assert.AreEqual(1, projects.RenameProject(m_strName, m_strName + "b"));
            projects.RemoveProject(m_strName + "b");
            CollectionAssert.DoesNotContain(projects.ListProjectNames(), m_strName + "b");
            CollectionAssert.DoesNotContain(projects.ListProjectNames(), m_strName);
        }

        [Test]
        public void ColorGroupInkDefinitionAndFanDeck()
        {
            // A template colour source that works in D50 with status T density.
            DBColorDataSource colors = new ColorDataSourceFactory().CreateDBTemplateColorDataSource(EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            InkDefinition definition = new InkDefinition(m_strName);
            definition.AddInk(new Ink("Cyan", m_strName, EDensityResponse.DENSITY_RESPONSE_C, Spectrum(1, false), EStandardType.NONE));
            // A red known by its L*a*b* alone.
            definition.AddInk(new Ink("Red", m_strName, EDensityResponse.DENSITY_RESPONSE_M, RED, EStandardType.NONE));
            // StoreInkDefinition returns a value that the test requires to be positive.
            Assert.Greater(colors.StoreInkDefinition(definition), 0);

            CollectionAssert.Contains(colors.ListColorGroupNames(), m_strName);
            // AreEqual is order-sensitive, so the ink names must come back in the order Cyan, then
            // Red.
            CollectionAssert.AreEqual(new[] { "Cyan", "Red" }, colors.ListInkNames(m_strName));
            InkDefinition loaded = colors.LoadInkDefinition(m_strName);
            Ink cyan = colors.LoadInk(m_strName, "Cyan");
            Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_C, cyan.DensityResponse);
            // The spectrum must come back exactly, since CollectionAssert.AreEqual compares the
            // doubles without a tolerance.
            CollectionAssert.AreEqual(Spectrum(1, false).GetRefls(), cyan.GetInkColor().GetRefls());
            Assert.AreEqual(m_strName, loaded.Name);
            Ink red = colors.LoadInk(m_strName, "Red");
            // The a* value is compared within 1e-9 rather than exactly.
            Assert.AreEqual(70, red.GetInkColor().GetLab().a, 1e-9);
            // The red keeps D65/10 even though this source was created for D50.
            Assert.AreEqual(EIllumObs.D65_10, red.GetInkColor().GetIllumOBS());

            // A tint made of the cyan links it: it can't be deleted, the red can.
            SqlTransaction trans = DataBaseConnectionSingleton.GetSqlConnection().BeginTransaction();
            // The 50 percent tint is committed before the checks below. With SqlClient, a command
            // run on a connection that has a pending local transaction must be enlisted in that
            // transaction, and the calls below take none.
            colors.StoreTargetColor(TargetColor.CreateTint("Cyan", m_strName, Spectrum(1, false), 50), trans);
            trans.Commit();
            Assert.IsFalse(colors.CanDeleteColor(m_strName, "Cyan"));
            Assert.IsTrue(colors.CanDeleteColor(m_strName, "Red"));
            // Red is deleted and then re-added below, so the fan deck ends up with both colours.
            colors.DeleteColor(m_strName, "Red");
            Assert.IsFalse(colors.HasTargetColor("Red", m_strName));

            // The fan deck holds the solids; a slightly lighter cyan finds the cyan.
            colors.AddColor(m_strName, new Ink("Red", m_strName, EDensityResponse.DENSITY_RESPONSE_M, RED, EStandardType.NONE));
            // The deck must hold exactly two items, the cyan and the red; the stored tint is not
            // counted.
            ColorKeyColorDataItem[] deck = new FanDeckDataSourceFactory().CreateIFanDeckDataSource(EIllumObs.D50, EDensityStatus.STATUS_T).GetFanDeck(m_strName);
            Assert.AreEqual(2, deck.Length);
            // The probe is the cyan scaled by 1.05, so it is lighter but has the same shape.
            // Compared under CIE 2000, with the remaining arguments 1 and 1, it must match the
            // stored cyan rather than the red.
            ColorKey best = new ColorKeyFinder(deck, new ColorDataDeltaEComparer()).GetBestMatchFor(Spectrum(1.05, false), EDEType.CIE_2000, 1, 1);
            Assert.AreEqual(new ColorKey("Cyan", m_strName), best);
            // Deleting the group must succeed even though the cyan is linked to a tint; the test
            // checks only that the group name is no longer listed.
            colors.DeleteColorGroup(m_strName);
            CollectionAssert.DoesNotContain(colors.ListColorGroupNames(), m_strName);
        }

        [Test]
        public void ColorBarForATemplate()
        {
            ColorBarDataSource bars = new ColorBarDataSourceFactory().CreateTemplateColorBarDataSource();
            // The bar carries a comment and a patch width of 6, and both are checked after the
            // load.
            ColorBarDefinition bar = new ColorBarDefinition(m_strName, EColorbarType.NormalBar, "two patches", 5, 6, new ColorBarSegment(), new TestableApplicationOptions());
            bar.AddPatch(Patch.CreateSolid(1, 6, 5, true, 1));
            // The second patch is created with false in its fifth argument, and after the load it
            // reads back as Enabled false.
            bar.AddPatch(Patch.CreateTint(2, 50, 6, 5, false, 2));
            bars.StoreColorBarDefinition(bar);

            CollectionAssert.Contains(bars.ListColorBarNames(), m_strName);
            ColorBarDefinition loaded = bars.LoadColorBarDefinition(m_strName);
            Assert.AreEqual("two patches", loaded.Comments);
            Assert.AreEqual(6, loaded.PatchWidth);
            Patch[] patches = loaded.GetPatches();
            Assert.AreEqual(2, patches.Length);
            // The signature of the disabled tint patch must survive the round trip.
            Assert.AreEqual(bar.GetPatches()[1].GetTPatchSignature(), patches[1].GetTPatchSignature());
            Assert.IsFalse(patches[1].Enabled);
            bars.RemoveColorBarDefinition(m_strName);
            // A removed colour bar loads as null, while a removed target throws (see below).
            Assert.IsNull(bars.LoadColorBarDefinition(m_strName));
        }

        [Test]
        public void TemplateTargetWithItsTolerances()
        {
            // The template target source uses CIE 2000, D50, status T and PrintContrastAt75, so
            // only the 75 percent tint counts as a valid print contrast.
            ITargetDataSource targets = new TargetDataSourceFactory().CreateTemplateTargetDataSource(EDeltaECalculation.CIE_2000,
                EIllumObs.D50, EDensityStatus.STATUS_T, new PrintContrastAt75(), EApplicationType.EASYTRAX);
            TargetColor solid = TargetColor.CreateSolid("Cyan", m_strName, Spectrum(1, false));
            // The generator draws its tints and tolerances from the local DefaultSettings, which
            // explains the 50 and 75 tint percentages expected after the load.
            TargetInk ink = new DefaultTargetGenerator(new DefaultTargetFactory(new DefaultSettings(), new PrintContrastAt75()),
                new TarTolTargetCalculator(1.0), false).GenerateDefaultTargetInkForTargetColor(solid);
            targets.StoreTarget(ink);

            CollectionAssert.Contains(targets.ListTargetLibraryNames(), m_strName);
            CollectionAssert.AreEqual(new[] { "Cyan" }, targets.ListInkTargetNames(m_strName));
            // LoadTarget returns a broader type, so the result is cast to read the ink's tints and
            // tolerances.
            TargetInk loaded = (TargetInk)targets.LoadTarget("Cyan", m_strName);
            CollectionAssert.AreEqual(new[] { 50, 75 }, loaded.TintPercentages);
            Assert.AreEqual(ink.SolidDensityTarTol, loaded.SolidDensityTarTol);
            Assert.AreEqual(ink.SolidLTarTol, loaded.SolidLTarTol);
            Assert.AreEqual(ink.GetTintDotGainTarTol(50), loaded.GetTintDotGainTarTol(50));
            // Tint 75 is used because it is the only tint PrintContrastAt75 accepts.
            Assert.AreEqual(ink.GetTintPrintContrastTarTol(75), loaded.GetTintPrintContrastTarTol(75));

            // The target goes, its colour stays in the library.
            targets.RemoveTarget("Cyan", m_strName);
            // Loading a removed target throws ApplicationException instead of returning null.
            Assert.Throws<ApplicationException>(() => targets.LoadTarget("Cyan", m_strName));
            CollectionAssert.AreEqual(new[] { "Cyan" }, targets.ListTargetNames(m_strName));
        }

        [Test]
        public void ColorAndToleranceForAJob()
        {
            // Job 1 and job 2 keep their own colours of the same name and group.
            DBColorDataSource job1 = new ColorDataSourceFactory().CreateCurrentColorDataSource(1, EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            // Job 2 stores the reversed spectrum under the same name and group, so the two loads
            // below show that each job reads only its own colour.
            DBColorDataSource job2 = new ColorDataSourceFactory().CreateCurrentColorDataSource(2, EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            // The tolerances belong to job 1 and are attached by colour id, not by name.
            DBTarTolDataSource tarTols = new TarTolDataSourceFactory().CreateCurrentTarTolDataSource(1);
            SqlTransaction trans = DataBaseConnectionSingleton.GetSqlConnection().BeginTransaction();
            // The id that StoreTargetColor returns links the density tolerance to job 1's cyan.
            int iColorID = job1.StoreTargetColor(TargetColor.CreateSolid("Cyan", m_strName, Spectrum(1, false)), trans);
            job2.StoreTargetColor(TargetColor.CreateSolid("Cyan", m_strName, Spectrum(1, true)), trans);
            tarTols.StoreTarTolData(new TarTolData(0.05, 0.1, 1.05), iColorID, EAttributeType.ATTRIBUTE_DENSITY, trans);
            trans.Commit();

            CollectionAssert.AreEqual(Spectrum(1, false).GetRefls(), job1.LoadTargetColor("Cyan", m_strName).ColorData.GetRefls());
            CollectionAssert.AreEqual(Spectrum(1, true).GetRefls(), job2.LoadTargetColor("Cyan", m_strName).ColorData.GetRefls());
            // LoadTarTolData needs a transaction; this one only reads, so it is rolled back at the
            // end.
            trans = DataBaseConnectionSingleton.GetSqlConnection().BeginTransaction();
            Assert.AreEqual(new TarTolData(0.05, 0.1, 1.05), tarTols.LoadTarTolData("Cyan", m_strName, EAttributeType.ATTRIBUTE_DENSITY, trans));
            // With the trailing true, a missing L* tolerance returns null; without it, the same
            // lookup throws ApplicationException.
            Assert.IsNull(tarTols.LoadTarTolData("Cyan", m_strName, EAttributeType.ATTRIBUTE_L, trans, true));
            Assert.Throws<ApplicationException>(() => tarTols.LoadTarTolData("Cyan", m_strName, EAttributeType.ATTRIBUTE_L, trans));
            trans.Rollback();
        }

        [Test]
        public void PressAndNotesOfTheTemplatesAndOfAJob()
        {
            PressDataSourceFactory presses = new PressDataSourceFactory();
            Press press = PressFactory.Create(m_strName, "four units", EPressType.PRESS_NONPERFECTED, 4, 32.5, 0, 28, true, true, 0);
            presses.CreateTemplatePressDataSource().StorePress(press);
            // The same press is also stored for job 1, and after that the template source reports
            // that the press cannot be removed.
            presses.CreateCurrentPressDataSource(1).StorePress(press);
            CollectionAssert.Contains(presses.CreateTemplatePressDataSource().ListPressNames(), m_strName);
            Press loaded = presses.CreateTemplatePressDataSource().LoadPress(m_strName);
            Assert.AreEqual("four units", loaded.GetPressComments());
            Assert.AreEqual(4, loaded.GetInkUnits());
            Assert.IsFalse(presses.CreateTemplatePressDataSource().CanRemovePress(m_strName));

            NotesDataSource notes = new NotesDataSourceFactory().CreateTemplateNotesDataSource();
            // StoreNote returns the id that the lookup by text must find again.
            int iID = notes.StoreNote(new Note(m_strName, 0, ENoteType.JobNote));
            Assert.AreEqual(iID, notes.GetJobNoteByNoteText(m_strName).ID);
            // The note was stored as a job note, so a lookup among sheet notes finds nothing.
            Assert.IsNull(notes.GetSheetNoteByNoteText(m_strName));
            // Job 1's notes do not include the template note.
            Assert.IsNull(new NotesDataSourceFactory().CreateCurrentNotesDataSource(1).GetJobNoteByNoteText(m_strName));
            notes.RemoveNote(notes.GetJobNoteByNoteText(m_strName));
            Assert.IsNull(notes.GetJobNoteByNoteText(m_strName));
        }

        [Test]
        public void ColorBarForAJob()
        {
            // As the job's upload stores them: the bar, the paper, then the job's project naming both by id.
            int iJobID = new Random().Next(1000, int.MaxValue);
            // The job id is random, from 1000 up to int.MaxValue − 1, so these job records are
            // unlikely to share an id with jobs 1 and 2 used elsewhere.
            SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
            DBColorBarDataSource bars = new ColorBarDataSourceFactory().CreateCurrentColorBarDataSource(iJobID);
            ColorBarDefinition bar = new ColorBarDefinition(m_strName, EColorbarType.NormalBar, "", 5, 6, new ColorBarSegment(), new TestableApplicationOptions());
            bar.AddPatch(Patch.CreateTint(2, 50, 6, 5, true, 1));
            PressToolOptionsFromIniFile pressTool = new PressToolOptionsFromIniFile(new TestingINIFileFactory());
            Project project = NewProject(pressTool);
            project.StrColorBarFrontBottom = m_strName;
            SqlTransaction trans = connection.BeginTransaction();
            Hashtable htCbIDs = new Hashtable();
            // The table maps the bar's name, tier and flag to the id returned when the bar is
            // stored, and the project looks its bar up there.
            htCbIDs[new TColorBarIdentifier(m_strName, EColorBarTier.BOTTOM, true)] = bars.StoreColorBarDefinition(bar, trans);
            Hashtable htCoIDs = new Hashtable();
            DBColorDataSource colors = new ColorDataSourceFactory().CreateCurrentColorDataSource(iJobID, EIllumObs.D50, EDensityStatus.STATUS_T, EApplicationType.EASYTRAX);
            // These colour keys match the paper and the cyan that NewProject names, so the project
            // can resolve both to stored ids.
            htCoIDs[new ColorKey("White", "Papers")] = colors.StoreTargetColor(TargetColor.CreatePaper("White", "Papers", Spectrum(1, false)), trans);
            htCoIDs[new ColorKey("Cyan", "Process")] = colors.StoreTargetColor(TargetColor.CreateSolid("Cyan", "Process", Spectrum(1, false)), trans);
            // DBCurrentProjectDataSource has no public constructor, so it is built by reflection
            // with NonPublic binding. The arguments must match a constructor's parameters in order
            // and type, or Activator throws MissingMethodException: connection, "job", the job id,
            // 1, the colour-id table, the bar-id table, and then the three items that
            // ProjectArguments appends.
            DBProjectDataSource current = (DBProjectDataSource)Activator.CreateInstance(typeof(DBCurrentProjectDataSource), BindingFlags.Instance | BindingFlags.NonPublic,
                null, ProjectArguments(pressTool, connection, "job", iJobID, 1, htCoIDs, htCbIDs), null);
            current.StoreProject(project, trans);
            trans.Commit();

            // The bar is found by tier and flag alone, with a null name; with the other flag value
            // nothing is stored, so that load is null.
            ColorBarDefinition loaded = bars.LoadColorBarDefinition(null, EColorBarTier.BOTTOM, true);
            Assert.AreEqual(m_strName, loaded.Name);
            Assert.AreEqual(bar.GetPatches()[0].GetTPatchSignature(), loaded.GetPatches()[0].GetTPatchSignature());
            Assert.IsNull(bars.LoadColorBarDefinition(null, EColorBarTier.BOTTOM, false));

            // A side with no bottom bar stores none.
            project.StrColorBarFrontBottom = null;
            // Storing a project with no bottom bar must not throw; the transaction is rolled back,
            // so nothing is kept.
            trans = connection.BeginTransaction();
            current.StoreProject(project, trans);
            trans.Rollback();
        }

        /// <summary>
        /// A project with a front side (paper, bottom colour bar, a cyan in well 3) and a note.
        /// </summary>
        private static Project NewProject(PressToolOptionsFromIniFile pressTool)
        {
            // The project takes its graph options from the same testing press tool options that
            // the data sources receive.
            Project project = new Project(new PressToolGraphOptions(pressTool));
            project.StrName = m_strName;
            project.StrPress = "Press 1";
            project.StrPaperReflLibName = "Papers";
            project.StrPaperReflColName = "White";
            project.StrColorBarFrontBottom = "Bar";
            project.EColorBarLocationFront = EColorbarLocation.COLORBAR_GRIPPER;
            project.dWideToleranceFactorFront = 1.5;
            project.ArrStrFrontInkColorNames[2] = "Cyan";
            project.ArrStrFrontColorLibraryNames[2] = "Process";
            project.ArrStrTags[0] = "rush";
            project.DSheetLength = 70.5;
            return project;
        }

        /// <summary>
        /// Appends the configuration, the press tool options and an INI file after the caller's
        /// arguments, in that order, to match the constructor's trailing parameters.
        /// </summary>
        private static object[] ProjectArguments(PressToolOptionsFromIniFile pressTool, params object[] arguments)
        {
            ArrayList all = new ArrayList(arguments);
            all.Add(ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX));
            all.Add(pressTool);
            all.Add(new ATS2IniFile(new TestingINIFileFactory()));
            return all.ToArray();
        }

        /// <summary>Tints 50 and 75; tolerances 0.05/0.1 for density, 3/6 otherwise.</summary>
        private class DefaultSettings : IDefaultSettingsDataSource
        {
            public EDeltaECalculation DefaultDeltaECalculation { get; set; } = EDeltaECalculation.CIE_2000;
            public TarTolData LoadDefaultTargetTolerance(EAttributeType eAttributeType, EPatchType ePatchType)
            {
                // Every default sets the third tolerance value to 0; only density gets 0.05/0.1.
                return eAttributeType == EAttributeType.ATTRIBUTE_DENSITY ? new TarTolData(0.05, 0.1, 0) : new TarTolData(3, 6, 0);
            }
            public int[] LoadDefaultTintPercents() { return new[] { 50, 75 }; }
            public int GetDefaultPrintContrast() { return 75; }
            /// <summary>
            /// The store methods do nothing, and the gray balance defaults are null, because these
            /// tests need only the loaders above.
            /// </summary>
            public void StoreDefaultTargetTolerance(TarTolData tarTolData, EAttributeType eAttributeType, EPatchType ePatchType) { }
            public GrayBalanceTintValues LoadDefaultGrayBalancePercents(EGrayBalanceType eGrayBalanceType) { return null; }
            public void StoreDefaultGrayBalancePercents(GrayBalanceTintValues values, EGrayBalanceType eGrayBalanceType) { }
            public void StoreDefaultTintPercents(int[] arrPercents) { }
        }

        /// <summary>
        /// Accepts only 75, which matches the default print contrast and the 75 percent tint.
        /// </summary>
        private class PrintContrastAt75 : IValidPrintContrast
        {
            public bool IsValidPrintContrast(int iTint) { return iTint == 75; }
        }
    }
}
