/*
 * Turns a stored press project into a ready-to-run Job. Subclasses supply project storage and the
 * profiling sources, and the base class reaches colorbar, color-library and notes sources through
 * replaceable factories. CreateJobFromProject loads the press, the front colorbars, the paper and
 * ink target colors, optionally shifts the colorbars and builds an ink key tracker. For every
 * colorbar patch it then reuses a cached color, reads one from the library, or synthesizes one
 * from the wells' inks through CreateTargetColor. A perfecting press repeats these steps for the
 * back side and yields a JobPerfecting; otherwise a plain Job is built, after INI settings are
 * copied into the project and before job notes are attached.
 */
using System;
using System.Collections;
using ColorBar;
using NUnit.Framework;
using PressInterface;
using AlraLio.ColorEnumerations;
using System.Collections.Generic;
using ATSIICore.Inks;
using PressLibrary.Data;
using ATSIICore.Notes;
using ATSIICore;
using AlraLio.Utility;
using ATSIICore.Jobs;
using ATSIICore.Util;
using ATSIICore.JobLoading;
using ATSIICore.ColorLibrary;
using ATSIICore.Profiling;
using ATSIICore.Standards;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ATSIICore.Measurement.Capricorn;

namespace JobData
{
	/// <summary>
	/// Subclasses implement the five storage members and the three profiling-source getters, while
	/// job creation lives here. The protected factory and data-source getters are virtual, so a
	/// subclass can substitute its own. The nested fixture instead overwrites the private factory
	/// fields directly, which nested types are allowed to do.
	/// </summary>
	public abstract class ProjectDataSource
	{
		/// <summary>
		/// Chosen once, at construction, from the configuration settings. It is asked for each
		/// sheet side's standard type when the job is built. CreateJobFromProject uses it directly
		/// rather than through a virtual getter, so it must be set by the public constructor for
		/// job creation to work.
		/// </summary>
		private readonly SheetSideStandardTypeDeterminer m_standardTypeDeterminer;

		/// <summary>
		/// The three factory fields are created by the public constructor and returned by the
		/// Get…Factory methods. They are not readonly because the test fixture replaces them with
		/// mocks after construction.
		/// </summary>
		private ColorBarDataSourceFactory m_PcbDSFactory;
		private ColorDataSourceFactory m_PcolorDSFactory;
		private NotesDataSourceFactory m_PnotesDSFactory;
		/// <summary>
		/// Source of the delta-E weighting factors, the dot-gain compensation factor, the delta-E
		/// method, the minus-paper flag and the two colorbar-alignment checks that go into every
		/// job. It is protected so subclasses can read the same options.
		/// </summary>
		protected readonly PressToolOptionsFromIniFile _pressToolINIFile;
		/// <summary>
		/// Handed unchanged to the Job or JobPerfecting constructor; nothing in this class reads
		/// it.
		/// </summary>
		private readonly ATS2IniFile _ats2INIFile;


		/// <summary>
		/// Creates a ProjectDataSource.
		/// </summary>
		public ProjectDataSource(IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
		{
			_pressToolINIFile = pressToolIniFile;
			_ats2INIFile = ats2INIFile;

			m_PcbDSFactory = new ColorBarDataSourceFactory();
			m_PcolorDSFactory = new ColorDataSourceFactory();
			m_PnotesDSFactory = new NotesDataSourceFactory();
			// The determiner comes from its factory, based on the configuration settings. The
			// settings object itself is not kept after this call.
			m_standardTypeDeterminer = new SheetSideStandardTypeDeterminerFactory().CreateSheetSideStandardTypeDeterminer(configurationSettings);
		}

		/// <summary>
		/// Leaves every field null, including the readonly determiner and the press-tool INI
		/// options. CreateJobFromProject reads those two directly, so on this path a subclass can
		/// replace the factories through the virtual getters but not those two fields.
		/// </summary>
		protected ProjectDataSource()
		{
		}

		/// <summary>
		/// Returns the stored project by name. The name-based CreateJobFromProject overload calls
		/// it and then overwrites the loaded project's sheet length.
		/// </summary>
		public abstract Project LoadProject(string name);
		public abstract void RemoveProject(string name);
		public abstract ArrayList ListProjectNames();
		public abstract int RenameProject(string strCurrentName, string strNewName);
		public abstract void StoreProject(Project project);


		/// <summary>
		/// Overridables for mocking
		/// </summary>
		protected virtual ColorBarDataSourceFactory GetColorBarDataSourceFactory()
		{
			// Returns the factory built by the constructor, or the one the fixture put in its
			// place. Overriding this also redirects GetColorBarDataSource, which goes through it.
			return m_PcbDSFactory;
		}
		/// <summary>
		/// Of the three profiling getters, only the target source is used by CreateJobFromProject.
		/// A null target source gives the job a null profiling target rather than an error.
		/// </summary>
		protected abstract IProfilingOptionsDataSource GetProfilingOptionsDataSource();
		protected abstract IProfilingEnvironmentDataSource GetProfilingEnvironmentDataSource();
		protected abstract IProfilingTargetDataSource GetProfilingTargetDataSource();

        /// <summary>
        /// Asks the factory for a template colorbar source on each call. CreateJobFromProject calls
        /// it once and uses that one source for all four colorbar tiers.
        /// </summary>
        protected virtual ColorBarDataSource GetColorBarDataSource()
        {
            return GetColorBarDataSourceFactory().CreateTemplateColorBarDataSource();
        }


		protected virtual ColorDataSourceFactory GetColorDataSourceFactory()
		{
			return m_PcolorDSFactory;
		}

		/// <summary>
		/// Asks the factory for a template color source matching the project's illuminant/observer,
		/// density status and application type. CreateJobFromProject calls this at the start and
		/// again, twice per uncached patch, on the front side; it uses whatever the factory returns
		/// each time.
		/// </summary>
		protected virtual ColorDataSource GetColorDataSource(EIllumObs illumObs, EDensityStatus densityStatus, EApplicationType applicationType)
		{
			return GetColorDataSourceFactory().CreateTemplateColorDataSource(illumObs, densityStatus, applicationType);
		}

		protected virtual NotesDataSourceFactory GetNotesDataSourceFactory()
		{
			return m_PnotesDSFactory;
		}

		/// <summary>
		/// Called once, after the job has been built, to turn the project's tag texts into job
		/// notes.
		/// </summary>
		protected virtual NotesDataSource GetNotesDataSource()
		{
			return GetNotesDataSourceFactory().CreateTemplateNotesDataSource();
		}

		/// <summary>
		/// Load a paper target color given its color key.
		/// </summary>
		/// <param name="colorDS">A target color data store.</param>
		/// <param name="ckAndLoc">The color key to the target color desired</param>
		/// <returns>The target color loaded from a template target color data store.</returns>
		protected virtual TargetColor LoadPaperTargetColor(ColorDataSource colorDS, TColorKeyAndLocation ckAndLoc)
		{
			// Only the color name and group (library) name of the key reach the data source. The
			// front/back flag and well location inside the key do not, but the caller still uses
			// the whole key to cache the result. A null return is turned into an exception by the
			// caller.
			return colorDS.LoadTargetColor(ckAndLoc.m_ColorKey.ColorName, ckAndLoc.m_ColorKey.GroupName);
		}

		/// <summary>
		/// Load a solid target color given its color key and location.
		/// </summary>
		/// <param name="colorDS">A target color data store.</param>
		/// <param name="ckAndLoc">The color key to the target color desired</param>
		/// <returns>The target color loaded from a template target color data store.</returns>
		protected virtual TargetColor LoadSolidTargetColor(ColorDataSource colorDS, TColorKeyAndLocation ckAndLoc)
		{
			// Same lookup as LoadPaperTargetColor, but a separate virtual, so paper and ink
			// loading can be overridden independently. The caller throws if this returns null.
			return colorDS.LoadTargetColor(ckAndLoc.m_ColorKey.ColorName, ckAndLoc.m_ColorKey.GroupName);
		}

		/// <summary>
		/// Creates a TargetColor for a given patch type.
		/// </summary>
		/// <returns>An instance of a target color based on the given parameters.</returns>
		protected virtual TargetColor CreateTargetColor(TPatchSignature tps, InkWellsInterface inkWells)
		{
			Ink inkInk;
			Ink inkInkA;
			Ink inkInkB;
			TargetColor tc;

			// Synthesizes a target color from the inks in the wells named by the patch signature.
			// Patch wells are numbered from 1 relative to StartLocation: with StartLocation 5 and
			// IInkWell1 2, GetInk reads well 5 + 2 - 1 = 6. Only TINT, OVERPRINT, GRAYSOLID and
			// GRAYTINT are handled. PAPER, SOLID and any other type reach the default branch and
			// throw, as the tests expect for PAPER and SOLID.
			switch (tps.PatchType)
			{
				case EPatchType.TINT:
					// A tint keeps the single ink's density response and takes the signature's
					// first tint percentage. For example, well 1 at 50 gives a tint of well 1's
					// ink at 50 with that ink's response.
					inkInk = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell1 - 1);
					tc = TargetColor.CreateTint(
						inkInk.InkUniqueName, inkInk.ColorLibraryName, inkInk.GetInkColor(),
						tps.ITintPercent1, inkInk.DensityResponse);
					break;
				// An overprint is grouped under ink A's library and receives both inks' names,
				// libraries and color data, but no tint percentage or density response. The tests
				// expect its name to combine both inks' unique names.
				case EPatchType.OVERPRINT:
					inkInkA = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell1 - 1);
					inkInkB = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell2 - 1);
					tc = TargetColor.CreateOverprint(
						inkInkA.ColorLibraryName,
						inkInkA.InkUniqueName, inkInkA.ColorLibraryName, inkInkA.GetInkColor(),
						inkInkB.InkUniqueName, inkInkB.ColorLibraryName, inkInkB.GetInkColor());
					break;
				// A three-ink solid grey, again grouped under the first ink's library, with no
				// tint percentages. Its three wells come from IInkWell1 to IInkWell3, using the
				// same numbering from 1.
				case EPatchType.GRAYSOLID:
					inkInkA = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell1 - 1);
					inkInkB = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell2 - 1);
					Ink inkInkC = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell3 - 1);
					tc = TargetColor.Create3ColorOverprint(
						inkInkA.ColorLibraryName,
						inkInkA.InkUniqueName, inkInkA.ColorLibraryName, inkInkA.GetInkColor(),
						inkInkB.InkUniqueName, inkInkB.ColorLibraryName, inkInkB.GetInkColor(),
						inkInkC.InkUniqueName, inkInkC.ColorLibraryName, inkInkC.GetInkColor());
					break;

				case EPatchType.GRAYTINT:
					inkInkA = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell1 - 1);
					inkInkB = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell2 - 1);
					Ink inkInkD = inkWells.GetInk(inkWells.StartLocation + tps.IInkWell3 - 1);
					// A grey tint pairs each of the three inks with its own tint percentage and
					// density response, in well order: ink 1 with ITintPercent1, and so on; the grey
					// takes the first ink's response.
					tc = TargetColor.CreateGrayBalance(
						inkInkA.ColorLibraryName, inkInkA.DensityResponse,
						inkInkA.InkUniqueName, inkInkA.ColorLibraryName, inkInkA.GetInkColor(),
						tps.ITintPercent1, inkInkA.DensityResponse,
						inkInkB.InkUniqueName, inkInkB.ColorLibraryName, inkInkB.GetInkColor(),
						tps.ITintPercent2, inkInkB.DensityResponse,
						inkInkD.InkUniqueName, inkInkD.ColorLibraryName, inkInkD.GetInkColor(),
						tps.ITintPercent3, inkInkD.DensityResponse);
					break;

				// The message embeds the patch type. Every type not matched above ends here,
				// including PAPER and SOLID, whose colors the caller obtains from the library.
				default:
					throw new ApplicationException(String.Format(
						"Invalid request for TargetColor of [{0}] during the creation of Job.",
						tps.PatchType));
			}
			return tc;
		}

		/// <summary>
		/// Creates a job based on the paramter values. The colorbar based on paper & ink
		/// values same as loading colorbar.
		/// </summary>
		/// <param name="project">The project to use for the job</param>
		/// <param name="strNewProjectName">Job's project name, name to use for the job</param>
		/// <param name="pressLoader">Press loader interface.</param>
		/// <param name="bUseDensityOnlyWhenOKSheetNotSet">Indicates whether you should use density
		/// values of make Ok's or colorimetric values of the sheet during make-ready process when
		/// there are no make-OK's set.</param>
		/// <param name="bIsAppDensityOnlyMode">Indicates whether the ATS application is in
		/// density mode.</param>
		/// <param name="bApplyColorbarShift">Indicates whether the colorbar should be shifted.</param>
		/// <param name="applicationType">Indicates whether the currently running application is ATS or EasyTrax.</param>
		/// <param name="opticsType">The currently connected instrument's optics type.</param>
		/// <returns>An job.</returns>
		/// 
		/// UT:yes
		public virtual Job CreateJobFromProject(Project project, string strNewProjectName,
			PressLoader pressLoader, bool bUseDensityOnlyWhenOKSheetNotSet, bool bIsAppDensityOnlyMode,
			bool bApplyColorbarShift, EApplicationType applicationType, IInstrumentOpticsType opticsType)
		{
			// Assigned in one of two branches near the end: a JobPerfecting for perfecting
			// presses, a plain Job otherwise.
			Job job;
			// Each flag turns true when that side's patch walk meets a PAPER patch. It is passed
			// to the job after construction.
			bool bFrontPaperExistsInColorBars = false;
			bool bBackPaperExistsInColorBars = false;

			// One color source serves the paper and ink loads on both sides. It is created before
			// the colorbar source, so a failing color factory stops the method before anything
			// else is read.
			ColorDataSource colorDS = GetColorDataSource(project.EIllObs, project.EDensityStatus, applicationType);
			// A failing colorbar factory stops the method here, before the press is loaded.
			ColorBarDataSource colorBarDS = GetColorBarDataSource();

			// Load the press, infer other info from the press type
			Press press = pressLoader.LoadPress(project.StrPress);

			// PressUtility combines the press with the maximum well count for its press type and
			// the density-only flag. It supplies the perfecting test, the top and bottom well
			// counts and the well start locations used below.
			PressUtility pressUtil = new PressUtility(press,
				ApplicationOptions.MaximumNumberOfSupportedInkwells(press.GetPressType()),
				bIsAppDensityOnlyMode, new TestableApplicationOptions());

			// Decides which job type is built near the end. The front side is prepared the same
			// way in both cases.
			bool bIsPerfectingPress = pressUtil.IsPerfecting();


			// These counts bound the ink loops, so only the first that many project slots per side
			// are read. The perfecting-reverse test, for example, expects 8 front and 4 back
			// wells.
			int iNumTopInkWells = pressUtil.GetNumTopInkWells();
			int iNumBottomInkWells = pressUtil.GetNumBottomInkWells();

			// Sizes the rows of every ink key tracker and the per-zone expansion of solid
			// colorbars.
			int iNumZones = press.ZoneCount;

			/**********************************************
			 ****** Load colorbar information	  *********
			 **********************************************/

			// Load the first colorbar always
			ColorBarDefinition frontColorBarDefn = null;
			// Each tier is loaded only when the project names it, with the front flag true. A null
			// name leaves that definition null, and it is passed along as null to the shifter, the
			// patch enumerator, the standard-type determiner and the job.
			if (project.StrColorBarFrontBottom != null)
			{
				frontColorBarDefn = colorBarDS.LoadColorBarDefinition(project.StrColorBarFrontBottom,
					EColorBarTier.BOTTOM, true);
				// Solid colorbars are expanded into one patch per zone right after loading, before
				// shifting and patch enumeration, so those later steps see the per-zone patches.
				GeneratePatchDefinitionsIfSolidColorbar(press.ZoneCount,press.ZoneWidth,frontColorBarDefn);
			}
			ColorBarDefinition colorbarDefn2 = null;
			// The top tier is loaded after the bottom one. The tests check this order through the
			// sequence of loaded names.
			if (project.StrColorBarFrontTop != null)
			{
				colorbarDefn2 = colorBarDS.LoadColorBarDefinition(project.StrColorBarFrontTop,
					EColorBarTier.TOP, true);
				GeneratePatchDefinitionsIfSolidColorbar(press.ZoneCount,press.ZoneWidth,colorbarDefn2);

			}

			/**********************************************
			 ****** Load paper & ink informaion	  *********
			 **********************************************/

			// Get Paper

			Hashtable hashLoadedTargetColors = new Hashtable();


			// Get Paper
			string strPaper = project.StrPaperReflColName;
			string strLib = project.StrPaperReflLibName;

			// The paper is mandatory. A missing paper name or library throws before any ink is
			// read, and so does a paper the color source cannot find.
			if (strPaper == null || strLib == null)
			{
				throw new ApplicationException(ResourceBundleATSIICore.GetResourceBundle().GetString(
					"Paper name or library name not loaded from project template."));
			}
			// The paper key carries the front flag but no well location, unlike the ink keys.
			// Storing it seeds the cache so that a patch whose key equals it reuses this color.
			TColorKeyAndLocation ckl = new TColorKeyAndLocation(new ColorKey(strPaper, strLib), true);
			TargetColor tcPaper = LoadPaperTargetColor(colorDS, ckl);
			if (tcPaper == null)
			{
				throw new ApplicationException(String.Format(
					ResourceBundleATSIICore.GetResourceBundle().GetString("Could not find [{0}] in color library [{1}]."),
					strPaper, strLib));
			}
			// The cache is keyed by the TColorKeyAndLocation objects built here. Because of it,
			// the patch loop reuses the very TargetColor objects that the paper and the wells
			// hold, instead of loading them again.
			hashLoadedTargetColors[ckl] = tcPaper;

			// Get Inks
			InkWellsInterface inkWells = new InkWellsInterface(pressUtil.GetStartLocationForInkWells(true),
				pressUtil.GetNumTopInkWells());
			// Slot i of the project's front arrays fills well i + StartLocation: with
			// StartLocation 1, slot 0 goes to well 1 and slot 15 to well 16. A slot with a null
			// library or name leaves its well empty, as the someFields tests do for slots 0 and 1.
			// A named ink that the source cannot find throws.
			for (int i = 0; i < iNumTopInkWells; i++)
			{
				string strLibT = project.ArrStrFrontColorLibraryNames[i];
				string strInkT = project.ArrStrFrontInkColorNames[i];
				if (strLibT != null && strInkT != null)
				{
					// Ink keys include the well location, so the same color placed in two wells
					// gets two separate cache entries.
					ckl = new TColorKeyAndLocation(new ColorKey(strInkT, strLibT), true, i + inkWells.StartLocation);
					TargetColor tc = LoadSolidTargetColor(colorDS, ckl);
					if (null == tc)
					{
						throw new ApplicationException(String.Format(
							ResourceBundleATSIICore.GetResourceBundle().GetString("Could not find target color [{0}] in color library [{1}]."),
							strInkT, strLibT));
					}
					hashLoadedTargetColors[ckl] = tc;
					// The well's Ink wraps the TargetColor just cached. This is why the tests can
					// compare well color data with AreSame.
					inkWells.FillInk(new Ink(tc), i + inkWells.StartLocation);
				}
			}
			// Copies the project's per-well make-OK selections onto the front wells. If the
			// project leaves them unset, the tests read them back as false.
			inkWells.SetSelectedForMakeOK(project.ArrSelectedForMakeOKStatusesFront);

			/**********************************************
			 *** Shift the colorbars if so specified  *****
			 **********************************************/
			ColorBarShifterDriver colorBarShifterDriver = null;
			// One driver is built only when shifting is requested. The back side uses it only
			// under the same flag, so it is never null where it is used.
			if (bApplyColorbarShift)
			{
				colorBarShifterDriver =
					new ColorBarShifterDriver(new ColorBarShifterLogic(new ColorBarShifter(),
					new TPatchSignatureUtility(), new ColorBarModifierFactory()));

				// Shifting runs after the wells are filled, since the shifter receives them, and
				// before patch enumeration, so the signatures below reflect the shifted bars. With
				// shifting on and back slots 0 and 1 empty, the someFields_perfecting test expects
				// back signatures at wells 3 and 4.
				ShiftColorBars(colorBarShifterDriver, frontColorBarDefn, colorbarDefn2,
					inkWells, iNumTopInkWells);
			}

			/**********************************************
			 *** Create the ink-well key status tracker ***
			 **********************************************/
			InkWellKeyStatusTracker inkWellKeyStatusTracker = new
				InkWellKeyStatusTracker(iNumZones, inkWells);
			// Every key of every row starts switched on; see GetDefaultInkKeyStatusTracker.
			inkWellKeyStatusTracker.SetInkKeyStatus(GetDefaultInkKeyStatusTracker(iNumZones));

			/*********************************************************
			 *** Get or create the colors for each patch			**
			 *********************************************************/
			Dictionary<TPatchSignature, TargetColor> dicTargetColors = new Dictionary<TPatchSignature, TargetColor>();
			// dicTargetColors becomes the job's patch-to-color map. Dictionary.Add throws on an
			// equal signature, so the enumerator must yield each signature only once. The list
			// collects the same colors in enumeration order.
			List<TargetColor> targetColors = new List<TargetColor>();
			// Walks the patches of both front tiers, bottom first, resolving wells through the
			// filled front wells. Null tiers are passed in unchanged.
			IEnumerator patchSignatures = new PatchSignatureEnumerator(
				new ColorBarDefinition[] { frontColorBarDefn, colorbarDefn2 },
				inkWells);
			while (patchSignatures.MoveNext())
			{
				TPatchSignature tps = (TPatchSignature)patchSignatures.Current;
				// A PAPER patch on either front tier is enough to set the front paper flag.
				if (tps.PatchType == EPatchType.PAPER)
				{
					bFrontPaperExistsInColorBars = true;
				}
				// The key comes from the patch, the wells and the paper. Its location uses the
				// same numbering from 1 as CreateTargetColor: a SOLID patch on well 1 with
				// StartLocation 1 gets location 1 + 1 - 1 = 1, and so hits the cache entry that
				// the ink loop wrote for slot 0.
				ColorKey ck = ColorKeyUtility.GetColorKeyForPatch(tps, inkWells, tcPaper);
				ckl = new TColorKeyAndLocation(ck, true, tps.IInkWell1 + inkWells.StartLocation - 1);
				TargetColor tc;
				// Resolution order: a cached color, then the library if it reports having the
				// color, then a color synthesized from the wells. The HasTargetColor and
				// LoadTargetColor calls each get a new color source through GetColorDataSource
				// instead of reusing colorDS. A SOLID or PAPER patch that reaches the synthesis
				// step makes CreateTargetColor throw.
				if (hashLoadedTargetColors.ContainsKey(ckl))
				{
					// We've already loaded this color. Use it.
					tc = (TargetColor)hashLoadedTargetColors[ckl];
				}
				else if (GetColorDataSource(project.EIllObs, project.EDensityStatus, applicationType).
					HasTargetColor(ck.ColorName, ck.GroupName))
				{
					// Load it now
					tc = GetColorDataSource(project.EIllObs, project.EDensityStatus, applicationType).
						LoadTargetColor(ck.ColorName, ck.GroupName);
				}
				else
				{
					// Create it now
					tc = CreateTargetColor(tps, inkWells);
				}
				// Add throws if the enumerator yields an equal signature twice; the list keeps no
				// such check.
				dicTargetColors.Add(tps, tc);
				targetColors.Add(tc);
			}

			/**********************************************
			 *** Create new sheet and other classes	   ***
			 **********************************************/
			PressSheet sheet = new PressSheet(project.eSheetAlignment, project.DSheetLength,
				project.dAlignmentOffsetMM);


			// These writes change the caller's Project. The delta-E weights, dot-gain factor,
			// delta-E method and minus-paper flag already stored in it are replaced by the INI
			// values. The job constructors below then read these values back from the project.
			project.dLDeltaECMC = _pressToolINIFile.GetKLValueForDeltaECMC();
			project.dCDeltaECMC = _pressToolINIFile.GetKCValueForDeltaECMC();
			project.dKLDeltaECIE94 = _pressToolINIFile.GetKLValueForDeltaECIE94();
			project.dKCDeltaECIE94 = _pressToolINIFile.GetKCValueForDeltaECIE94();
			project.dKLDeltaECIE2000 = _pressToolINIFile.GetKLValueForDeltaECIE2000();
			project.dKCDeltaECIE2000 = _pressToolINIFile.GetKCValueForDeltaECIE2000();
			project.dCompensationFactorForDotGain = _pressToolINIFile.GetCompensationFactorForDotGain();
			project.EDeltaECalculation = _pressToolINIFile.GetDeltaECalculation();
			project.bMinusPaper = _pressToolINIFile.IsUsingMinusPaperForDensity();

			// The profiling target is looked up by the project's target ID, with a null first
			// argument. With no target source, as in the test source, the job gets a null target.
			IProfilingTargetDataSource profTargetDS = GetProfilingTargetDataSource();
			ProfilingTargetItem profTarget = null;

			if (profTargetDS != null)
			{
				profTarget = profTargetDS.GetProfilingTargetByID(null, project.iProfilingTargetID);
			}

			// The flag is set only for EasyTrax with polarized optics. Because && stops at the
			// first false operand, opticsType is read only in the EasyTrax case, so other
			// application types may pass null optics.
			bool bIsPanScanMeaStructureForInstrumentPolarized = false;
			if (applicationType == EApplicationType.EASYTRAX && opticsType.InstrumentOpticsType == EOpticsType.POLARIZED)
			{
				bIsPanScanMeaStructureForInstrumentPolarized = true;
			}

			// A perfecting press repeats the front-side steps for the back side. The back has its
			// own colorbars, cache, wells, tracker and patch map, and everything goes into a
			// JobPerfecting.
			if (bIsPerfectingPress)
			{
				// The press must be a PressSuperPerfected, because JobPerfecting is built with
				// that type. Any other press class throws here, before any back colorbar is read.
				if (press as PressSuperPerfected == null)
				{
					throw new ApplicationException(
						ResourceBundleATSIICore.GetResourceBundle().GetString(
							"Could not load job: press type is perfected but press loaded is not a perfecting press class type."));
				}

				// Back tiers are loaded with the front flag false, after both front tiers. The
				// perfecting tests check that four names arrive in the order front bottom, front
				// top, back bottom, back top.
				ColorBarDefinition backcolorBarDefn = null;
				if (project.StrColorBarBackBottom != null)
				{
					backcolorBarDefn = colorBarDS.LoadColorBarDefinition(project.StrColorBarBackBottom,
						EColorBarTier.BOTTOM, false);
					GeneratePatchDefinitionsIfSolidColorbar(
						press.ZoneCount,
						press.ZoneWidth,
						backcolorBarDefn);
				}
				ColorBarDefinition backcolorbarDefn2 = null;
				if (project.StrColorBarBackTop != null)
				{
					backcolorbarDefn2 = colorBarDS.LoadColorBarDefinition(project.StrColorBarBackTop,
						EColorBarTier.TOP, false);
					GeneratePatchDefinitionsIfSolidColorbar(
						press.ZoneCount,
						press.ZoneWidth,
						backcolorbarDefn2);
				}

				// The back side gets its own cache. Back keys carry the back-side flag and back
				// well locations, so they never collide with front entries.
				Hashtable hashLoadedTargetColorsBack = new Hashtable();

				// Get Paper
				string strBackPaper = project.StrBackPaperReflColName;
				string strBackLib = project.StrBackPaperReflLibName;

				// The back paper is mandatory, like the front. Missing names or a paper that
				// cannot be found both throw.
				if (strBackPaper == null || strBackLib == null)
				{
					throw new ApplicationException(ResourceBundleATSIICore.GetResourceBundle().GetString(
						"Paper name or library name not loaded from project template."));
				}
				// Looked up through the same color source as the front. The key has the front flag
				// false and no well location.
				TColorKeyAndLocation tclBack = new TColorKeyAndLocation(new ColorKey(strBackPaper, strBackLib), false);
				TargetColor tcBackPaper = LoadPaperTargetColor(colorDS, tclBack);
				if (tcBackPaper == null)
				{
					throw new ApplicationException(String.Format(
						ResourceBundleATSIICore.GetResourceBundle().GetString("Could not find [{0}] in library [{1}]."),
						strBackPaper, strBackLib));
				}
				hashLoadedTargetColorsBack[tclBack] = tcBackPaper;

				// Get Inks
				InkWellsInterface inkWellsBack = new InkWellsInterface(pressUtil.GetStartLocationForInkWells(false),
					pressUtil.GetNumBottomInkWells());
				// Slot i of the back arrays fills back well i + the back StartLocation. The tests
				// expect back wells to start at 17 on the perfecting mock press and at 1 on the
				// reverse press.
				for (int i = 0; i < iNumBottomInkWells; i++)
				{
					string strLibB = project.ArrStrBackColorLibraryNames[i];
					string strInkB = project.ArrStrBackInkColorNames[i];
					if (strLibB != null && strInkB != null)
					{
						// Back ink keys carry the back flag and the back well location, matching
						// the keys that the back patch loop builds below.
						ckl = new TColorKeyAndLocation(new ColorKey(strInkB, strLibB), false, i + inkWellsBack.StartLocation);
						TargetColor tc = LoadSolidTargetColor(colorDS, ckl);
						if (tc == null)
						{
							throw new ApplicationException(String.Format(
								ResourceBundleATSIICore.GetResourceBundle().GetString("Could not find [{0}] in library [{1}]."),
								strInkB, strLibB));
						}
						hashLoadedTargetColorsBack[ckl] = tc;
						inkWellsBack.FillInk(new Ink(tc),
							i + inkWellsBack.StartLocation);
					}
				}
				// Back make-OK selections come from their own project array. The perfecting test
				// sets them all true and reads all true back.
				inkWellsBack.SetSelectedForMakeOK(project.ArrSelectedForMakeOKStatusesBack);

				/**********************************************
				 *** Shift the colorbars if so specified  *****
				 **********************************************/
				if (bApplyColorbarShift)
				{
					// Uses the same driver as the front, now given the back wells and the back
					// well count.
					ShiftColorBars(colorBarShifterDriver, backcolorBarDefn, backcolorbarDefn2,
						inkWellsBack, iNumBottomInkWells);
				}

				/**********************************************
				 *** Create the ink-well key status tracker ***
				 **********************************************/
				InkWellKeyStatusTracker inkWellKeyStatusTrackerBack = new
					InkWellKeyStatusTracker(iNumZones, inkWellsBack);
				// The back tracker gets its own freshly built default array, so the two trackers
				// share no rows.
				inkWellKeyStatusTrackerBack.SetInkKeyStatus(GetDefaultInkKeyStatusTracker(iNumZones));

				/*********************************************************
				 *** Get or create the colors for each patch			**
				 *********************************************************/

				Dictionary<TPatchSignature, TargetColor> dicTargetColorsBack = new Dictionary<TPatchSignature, TargetColor>();
				List<TargetColor> targetColorsBack = new List<TargetColor>();

				// Walks both back tiers, resolving patches against the back wells and the back
				// paper.
				IEnumerator patchSignaturesBack = new PatchSignatureEnumerator(
					new ColorBarDefinition[] { backcolorBarDefn, backcolorbarDefn2 },
					inkWellsBack);
				while (patchSignaturesBack.MoveNext())
				{
					TPatchSignature tps = (TPatchSignature)patchSignaturesBack.Current;
					if (tps.PatchType == EPatchType.PAPER)
					{
						bBackPaperExistsInColorBars = true;
					}
					ColorKey ck = ColorKeyUtility.GetColorKeyForPatch(tps, inkWellsBack, tcBackPaper);
					ckl = new TColorKeyAndLocation(ck, false, tps.IInkWell1 + inkWellsBack.StartLocation - 1);
					TargetColor tc;
					// Unlike the front side, the back does not ask HasTargetColor. It tries the
					// library load and, if getting the source or loading the color throws,
					// synthesizes the color from the back wells instead.
					if (hashLoadedTargetColorsBack.ContainsKey(ckl))
					{
						// We've already loaded this color. Use it.
						tc = (TargetColor)hashLoadedTargetColorsBack[ckl];
					}
					else
					{
						// Load it now
						try
						{
							tc = GetColorDataSource(project.EIllObs, project.EDensityStatus, applicationType).
								LoadTargetColor(ck.ColorName, ck.GroupName);
						}
						catch
						{
							// Create it now
							tc = CreateTargetColor(tps, inkWellsBack);
						}
					}
					dicTargetColorsBack.Add(tps, tc);
					targetColorsBack.Add(tc);
				}

				// JobPerfecting receives both sides' wells, colorbars, trackers, papers, patch
				// maps, sheet-side IDs and wide tolerance factors. Each side's standard type is
				// determined from that side's wells, its bottom-tier colorbar and its paper. The
				// back colorbar location and back paper flag are set after construction.
				job = new JobPerfecting(project.iJobID, strNewProjectName,
					project.Tracker, inkWells, inkWellsBack, ((PressSuperPerfected)press),
					project.DSheetLength, project.EDensityStatus, project.EIllObs,
					project.EDeltaECalculation, bUseDensityOnlyWhenOKSheetNotSet,
					project.BReStateAllSheetOnOk, project.bMinusPaper,
					frontColorBarDefn, backcolorBarDefn, colorbarDefn2, backcolorbarDefn2,
					inkWellKeyStatusTracker, inkWellKeyStatusTrackerBack, tcPaper, tcBackPaper,
					project.dLDeltaECMC, project.dCDeltaECMC, project.dKLDeltaECIE94, project.dKCDeltaECIE94,
					project.dKLDeltaECIE2000, project.dKCDeltaECIE2000,
					project.eVerbalColor, project.dCompensationFactorForDotGain, sheet,
					dicTargetColors, dicTargetColorsBack, project.iSheetSideIDFront, project.iSheetSideIDBack,
					new ToleranceFactor(project.dWideToleranceFactorFront),
					new ToleranceFactor(project.dWideToleranceFactorBack),
					profTarget, project.rProfilingEnvironment, project.rProfilingOptions,
					bIsAppDensityOnlyMode, bIsPanScanMeaStructureForInstrumentPolarized,
					m_standardTypeDeterminer.GetSheetSideStandardType(inkWells, frontColorBarDefn, tcPaper),
					m_standardTypeDeterminer.GetSheetSideStandardType(inkWellsBack, backcolorBarDefn, tcBackPaper),
					_pressToolINIFile.GetVerifyColorbarAlignmetInProductionMode(),
					_pressToolINIFile.GetVerifyColorbarAlignmetInMakeReadyMode(),
					_ats2INIFile);
				((JobPerfecting)job).SetBackSideColorBarLocation(project.EColorBarLocationBack);
				((JobPerfecting)job).SetPaperPatchExistsInColorBarsBack(bBackPaperExistsInColorBars);
			}
			else
			{
				// A single-sided job with the front side only. Back fields in the project are
				// never read on this path, as the non-perfecting test shows by loading only the
				// two front colorbars.
				job = new Job(project.iJobID, strNewProjectName,
					project.Tracker, inkWells, press, project.DSheetLength, project.EDensityStatus,
					project.EIllObs, project.EDeltaECalculation, bUseDensityOnlyWhenOKSheetNotSet,
					project.BReStateAllSheetOnOk, project.bMinusPaper, frontColorBarDefn,
					colorbarDefn2, inkWellKeyStatusTracker, tcPaper,
					project.dLDeltaECMC, project.dCDeltaECMC, project.dKLDeltaECIE94, project.dKCDeltaECIE94,
					project.dKLDeltaECIE2000, project.dKCDeltaECIE2000,
					project.eVerbalColor, project.dCompensationFactorForDotGain, sheet,
					dicTargetColors,
					project.iSheetSideIDFront, new ToleranceFactor(project.dWideToleranceFactorFront),
					profTarget, project.rProfilingEnvironment, project.rProfilingOptions,
					bIsAppDensityOnlyMode, bIsPanScanMeaStructureForInstrumentPolarized,
					m_standardTypeDeterminer.GetSheetSideStandardType(inkWells, frontColorBarDefn, tcPaper),
					_pressToolINIFile.GetVerifyColorbarAlignmetInProductionMode(),
					_pressToolINIFile.GetVerifyColorbarAlignmetInMakeReadyMode(),
					_ats2INIFile);
			}
			// Applied to either job type after construction. The back-side equivalents were
			// already set inside the perfecting branch.
			job.SetFrontSideColorBarLocation(project.EColorBarLocationFront);
			job.SetPaperPatchExistsInColorBars(bFrontPaperExistsInColorBars);

			/**********************************************
			 *** set job notes in the job				***
			 **********************************************/
			NotesDataSource notedS = GetNotesDataSource();
			// Null tags are skipped; every other tag is turned into a note by its text and added
			// in array order. The tests give 18 tags and expect the notes back in the same order.
			for (int i = 0; i < project.ArrStrTags.Length; i++)
			{
				string strTag = project.ArrStrTags[i];
				if (strTag != null)
				{
					job.AddJobNote(notedS.GetJobNoteByNoteText(strTag));
				}
			}
			return job;
		}

		/// <summary>
		/// Indicates this produced colorbar should consist of solid xy patches matching the number
		/// of zones if it is a solid colorbar.
		/// <remark>
		/// A solid colorbar has exactly one solid xy patch whose entire width, relative
		///	to the colorbar typed it is printed at, is supposed to be equal to the zonewidth times
		///	the number of contribution by this bar, usually 1. A solid colorbar must print lined
		///	up 1/1 with the zones. This method generates a series of solid xy patches with the
		///	same attributes as the original except that there is a patch defined for every zone.
		///	</remark>
		/// </summary>
		/// <param name="colorbar"></param>
		public static void GeneratePatchDefinitionsIfSolidColorbar(int numberZones, double zoneWidth, ColorBarDefinition colorbar)
		{
			// Null and non-solid colorbars are left untouched. A solid colorbar's segment must be
			// a ColorBarSegmentSolidBar, otherwise the cast throws InvalidCastException.
			// GeneratePatchDefinitionForEveryZone then does the expansion using the press's zone
			// count and zone width.
			if (null != colorbar && EColorbarType.SOLID == colorbar.ColorbarType)
			{
				((ColorBarSegmentSolidBar)colorbar.ColorBarSegment).GeneratePatchDefinitionForEveryZone(
					numberZones,zoneWidth);
			}
		}

		/// <summary>
		/// Shifts the one or both of the colorbars. Just do nothing with a param that is null.
		/// </summary>
		/// <param name="cbsDriver">The driver to use</param>
		/// <param name="tier1ColorBar">First colorbar to shift if not <code>null</code></param>
		/// <param name="tier2ColorBar">Second colorbar to shift if not <code>null</code></param>
		/// <param name="inkWells">The ink wells's status</param>
		/// <param name="iNumOfInkWells">Number of usable ink wells</param>
		private static void ShiftColorBars(ColorBarShifterDriver cbsDriver,
			ColorBarDefinition tier1ColorBar, ColorBarDefinition tier2ColorBar,
			InkWellsInterface inkWells, int iNumOfInkWells)
		{
			// Both tiers are shifted against the same wells and well count, the first tier before
			// the second.
			if(tier1ColorBar != null)
			{
				cbsDriver.ShiftColorBar(tier1ColorBar, inkWells, iNumOfInkWells);
			}
			if (tier2ColorBar != null)
			{
				cbsDriver.ShiftColorBar(tier2ColorBar, inkWells, iNumOfInkWells);
			}
		}


		/// <summary>
		/// Creates a job based on the paramter values. The colorbar based on paper & ink
		/// values same as loading colorbar.
		/// </summary>
		/// <param name="name">Name of the project to use for the job.</param>
		/// <param name="strNewProjectName">Job's project name, name to use for the job</param>
		/// <param name="pressLoader">Press loader interface.</param>
		/// <param name="bUseDensityOnlyWhenOKSheetNotSet">Indicates whether you should use density
		/// values of make Ok's or colorimetric values of the sheet during make-ready process when
		/// there are no make-OK's set.</param>
		/// <param name="bIsAppDensityOnlyMode">Indicates whether the ATS application is in
		/// density mode.</param>
		/// <param name="bApplyColorbarShift">Indicates whether the colorbar should be shifted.</param>
		/// <param name="applicationType">Indicates whether the currently running application is ATS or EasyTrax.</param>
		/// <param name="opticsType">The currently connected instrument's optics type.</param>
		/// <returns>An job.</returns>
		public virtual Job CreateJobFromProject(string name, string strNewProjectName,
			PressLoader pressLoader, bool bUseDensityOnlyWhenOKSheetNotSet, bool bIsAppDensityOnlyMode,
			bool bApplyColorbarShift, EApplicationType applicationType, IInstrumentOpticsType opticsType)
		{
			// Delegates with a sheet length of 0. On this path the loaded project's stored sheet
			// length is therefore always replaced by 0.
			return CreateJobFromProject(name, strNewProjectName, pressLoader,
				bUseDensityOnlyWhenOKSheetNotSet, bIsAppDensityOnlyMode, bApplyColorbarShift, 0,
				applicationType, opticsType);
		}

		/// <summary>
		/// Loads the named project, sets its sheet length and creates a job from it.
		/// </summary>
		/// <param name="name">Name of the project to use for the job.</param>
		/// <param name="strNewProjectName">Job's project name, name to use for the job</param>
		/// <param name="pressLoader">Press loader interface.</param>
		/// <param name="bUseDensityOnlyWhenOKSheetNotSet">Indicates whether you should use density
		/// values of make Ok's or colorimetric values of the sheet during make-ready process when
		/// there are no make-OK's set.</param>
		/// <param name="bIsAppDensityOnlyMode">Indicates whether the ATS application is in
		/// density mode.</param>
		/// <param name="bApplyColorbarShift">Indicates whether the colorbar should be shifted.</param>
		/// <param name="dSheetLength">The sheet length to use for the project.</param>
		/// <param name="applicationType">Indicates whether the currently running application is ATS or EasyTrax.</param>
		/// <param name="opticsType">The currently connected instrument's optics type.</param>
		/// <returns>An job.</returns>
		public virtual Job CreateJobFromProject(string name, string strNewProjectName,
			PressLoader pressLoader, bool bUseDensityOnlyWhenOKSheetNotSet, bool bIsAppDensityOnlyMode,
			bool bApplyColorbarShift, double dSheetLength, EApplicationType applicationType, IInstrumentOpticsType opticsType)
		{
			// LoadProject is the subclass's storage read. The stored sheet length is discarded and
			// replaced by the argument before the job is built, and the job's sheet is sized from
			// it.
			Project project = LoadProject(name);
			project.DSheetLength = dSheetLength;
			return CreateJobFromProject(project, strNewProjectName, pressLoader,
				bUseDensityOnlyWhenOKSheetNotSet, bIsAppDensityOnlyMode, bApplyColorbarShift,
				applicationType, opticsType);
		}

		/// <summary>
		/// Generate the default statuses of ink keys
		/// </summary>
		/// <param name="iZoneCount"></param>
		/// <returns></returns>
		protected static bool[][] GetDefaultInkKeyStatusTracker(int iZoneCount)
		{
			// Always returns 16 rows, whatever the press's well count, each holding iZoneCount
			// flags set to true. For example, 32 zones give 16 arrays of 32 trues, and 0 zones
			// give 16 empty arrays. A negative count makes the row allocation throw
			// OverflowException.
			bool[][] bArrZones = new bool[16][];

			for (int i = 0; i < bArrZones.Length; i++)
			{
				bArrZones[i] = new bool[iZoneCount];
				for (int j = 0; j < iZoneCount; j++)
				{
					bArrZones[i][j] = true;
				}
			}
			return bArrZones;
		}


		// Unit tests

		[TestFixture]
		public class ProjectDataSourceTest
		{

			/// <summary>
			/// The fixture's public fields let individual tests reconfigure the mocks that SetUp
			/// builds fresh for each test, such as swapping in a perfecting press or making a
			/// factory throw.
			/// </summary>
			public string m_strTestDir;

			public ColorDataSourceFactoryMock m_colorDSFactoryMock;
			public ColorBarDataSourceFactoryMock m_colorBarDSFactoryMock;
			public ColorDataSourceMock m_colorDSMock;
			public ColorBarDataSourceMock m_colorBarDSMock;
			public NotesDataSourceFactoryMock m_notesDSFactoryMock;
			public PressMock m_pressMock;
			public PressPerfectedMock m_pressPerfectedMock;
			public ColorBarDefinitionMock m_colorBarDefnMock;
			public InkDefinitionMock m_inkDefnMock;
			public PressLoaderMock m_pressLoaderMock;
			private IInstrumentOpticsType m_opticsTypeMock;


			/// <summary>
			/// The source under test. SetUp replaces its three private factory fields with mocks,
			/// which this nested fixture is allowed to access.
			/// </summary>
			public ProjectDataSourceMock m_source;
			[SetUp]
			public void SetUp()
			{
				// Create ink definition
				m_inkDefnMock = new InkDefinitionMock();
				// SetUp wires the mocks together. The color source returns targets seeded in
				// m_hashTargets, the colorbar source returns one two-patch definition for every
				// name, and the press loader returns the non-perfecting press.
				m_colorDSMock = new ColorDataSourceMock();
				m_colorDSMock.m_inkDefn = m_inkDefnMock;

				// Create colordatasourcefactory
				m_colorDSFactoryMock = new ColorDataSourceFactoryMock();
				m_colorDSFactoryMock.m_dataSource = m_colorDSMock;

				// Create colorbar definition
				m_colorBarDefnMock = new ColorBarDefinitionMock();
				m_colorBarDSMock = new ColorBarDataSourceMock();
				m_colorBarDSMock.ColorBarDefinitionValue = m_colorBarDefnMock;

				// Create colorbardatasourcefactory
				m_colorBarDSFactoryMock = new ColorBarDataSourceFactoryMock();
				m_colorBarDSFactoryMock.m_dataSource = m_colorBarDSMock;

				// load press
				m_pressMock = new PressMock();
				m_pressPerfectedMock = new PressPerfectedMock();
				m_pressLoaderMock = new PressLoaderMock();
				// Tests that need a perfecting press overwrite LoadPressPress before calling
				// CreateJobFromProject.
				m_pressLoaderMock.LoadPressPress = m_pressMock;

				m_opticsTypeMock = new InstrumentOpticsTypeMock();
				
				
				// Create notes
				m_notesDSFactoryMock = new NotesDataSourceFactoryMock();

				// The constructor creates real factories; the next three lines replace them, so
				// every data source the job sees comes from the mocks.
				m_source = new ProjectDataSourceMock();
				m_source.m_PcbDSFactory = m_colorBarDSFactoryMock;
				m_source.m_PcolorDSFactory = m_colorDSFactoryMock;
				m_source.m_PnotesDSFactory = m_notesDSFactoryMock;
				// Seeds the paper target under the exact names the tests put into each project.
				m_colorDSMock.m_hashTargets[new
					ColorKey("Paper Color Name", "Paper Color Library Name")] =
					TargetColor.CreatePaper("Paper Color Name", "Paper Color Library Name",
					new ColorData(new double[31], EIllumObs.D50_2, EDensityStatus.ANSIT),
					EDensityResponse.DENSITY_RESPONSE_M);
				// Seeds solids for 16 top and 16 bottom inks under the names the tests use, so
				// every front and back ink lookup finds a color.
				for (int i = 0; i < 16; i++)
				{
					m_colorDSMock.m_hashTargets[new
					ColorKey("Bottom Ink Color " + i, "Bottom Ink Library " + i)] =
						TargetColor.CreateSolid("Bottom Ink Color " + i, "Bottom Ink Library " + i,
						new ColorData(new double[31], EIllumObs.D50_2, EDensityStatus.ANSIT),
						(EDensityResponse)6);
					m_colorDSMock.m_hashTargets[new
					ColorKey("Top Ink Color " + i, "Top Ink Library " + i)] =
						TargetColor.CreateSolid("Top Ink Color " + i, "Top Ink Library " + i,
						new ColorData(new double[31], EIllumObs.D50_2, EDensityStatus.ANSIT),
						(EDensityResponse)6);
				}

			}

			/// <summary>
			/// Builds a fresh source without the SetUp wiring and checks that the public
			/// constructor created all three factories.
			/// </summary>
			[Test]
			public void testConstructor()
			{
				m_source = new ProjectDataSourceMock();
				Assert.IsNotNull(m_source.m_PcbDSFactory);
				Assert.IsNotNull(m_source.m_PcolorDSFactory);
				Assert.IsNotNull(m_source.m_PnotesDSFactory);
			}

			/// <summary>
			/// Non-perfecting press with shifting on. The back colorbars set here are never read,
			/// so exactly two colorbar names are loaded and both tiers share the mock definition.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_allFields_nonPerfecting()
			{
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";
				proj.iJobID = 25;
				proj.dWideToleranceFactorFront = 2.3;
				proj.dAlignmentOffsetMM = 2.0;
				proj.eSheetAlignment = ESheetAlignment.EsheetLay_RIGHT;
				proj.EColorBarAlignmentBack = EAlignment.LeftAlignment;
				proj.EColorBarAlignmentFront = EAlignment.RightAlignment;

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				// Sets the global application mode before the job is created; the resulting job is
				// expected not to be density-only.
				ApplicationOptions.SetApplicationMode(EApplicationMode.SPECTRAL_MODE, false, EApplicationType.INTELLITRAX, true);
				Job job = m_source.CreateJobFromProject(proj,"New Project Name",
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock);
				Assert.IsFalse(job.DensityOnlyJob);

				// check to see whether the job is a perfecting job
				Assert.IsFalse(job is JobPerfecting);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress, job.Press);


				// check that colorbar was created from color bar name
				Assert.IsTrue(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(2,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.AreEqual("Front Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[0]);
				Assert.AreEqual("Front Top Color Bar",m_colorBarDSMock.ColorBarNamesList[1]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(0));
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(1));

				// check that ink definition was from ink name,and was also used for the
				// names of the target color
				Assert.IsTrue(m_colorDSMock.m_bLoadInkDefinitionCalled);
				// The count is 17 distinct library names: the paper library first, then the 16 top
				// ink libraries. This is why ink i is checked at index i + 1.
				Assert.AreEqual(
					17
					,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual(m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());
				InkWellsInterface inks = job.GetInkWellsInterface();
				// All 16 front slots are named, so 16 wells hold inks, numbered 1 to 16 on this
				// press.
				Assert.AreEqual(16,inks.GetAllUsedInks().Length);
				bool[] arrStatuses = inks.GetSelectedMakeOKInkStatuses();
				for (int i = 0; i < 16; ++i)
				{
					Assert.AreEqual("Top Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 1]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Top Ink Color " + i, "Top"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i + 1).GetInkColor(),"i=" + i);
					// The project set no make-OK statuses, so every entry reads back false.
					Assert.IsFalse(arrStatuses[i]);
				}

				// check that target colors for each patch were created
				Assert.AreEqual(2,job.GetTargetColorMap().Count);
				TargetColor tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 1",tc.ColorName);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				// The tracker key count equals the press's zone count.
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				// check that sheet parameters were read from the project
				Assert.AreEqual(proj.dAlignmentOffsetMM,
					job.GetPressSheet().GetAlignmentOffsetMM(),0.001);
				Assert.AreEqual(proj.eSheetAlignment,job.GetPressSheet().GetPressSheetAlignment());
				// The sheet's width is expected to equal the project's sheet length.
				Assert.AreEqual(proj.DSheetLength,job.GetPressSheet().GetSheetWidth());
				Assert.AreEqual(33.33,job.GetSheetLength());

				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());

				for (int i = 0; i < 18; i++)
				{
					Assert.AreEqual("Tag " + i,job.GetJobNotes()[i].Text);
				}
				Assert.AreEqual("New Project Name",job.Project);
				Assert.AreEqual(proj.iJobID,job.JobID);
				Assert.AreEqual(2.3,job.GetWideToleranceFactor().GetWideTolerance());

			}

			/// <summary>
			/// Uses the perfecting press. Front make-OK is set on even slots only and back make-OK
			/// on all slots, so both arrays can be told apart when checked.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_allFields_perfecting()
			{
				m_pressLoaderMock.LoadPressPress = m_pressPerfectedMock;
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";
				proj.iJobID = 25;
				proj.dWideToleranceFactorFront = 2.3;
				proj.dWideToleranceFactorBack = 1.3;

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrSelectedForMakeOKStatusesBack[i] = true;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
					proj.ArrSelectedForMakeOKStatusesFront[i] = (i % 2 == 0);
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				// check to see whether the job is a perfecting job
				JobPerfecting job = m_source.CreateJobFromProject(proj,"New Project Name",
					m_pressLoaderMock, true, false, false, EApplicationType.INTELLITRAX, m_opticsTypeMock)
					as JobPerfecting;
				Assert.IsNotNull(job);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress,job.Press);


				// check that colorbar was created from color bar name
				Assert.IsTrue(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(4,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.AreEqual("Front Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[0]);
				Assert.AreEqual("Front Top Color Bar",m_colorBarDSMock.ColorBarNamesList[1]);
				Assert.AreEqual("Back Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[2]);
				Assert.AreEqual("Back Top Color Bar",m_colorBarDSMock.ColorBarNamesList[3]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(0));
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(1));
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinitionsBack()[0]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinitionsBack()[1]);

				// check that ink definition was from file name
				Assert.IsTrue(m_colorDSMock.m_bLoadInkDefinitionCalled);
				// The count is 33 distinct libraries: the paper library, shared by both sides and
				// counted once, then the 16 top and the 16 bottom ones, in that load order.
				Assert.AreEqual(
					33
					,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual(m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(16,inks.GetAllUsedInks().Length);
				bool[] arrStatuses = inks.GetSelectedMakeOKInkStatuses();
				for (int i = 0; i < 16; ++i)
				{
					Assert.AreEqual("Top Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 1]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Top Ink Color " + i, "Top"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i + 1).GetInkColor(),"i=" + i);
					Assert.AreEqual((i % 2 == 0),arrStatuses[i]);
				}
				// Back inks sit in back wells 17 to 32 on this press. Their libraries follow the
				// front ones, from index 17 onward.
				inks = job.GetInkWellsInterfaceBack();
				Assert.AreEqual(16,inks.GetAllUsedInks().Length);
				arrStatuses = inks.GetSelectedMakeOKInkStatuses();
				for (int i = 0; i < 16; ++i)
				{
					Assert.AreEqual("Bottom Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 17]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Bottom Ink Color " + i, "Bottom"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i + 17).GetInkColor(),"i=" + i);
					Assert.IsTrue(arrStatuses[i]);
				}
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());
				Assert.AreEqual(EColorbarLocation.COLORBAR_GRIPPER,job.GetBackSideColorBarLocation());


				// check that target colors for each patch were created
				Assert.AreEqual(2,job.GetTargetColorMap().Count);
				TargetColor tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 1",tc.ColorName);
				Assert.AreEqual(2,job.GetTargetColorMapBack().Count);
				tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 1",tc.ColorName);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				Assert.AreEqual(33.33,job.GetSheetLength());

				for (int i = 0; i < 18; i++)
				{
					Assert.AreEqual("Tag " + i,job.GetJobNotes()[i].Text);
				}
				Assert.AreEqual("New Project Name",job.Project);
				Assert.AreEqual(proj.iJobID,job.JobID);
				// GetWideToleranceFactor(true) returns the front factor and false the back one,
				// matching the two values set above.
				Assert.AreEqual(2.3,job.GetWideToleranceFactor(true).GetWideTolerance());
				Assert.AreEqual(1.3,job.GetWideToleranceFactor(false).GetWideTolerance());
			}
            /// <summary>
            /// Same perfecting setup, but with density-only mode on. Job creation is expected to
            /// throw ApplicationException.
            /// </summary>
            [Test,ExpectedException(typeof(ApplicationException))]
            public void testCreateJobFromProject_allFields_perfecting_DensityMode()
            {
                bool bDensityOnlyMode = true;
                m_pressLoaderMock.LoadPressPress = m_pressPerfectedMock;
                Project proj = new Project(false);
                proj.StrName = "Project Template Mock";
                proj.StrPress = "BogusPress";
                proj.DSheetLength = 33.33;
                proj.StrPaperReflLibName = "Paper Color Library Name";
                proj.StrPaperReflColName = "Paper Color Name";
                proj.StrBackPaperReflLibName = "Paper Color Library Name";
                proj.StrBackPaperReflColName = "Paper Color Name";
                proj.StrColorBarBackBottom = "Back Bottom Color Bar";
                proj.StrColorBarBackTop = "Back Top Color Bar";
                proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
                proj.StrColorBarFrontTop = "Front Top Color Bar";
                proj.iJobID = 25;
                proj.dWideToleranceFactorFront = 2.3;
                proj.dWideToleranceFactorBack = 1.3;

                for (int i = 0; i < 16; i++)
                {
                    proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
                        + i;
                    proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
                        + i;
                    proj.ArrSelectedForMakeOKStatusesBack[i] = true;
                    proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
                        + i;
                    proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
                        + i;
                    proj.ArrSelectedForMakeOKStatusesFront[i] = (i % 2 == 0);
                }
                for (int i = 0; i < 18; i++)
                {
                    proj.ArrStrTags[i] = "Tag " + i;
                }
                proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
                proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
                proj.BReStateAllSheetOnOk = true;
                proj.EIllObs = EIllumObs.ISO;
                proj.EDeltaECalculation = EDeltaECalculation.CMC;
                proj.EDensityStatus = EDensityStatus.ANSIT;
                proj.BUseDensityOnlyDuringMakeReady = true;
                proj.Tracker = new AttributeTrackerMock();

                m_source.CreateJobFromProject(proj, "New Project Name",
                    m_pressLoaderMock, true, bDensityOnlyMode, false, EApplicationType.INTELLITRAX, m_opticsTypeMock);
            }

			[Test]
			public void testCreateJobFromProject_allFields_perfectingReverse()
			{
				// Uses a press from PressFactory of the reverse perfecting type. The assertions
				// below expect 8 front wells starting at well 5 and 4 back wells starting at well
				// 1, so only the first 8 front and 4 back project slots are read.
				m_pressLoaderMock.LoadPressPress = PressFactory.Create("PressReverse", "",
						EPressType.PRESS_PERFECTING_REVERSE, 12, 30.75, 66.50, 32, true, true, 4);
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";
				proj.iJobID = 25;
				proj.dWideToleranceFactorFront = 2.3;
				proj.dWideToleranceFactorBack = 1.3;

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				// check to see whether the job is a perfecting job
				JobPerfecting job = m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, false, EApplicationType.INTELLITRAX, m_opticsTypeMock)
					as JobPerfecting;
				Assert.IsNotNull(job);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress,job.Press);


				// check that colorbar was created from color bar name
				Assert.IsTrue(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(4,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.AreEqual("Front Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[0]);
				Assert.AreEqual("Front Top Color Bar",m_colorBarDSMock.ColorBarNamesList[1]);
				Assert.AreEqual("Back Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[2]);
				Assert.AreEqual("Back Top Color Bar",m_colorBarDSMock.ColorBarNamesList[3]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(0));
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(1));
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinitionsBack()[0]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinitionsBack()[1]);

				// check that ink definition was from file name
				Assert.IsTrue(m_colorDSMock.m_bLoadInkDefinitionCalled);
				// The count is 13: the paper library, 8 front libraries and 4 back libraries.
				Assert.AreEqual(13,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual(m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(8,inks.GetAllUsedInks().Length);
				for (int i = 0; i < 8; ++i)
				{
					Assert.AreEqual("Top Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 1]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Top Ink Color " + i, "Top"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i +5).GetInkColor(),"i=" + i);
				}
				inks = job.GetInkWellsInterfaceBack();
				Assert.AreEqual(4,inks.GetAllUsedInks().Length);
				for (int i = 0; i < 4; ++i)
				{
					Assert.AreEqual("Bottom Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 9]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Bottom Ink Color " + i, "Bottom"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i + 1).GetInkColor(),"i=" + i);
				}
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());
				Assert.AreEqual(EColorbarLocation.COLORBAR_GRIPPER,job.GetBackSideColorBarLocation());


				// check that target colors for each patch were created
				Assert.AreEqual(2,job.GetTargetColorMap().Count);
				TargetColor tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 1",tc.ColorName);
				Assert.AreEqual(2,job.GetTargetColorMapBack().Count);
				tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 1",tc.ColorName);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				// check that sheet parameters were read from the project
				Assert.AreEqual(33.33,job.GetSheetLength());

				for (int i = 0; i < 18; i++)
				{
					Assert.AreEqual("Tag " + i,job.GetJobNotes()[i].Text);
				}
				Assert.AreEqual(proj.iJobID,job.JobID);
				Assert.AreEqual(2.3,job.GetWideToleranceFactor(true).GetWideTolerance());
				Assert.AreEqual(1.3,job.GetWideToleranceFactor(false).GetWideTolerance());
			}


			/// <summary>
			/// The colorbar factory is set to throw when its source is requested, at the start of
			/// CreateJobFromProject. The exception reaches the test unchanged.
			/// </summary>
			[Test,ExpectedException(typeof(ApplicationException))]
			public void testCreateJobFromProject_ColorBarDSThrows()
			{
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				m_colorBarDSFactoryMock.m_exColorBarDataSourceFactory =
					new ApplicationException("gotcha");
				m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock);
			}

			/// <summary>
			/// The color factory is set to throw, so the very first call in CreateJobFromProject
			/// fails.
			/// </summary>
			[Test,ExpectedException(typeof(ApplicationException))]
			public void testCreateJobFromProject_ColorDSThrows()
			{
				m_colorDSFactoryMock.m_exColorDataSourceFactory =
					new ApplicationException("gotcha");
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock);
			}

			/// <summary>
			/// Only the press, the paper and the settings are given. No colorbars are loaded, no
			/// wells are filled, no patch colors are made and no notes are added, yet the job and
			/// its tracker still exist.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_noUneededFields_nonPerfecting()
			{
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				Job job = m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, false, EApplicationType.INTELLITRAX, m_opticsTypeMock);
				Assert.IsFalse(job.DensityOnlyJob);

				// check to see whether the job is a perfecting job
				Assert.IsFalse(job is JobPerfecting);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress,job.Press);


				// project had no colorbar names, so the creator didn't load the colorbars
				Assert.IsFalse(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(0,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.IsNull(job.GetColorBarDefinition(0));
				Assert.IsNull( job.GetColorBarDefinition(1));


				// check that target colors for each patch were not created
				Assert.AreEqual((object)m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(0,inks.GetAllUsedInks().Length);
				Assert.AreEqual(0,job.GetTargetColorMap().Count);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				// check that sheet parameters were read from the project
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());
				Assert.AreEqual(33.33,job.GetSheetLength());

				// check that lists of notes exist
				Assert.AreEqual(0,job.GetJobNotes().Length);
				Assert.AreEqual(proj.iJobID,job.JobID);
			}

			/// <summary>
			/// Perfecting variant with no colorbars or inks. The color mock records only the paper
			/// library, which the front and back papers share.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_noUneededFields_perfecting()
			{
				m_pressLoaderMock.LoadPressPress = m_pressPerfectedMock;
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				// check to see whether the job is a perfecting job
				JobPerfecting job = m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, false, EApplicationType.INTELLITRAX, m_opticsTypeMock)
					as JobPerfecting;
				Assert.IsNotNull(job);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress,job.Press);


				// project had no colorbar names, so the creator didn't load the colorbars
				Assert.IsFalse(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(0,m_colorBarDSMock.ColorBarNamesList.Count);

				// There is the Paper loading.
				Assert.AreEqual(1,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual((object)m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				// check that target colors for each patch were not created
				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(0,inks.GetAllUsedInks().Length);
				inks = job.GetInkWellsInterfaceBack();
				Assert.AreEqual(0,inks.GetAllUsedInks().Length);

				// check that colorbar location was initialized properly
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());
				Assert.AreEqual(EColorbarLocation.COLORBAR_GRIPPER,job.GetBackSideColorBarLocation());


				// check that target colors for each patch were not created
				Assert.AreEqual(0,job.GetTargetColorMap().Count);
				Assert.AreEqual(0,job.GetTargetColorMapBack().Count);


				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				// check that sheet parameters were read from the project
				Assert.AreEqual(33.33,job.GetSheetLength());

				// check that lists of notes exist
				Assert.AreEqual(0,job.GetJobNotes().Length);
				Assert.AreEqual(proj.iJobID,job.JobID);
			}

			/// <summary>
			/// The loader throws before it records the call, and the exception reaches the test.
			/// </summary>
			[Test,ExpectedException(typeof(ApplicationException))]
			public void testCreateJobFromProject_PressLoaderThrows()
			{
				m_pressLoaderMock.LoadPressException = new ApplicationException("gotcha");
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";
				proj.StrColorBarBackTop = "Back Top Color Bar";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
				proj.StrColorBarFrontTop = "Front Top Color Bar";

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}

				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock);

			}

			/// <summary>
			/// Only the front bottom colorbar is named, so tier 1 stays null while both signatures
			/// come from tier 0. Back ink names are ignored on this press.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_someFields_nonPerfecting()
			{
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrColorBarFrontBottom = "Front Bottom Color Bar";

				for (int i = 0; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}

				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				Job job = m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock);

				// check to see whether the job is a perfecting job
				Assert.IsFalse(job is JobPerfecting);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress,job.Press);


				// check that colorbar was created from color bar name
				Assert.IsTrue(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(1,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.AreEqual("Front Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[0]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,job.GetColorBarDefinition(0));
				Assert.IsNull(job.GetColorBarDefinition(1));

				// check that ink definition was from file name
				Assert.IsTrue(m_colorDSMock.m_bLoadInkDefinitionCalled);
				Assert.AreEqual(
					17
					,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual(m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(16,inks.GetAllUsedInks().Length);
				for (int i = 0; i < 16; ++i)
				{
					Assert.AreEqual("Top Ink Library "
						+ i,m_colorDSMock.m_alInkDefnNames[i + 1]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Top Ink Color " + i, "Top"
						+ " Ink Library " + i)]).ColorData,inks.GetInk(i + 1).GetInkColor(),"i=" + i);
				}

				// check that target colors for each patch were created
				Assert.AreEqual(2,job.GetTargetColorMap().Count);
				TargetColor tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,1,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 0",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 0",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMap()[new
					TPatchSignature(EPatchType.SOLID,2,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Top Ink Library 1",tc.ColorGroupName);
				Assert.AreEqual("Top Ink Color 1",tc.ColorName);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				Assert.AreEqual(33.33,job.GetSheetLength());

				// check that colorbar locations were initialized properly
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());

				// check that lists of notes exist
				for (int i = 0; i < 18; i++)
				{
					Assert.AreEqual("Tag " + i,job.GetJobNotes()[i].Text);
				}

				Assert.AreEqual(proj.iJobID,job.JobID);
			}

			/// <summary>
			/// Only the back bottom colorbar is named, slots 0 and 1 are empty on both sides, and
			/// shifting is on. The test expects 14 wells per side, an empty front map, and back
			/// signatures at wells 3 and 4.
			/// </summary>
			[Test]
			public void testCreateJobFromProject_someFields_perfecting()
			{
				m_pressLoaderMock.LoadPressPress = m_pressPerfectedMock;
				Project proj = new Project(false);
				proj.StrName = "Project Template Mock";
				proj.StrPress = "BogusPress";
				proj.DSheetLength = 33.33;
				proj.StrPaperReflLibName = "Paper Color Library Name";
				proj.StrPaperReflColName = "Paper Color Name";
				proj.StrBackPaperReflLibName = "Paper Color Library Name";
				proj.StrBackPaperReflColName = "Paper Color Name";				
				proj.StrColorBarBackBottom = "Back Bottom Color Bar";

				// leave first colorbar back, and the first ink pair front and back unspecified
				for (int i = 2; i < 16; i++)
				{
					proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
						+ i;
					proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
						+ i;
					proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
						+ i;
					proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
						+ i;
				}
				for (int i = 0; i < 18; i++)
				{
					proj.ArrStrTags[i] = "Tag " + i;
				}

				proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
				proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
				proj.BReStateAllSheetOnOk = true;
				proj.EIllObs = EIllumObs.ISO;
				proj.EDeltaECalculation = EDeltaECalculation.CMC;
				proj.EDensityStatus = EDensityStatus.ANSIT;
				proj.BUseDensityOnlyDuringMakeReady = true;
				proj.Tracker = new AttributeTrackerMock();

				// check to see whether the job is a perfecting job
				JobPerfecting job = m_source.CreateJobFromProject(proj,proj.StrName,
					m_pressLoaderMock, true, false, true, EApplicationType.INTELLITRAX, m_opticsTypeMock)
					as JobPerfecting;
				Assert.IsNotNull(job);

				// check that press was created from press name
				Assert.IsTrue(m_pressLoaderMock.LoadPressCalled);
				Assert.AreEqual("BogusPress",m_pressLoaderMock.LoadPressPressName);
				Assert.AreSame(m_pressLoaderMock.LoadPressPress, job.Press);


				// check that colorbar was created from color bar name
				Assert.IsTrue(m_colorBarDSMock.LoadColorBarDefinitionCalled);
				Assert.AreEqual(1,m_colorBarDSMock.ColorBarNamesList.Count);
				Assert.AreEqual("Back Bottom Color Bar",m_colorBarDSMock.ColorBarNamesList[0]);
				Assert.AreSame(m_colorBarDSMock.ColorBarDefinitionValue,
					job.GetColorBarDefinitionsBack()[0]);

				// check that ink definition was from file name
				Assert.IsTrue(m_colorDSMock.m_bLoadInkDefinitionCalled);
				// The count is 29: the paper library, 14 front libraries and 14 back libraries.
				Assert.AreEqual(
					29
					,m_colorDSMock.m_alInkDefnNames.Count);
				Assert.AreEqual(m_colorDSMock.LoadTargetColor("Paper Color Name",
					"Paper Color Library Name"), job.GetPaper());

				InkWellsInterface inks = job.GetInkWellsInterface();
				Assert.AreEqual(14,inks.GetAllUsedInks().Length);
				int iStart = 2;
				for (int i = 0; i < 14; ++i)
				{
					// Front slot i + 2 fills well i + 3, and its library sits at index i + 1,
					// after the paper's.
					Assert.AreEqual("Top Ink Library " + (i + iStart),
						m_colorDSMock.m_alInkDefnNames[i + 1]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Top Ink Color " + (i + iStart),
						"Top Ink Library " + (i + iStart))]).ColorData,inks.GetInk(i + iStart + 1)
						.GetInkColor(),"i=" + (i + iStart));
				}
				inks = job.GetInkWellsInterfaceBack();
				Assert.AreEqual(14,inks.GetAllUsedInks().Length);
				for (int i = 0; i < 14; ++i)
				{
					// Back libraries follow the 14 front ones, from index 15 onward. Back wells
					// start at 17, so slot i + 2 is in well i + 19.
					Assert.AreEqual("Bottom Ink Library " + (i + iStart),
						m_colorDSMock.m_alInkDefnNames[i + 15]);
					Assert.AreSame(((TargetColor)m_colorDSMock.m_hashTargets[new
						ColorKey("Bottom Ink Color " + (i + iStart),
						"Bottom Ink Library " + (i + iStart))]).ColorData,
						inks.GetInk(i + iStart + 17).GetInkColor(),"i=" + (i + iStart));
				}
				Assert.AreEqual(EColorbarLocation.COLORBAR_TRAILING,job.GetColorbarLocation());
				Assert.AreEqual(EColorbarLocation.COLORBAR_GRIPPER,job.GetBackSideColorBarLocation());


				// check that target colors for each patch were created
				Assert.AreEqual(0,job.GetTargetColorMap().Count);
				Assert.AreEqual(2,job.GetTargetColorMapBack().Count);
				TargetColor tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,3,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 2",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 2",tc.ColorName);
				tc = (TargetColor)job.GetTargetColorMapBack()[new
					TPatchSignature(EPatchType.SOLID,4,-1,-1,100,-1,-1)];
				Assert.IsNotNull(tc);
				Assert.AreEqual("Bottom Ink Library 3",tc.ColorGroupName);
				Assert.AreEqual("Bottom Ink Color 3",tc.ColorName);

				// check that inkwell key status tracker is present and initialized correctly
				Assert.IsNotNull(job.GetInkWellKeyStatusTracker());
				Assert.AreEqual(m_pressMock.ZoneCount,
					job.GetInkWellKeyStatusTracker().GetNumberOfKeys());

				Assert.AreEqual(33.33,job.GetSheetLength());

				// check that lists of notes exist
				for (int i = 0; i < 18; i++)
				{
					Assert.AreEqual("Tag " + i,job.GetJobNotes()[i].Text);
				}
				Assert.AreEqual(proj.iJobID,job.JobID);
			}


			/// <summary>
			/// Mock wells 1 to 3 give a three-ink grey. The expected name combines the three inks'
			/// unique names.
			/// </summary>
			[Test]
			public void testCreateTargetColor_GraySolid()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.GRAYSOLID,1,2,3,-1,-1,-1);
				TargetColor tc = dsMock.CreateTargetColor(tps,inks);
				Assert.IsNotNull(tc);
				// Every mock ink shares one library name, so the group-name check below holds
				// whichever well is read.
				Assert.AreEqual(EPatchType.GRAYSOLID,tc.ColorType);
				// the color group name is from the first patch for inks
				Assert.AreEqual(inks.GetInk(inks.StartLocation + tps.IInkWell1).ColorLibraryName,
					tc.ColorGroupName);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new
					string[]{inks.GetInk(inks.StartLocation + tps.IInkWell1 - 1).InkUniqueName,
						inks.GetInk(inks.StartLocation + tps.IInkWell2 - 1).InkUniqueName,
						inks.GetInk(inks.StartLocation + tps.IInkWell3 - 1).InkUniqueName}),
							tc.ColorName);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_C,tc.DensityResponse);
			}

			/// <summary>
			/// Tints 25, 50 and 75 go with wells 1, 2 and 3 in order and come back as TintPercent1
			/// to TintPercent3.
			/// </summary>
			[Test]
			public void testCreateTargetColor_GrayTint()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.GRAYTINT,1,2,3,25,50,75);
				TargetColor tc = dsMock.CreateTargetColor(tps,inks);
				Assert.IsNotNull(tc);
				Assert.AreEqual(EPatchType.GRAYTINT,tc.ColorType);
				// the color group name is from the first patch for inks
				Assert.AreEqual(inks.GetInk(inks.StartLocation + tps.IInkWell1).ColorLibraryName,
					tc.ColorGroupName);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new
					string[]{inks.GetInk(inks.StartLocation + tps.IInkWell1 - 1).InkUniqueName,
								inks.GetInk(inks.StartLocation + tps.IInkWell2 - 1).InkUniqueName,
								inks.GetInk(inks.StartLocation + tps.IInkWell3 - 1).InkUniqueName},
									new int[]{25,50,75}), tc.ColorName);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_C,tc.DensityResponse);

				Assert.AreEqual(tps.ITintPercent1,tc.TintPercent1);
				Assert.AreEqual(tps.ITintPercent2,tc.TintPercent2);
				Assert.AreEqual(tps.ITintPercent3,tc.TintPercent3);
			}

			/// <summary>
			/// An overprint of wells 1 and 2. The expected name combines both unique names, with no
			/// tint percentages.
			/// </summary>
			[Test]
			public void testCreateTargetColor_Overprint()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.OVERPRINT,1,2,-1,-1,-1,-1);
				TargetColor tc = dsMock.CreateTargetColor(tps,inks);
				Assert.IsNotNull(tc);
				Assert.AreEqual(EPatchType.OVERPRINT,tc.ColorType);
				// the color group name is from the first patch for inks
				Assert.AreEqual(inks.GetInk(inks.StartLocation + tps.IInkWell1).ColorLibraryName,
					tc.ColorGroupName);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new
					string[]{inks.GetInk(inks.StartLocation + tps.IInkWell1 - 1).InkUniqueName,
						inks.GetInk(inks.StartLocation + tps.IInkWell2 - 1).InkUniqueName}),
							tc.ColorName);
				Assert.AreEqual(EDensityResponse.DENSITY_RESPONSE_C,tc.DensityResponse);
			}

			/// <summary>
			/// PAPER is never synthesized, so CreateTargetColor throws.
			/// </summary>
			[Test,ExpectedException(typeof(ApplicationException))]
			public void testCreateTargetColor_Paper()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.PAPER,-1,-1,-1,-1,-1,-1);
				dsMock.CreateTargetColor(tps,inks);

			}

			/// <summary>
			/// SOLID is never synthesized either, even with a valid well, so CreateTargetColor
			/// throws.
			/// </summary>
			[Test,ExpectedException(typeof(ApplicationException))]
			public void testCreateTargetColor_Solid()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.SOLID,1,-1,-1,-1,-1,-1);
				dsMock.CreateTargetColor(tps,inks);

			}

			/// <summary>
			/// Well 1 at 50 percent. The tint's density response must be the well-1 ink's own
			/// response.
			/// </summary>
			[Test]
			public void testCreateTargetColor_TintTargetColor()
			{
				ProjectDataSourceMock dsMock = new ProjectDataSourceMock();
				InkWellsMock inks = new InkWellsMock();
				TPatchSignature tps = new TPatchSignature(EPatchType.TINT,1,-1,-1,50,-1,-1);
				TargetColor tc = dsMock.CreateTargetColor(tps,inks);
				Assert.IsNotNull(tc);
				Assert.AreEqual(EPatchType.TINT,tc.ColorType);
				// the color group name is from the first patch for inks
				Assert.AreEqual(inks.GetInk(inks.StartLocation + tps.IInkWell1).ColorLibraryName,
					tc.ColorGroupName);
				Assert.AreEqual(TargetColorNamer.CreateCombinedColorName(new
					string[]{inks.GetInk(inks.StartLocation + tps.IInkWell1 - 1).InkUniqueName},
					new int[]{50}),tc.ColorName);
				Assert.AreEqual(inks.GetInk(inks.StartLocation + tps.IInkWell1 - 1).DensityResponse,
					tc.DensityResponse);
				Assert.AreEqual(tps.ITintPercent1,tc.TintPercent1);
			}





			/// <summary>
			/// Returns a preset press and records the requested name. A preset exception is thrown
			/// first, before LoadPressCalled is set.
			/// </summary>
			public class PressLoaderMock : PressLoader
			{

				public Exception LoadPressException;
				public Press LoadPressPress;
				public bool LoadPressCalled = false;
				public string LoadPressPressName = null;

				public override Press LoadPress(string strPressName)
				{
					if (null != LoadPressException)
					{
						throw LoadPressException;
					}
					LoadPressCalled = true;
					LoadPressPressName = strPressName;
					return LoadPressPress;
				}
			}


			/// <summary>
			/// Holds 18 job notes keyed by the texts Tag 0 to Tag 17, matching the tags the tests
			/// put into projects. Any other text returns null from the Hashtable, and sheet-note
			/// queries return null.
			/// </summary>
			public class NotesDataSourceMock : NotesDataSource
			{
				private readonly Hashtable m_hash;

				public NotesDataSourceMock()
				{
					m_hash = new Hashtable();
					for (int i = 0; i < 18; i++)
					{
						m_hash.Add("Tag " + i, new Note("Tag " + i, i, ENoteType.JobNote));
					}
				}

				public override Note GetJobNoteByNoteText(string strNoteText)
				{
					return (Note)m_hash[strNoteText];
				}

				public override Note GetSheetNoteByNoteText(string strNoteText)
				{
					return null;
				}

				/// <summary>
				/// Returns the note texts, which are the Hashtable keys, in Hashtable order, rather
				/// than the notes themselves.
				/// </summary>
				public override ArrayList GetJobNotes()
				{
					ArrayList alJobNotes = new ArrayList(m_hash.Keys);
					return alJobNotes;
				}

				public override ArrayList GetSheetNotes()
				{
					return null;
				}

				public override void RemoveNote(Note note)
				{
				}

				public override int StoreNote(Note note)
				{
					return 0;
				}
			}

			/// <summary>
			/// Creates a new notes mock on each call, so each job gets notes from a fresh table.
			/// </summary>
			public class NotesDataSourceFactoryMock : NotesDataSourceFactory
			{
				public override NotesDataSource CreateTemplateNotesDataSource()
				{
					return new NotesDataSourceMock();
				}
			}


			/// <summary>
			/// A project filled with a second set of names, a 44.44 sheet length and swapped
			/// colorbar locations. Every slot of each array is filled to its full length.
			/// </summary>
			public class AnotherProjectMock : Project
			{
				public AnotherProjectMock() : base(false)
				{
					StrName = "AnotherProject";
					StrPress = "BogusPress 2";
					DSheetLength = 44.44;
					EColorBarLocationBack = EColorbarLocation.COLORBAR_TRAILING;
					EColorBarLocationFront = EColorbarLocation.COLORBAR_GRIPPER;
					StrColorBarBackBottom = "Back Bottom Color Bar 2";
					StrColorBarBackTop = "Back Top Color Bar 2";
					StrColorBarFrontBottom = "Front Bottom Color Bar 2";
					StrColorBarFrontTop = "Front Top Color Bar 2";
					StrPaperReflColName = "Paper Color Name 2";
					StrPaperReflLibName = "Paper Color Library Name 2";
					StrBackPaperReflColName = "Paper Color Name 2";
					StrBackPaperReflLibName = "Paper Color Library Name 2";
					dAlignmentOffsetMM = 2.0;
					eSheetAlignment = ESheetAlignment.EsheetLay_RIGHT;
					EColorBarAlignmentBack = EAlignment.LeftAlignment;
					EColorBarAlignmentFront = EAlignment.RightAlignment;
					Tracker = new AttributeTrackerMock();

					for (int i = 0; i < this.ArrStrBackColorLibraryNames.Length; i++)
					{
						this.ArrStrBackColorLibraryNames[i] = "Bottom Another Ink Library "
							+ i;
					}
					for (int i = 0; i < this.ArrStrBackInkColorNames.Length; i++)
					{
						this.ArrStrBackInkColorNames[i] = "Bottom Another Ink Color "
							+ i;
					}
					for (int i = 0; i < this.ArrStrFrontColorLibraryNames.Length; i++)
					{
						this.ArrStrFrontColorLibraryNames[i] = "Top Another Ink Library "
							+ i;
					}
					for (int i = 0; i < this.ArrStrFrontInkColorNames.Length; i++)
					{
						this.ArrStrFrontInkColorNames[i] = "Top Another Ink Color "
							+ i;
					}
					for (int i = 0; i < this.ArrStrTags.Length; i++)
					{
						this.ArrStrTags[i] = "Another Tag " + i;
					}
				}
			}

			/// <summary>
			/// Uses the same names as the fixture's hand-built projects, but fills every array slot
			/// to each array's full length.
			/// </summary>
			public class ProjectMock : Project
			{
				public ProjectMock() : base(false)
				{
					StrName = "Project Template Mock";
					StrPress = "BogusPress";
					DSheetLength = 33.33;
					EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
					EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
					StrColorBarBackBottom = "Back Bottom Color Bar";
					StrColorBarBackTop = "Back Top Color Bar";
					StrColorBarFrontBottom = "Front Bottom Color Bar";
					StrColorBarFrontTop = "Front Top Color Bar";
					StrPaperReflColName = "Paper Color Name";
					StrPaperReflLibName = "Paper Color Library Name";
					StrBackPaperReflColName = "Paper Color Name";
					StrBackPaperReflLibName = "Paper Color Library Name";
					dAlignmentOffsetMM = 2.0;
					eSheetAlignment = ESheetAlignment.EsheetLay_RIGHT;
					EColorBarAlignmentBack = EAlignment.LeftAlignment;
					EColorBarAlignmentFront = EAlignment.RightAlignment;
					Tracker = new AttributeTrackerMock();

					for (int i = 0; i < this.ArrStrBackColorLibraryNames.Length; i++)
					{
						this.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
							+ i;
					}
					for (int i = 0; i < this.ArrStrBackInkColorNames.Length; i++)
					{
						this.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
							+ i;
					}
					for (int i = 0; i < this.ArrStrFrontColorLibraryNames.Length; i++)
					{
						this.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
							+ i;
					}
					for (int i = 0; i < this.ArrStrFrontInkColorNames.Length; i++)
					{
						this.ArrStrFrontInkColorNames[i] = "Top Ink Color "
							+ i;
					}
					for (int i = 0; i < this.ArrStrTags.Length; i++)
					{
						this.ArrStrTags[i] = "Tag " + i;
					}
				}
			}

			/// <summary>
			/// Returns the same ColorBarDefinitionValue for every tiered load, so all tiers share
			/// one object. Each name is recorded once, in first-load order, with its tier and side
			/// kept alongside.
			/// </summary>
			public class ColorBarDataSourceMock : ColorBarDataSource
			{

				public override ArrayList ListColorBarNames()
				{
					return null;
				}

				public override int RenameColorBarDefinition(string strCurrentColorBarName,
					string strNewColorBarName)
				{
					return 0;
				}

				public override bool CanRemoveColorBarDefinition(string strName)
				{
					return false;
				}

				public bool LoadColorBarDefinitionCalled = false;
				public ColorBarDefinition ColorBarDefinitionValue = null;
				public ArrayList ColorBarNamesList = new ArrayList();
				public ArrayList TierList = new ArrayList();
				public ArrayList IsFrontList = new ArrayList();
				public Exception LoadColorBarDefinitionException = null;
				public string LoadColorBarDefinitionCBName = null;
				/// <summary>
				/// The called flag is set before a possible throw, so a throwing load still counts
				/// as called. Repeated names are returned again but not recorded twice.
				/// </summary>
				public override ColorBarDefinition LoadColorBarDefinition(string name,EColorBarTier tier,
					bool bIsFront)
				{
					LoadColorBarDefinitionCalled = true;
					if (LoadColorBarDefinitionException != null)
					{
						throw LoadColorBarDefinitionException;
					}
					if (!ColorBarNamesList.Contains(name))
					{
						ColorBarNamesList.Add(name);
						TierList.Add(tier);
						IsFrontList.Add(bIsFront);
					}
					LoadColorBarDefinitionCBName = name;
					return ColorBarDefinitionValue;
				}

				public override ColorBarDefinition LoadColorBarDefinition(string name)
				{
					return null;
				}

				public override void RemoveColorBarDefinition(string name)
				{
				}

				public override int StoreColorBarDefinition(ColorBarDefinition cbd)
				{
					return -1;
				}


				protected virtual ColorBarDataSourceFactory CreateColorBarDataSourceFactory()
				{
					return new ColorBarDataSourceFactoryMock();
				}

				protected virtual ColorDataSourceFactory CreateColorDataSourceFactory()
				{
					return new ColorDataSourceFactoryMock();
				}
				protected virtual PressDataSourceFactory CreatePressDataSourceFactory()
				{
					return new PressDataSourceFactoryMock();
				}
			}

			/// <summary>
			/// Throws a preset exception if one is given; otherwise returns the preset source,
			/// which SetUp fills in.
			/// </summary>
			public class ColorBarDataSourceFactoryMock : ColorBarDataSourceFactory
			{
				public ColorBarDataSource m_dataSource;
				public Exception m_exColorBarDataSourceFactory;

				public override ColorBarDataSource CreateTemplateColorBarDataSource()
				{
					if (null != m_exColorBarDataSourceFactory)
					{
						throw m_exColorBarDataSourceFactory;
					}
					return m_dataSource;
				}
			}

			/// <summary>
			/// Only LoadInkDefinition, LoadTargetColor and HasTargetColor carry behavior; the other
			/// overrides return fixed values or do nothing.
			/// </summary>
			public class ColorDataSourceMock : ColorDataSource
			{

				public override int AddColor(string strGroupName, Ink ink)
				{
					return -1;
				}



				public override int AddColorGroup(string strColorGroupName)
				{
					return -1;
				}

				public override void DeleteColor(string strColorGroupName, string strColorName)
				{
				}

				public override bool CanDeleteColor(string strColorGroupName, string strColorName)
				{
					return false;
				}

				public override bool CanDeleteColorGroup(string strColorGroupName)
				{
					return false;
				}

				public override int RenameTargetColor(string strColorGroupName, string strColorName,
					string strNewColorName)
				{
					return -1;
				}

				public override int RenameColorGroup(string strCurrentName, string strNewName)
				{
					return -1;
				}

				public override void DeleteColorGroup(string strColorGroupName)
				{
				}

				public override ArrayList ListColorGroupNames()
				{
					return null;
				}

				public bool m_bLoadInkDefinitionCalled = false;
				public Exception m_ex = null;
				public InkDefinition m_inkDefn = null;
				public string m_strInkDefnName = null;
				/// <summary>
				/// Distinct group names passed to LoadTargetColor, in first-call order. The tests
				/// count and index them to see which libraries were read.
				/// </summary>
				public ArrayList m_alInkDefnNames = new ArrayList();
				public Hashtable m_hashTargets = new Hashtable();

				public override InkDefinition LoadInkDefinition(string name)
				{
					m_bLoadInkDefinitionCalled = true;
					if (m_ex != null)
					{
						throw m_ex;
					}
					m_strInkDefnName = name;
					return m_inkDefn;
				}

				/// <summary>
				/// Sets the shared called flag, records the group name once, and returns the seeded
				/// target for the key. When nothing was seeded for the key, it returns null, since
				/// a Hashtable yields null for a missing key.
				/// </summary>
				public override TargetColor LoadTargetColor(string strColorName, string strColorGroupName)
				{
					m_bLoadInkDefinitionCalled = true;
					if (!m_alInkDefnNames.Contains(strColorGroupName))
					{
						m_alInkDefnNames.Add(strColorGroupName);
					}

					return (TargetColor)m_hashTargets[new ColorKey(strColorName, strColorGroupName)];
				}

				public override Ink LoadInk(string strColorGroupName, string strColorName)
				{
					return null;
				}

				public override ArrayList ListTargetColorNames(string strColorGroupName, EPatchType ePatchType)
				{
					return null;
				}

				public override ArrayList ListInkNames(string strColorGroupName)
				{
					return null;
				}

				public override int StoreInkDefinition(InkDefinition inkDefn)
				{
					return -1;
				}

				/// <summary>
				/// Always true. With this mock, front patches missing from the cache are always
				/// loaded by name and never synthesized.
				/// </summary>
				public override bool HasTargetColor(string strColorName, string strColorGroupName)
				{
					return true;
				}
			}

			/// <summary>
			/// Ignores all three arguments. It throws a preset exception if one is given; otherwise
			/// it returns the preset source.
			/// </summary>
			public class ColorDataSourceFactoryMock : ColorDataSourceFactory
			{
				public ColorDataSource m_dataSource = null;
				public Exception m_exColorDataSourceFactory = null;

				public override ColorDataSource CreateTemplateColorDataSource(EIllumObs eIllumObs, EDensityStatus eDensityStatus, EApplicationType applicationType)
				{
					if (null != m_exColorDataSourceFactory)
					{
						throw m_exColorDataSourceFactory;
					}
					return m_dataSource;
				}
			}

			/// <summary>
			/// Records each press load and keeps the requested name. Unlike PressLoaderMock, it
			/// sets its called flag before throwing a preset exception.
			/// </summary>
			public class PressDataSourceMock : PressDataSource
			{
				public override ArrayList ListPressNames()
				{
					return null;
				}

				public override int RenamePress(string strCurrentName, string strNewName)
				{
					return -1;
				}

				public override bool CanRemovePress(string name)
				{
					return false;
				}

				public bool m_bLoadPressCalled = false;
				public Exception m_ex = null;
				public Press m_press = null;
				public string m_strPressName = null;


				public override Press LoadPress(string name)
				{
					m_bLoadPressCalled = true;
					if (m_ex != null)
					{
						throw m_ex;
					}
					m_strPressName = name;
					return m_press;
				}

				public override void RemovePress(string name)
				{
				}

				public override int StorePress(Press cbd)
				{
					return -1;
				}
			}

			/// <summary>
			/// Throws a preset exception if one is given; otherwise returns the preset source, null
			/// by default.
			/// </summary>
			public class PressDataSourceFactoryMock : PressDataSourceFactory
			{
				public PressDataSource m_dataSource = null;
				public Exception m_exPressDataSourceFactory = null;

				public override PressDataSource CreateTemplatePressDataSource()
				{
					if (null != m_exPressDataSourceFactory)
					{
						throw m_exPressDataSourceFactory;
					}
					return m_dataSource;
				}
			}

			/// <summary>
			/// A non-perfecting press. Its zone count sizes the trackers that the tests check.
			/// </summary>
			public class PressMock : Press
			{
				public PressMock() : base("PressMock", "Comment", EPressType.PRESS_NONPERFECTED,
					16, 30.75, 66.50, 32, true)
				{
				}
			}

			/// <summary>
			/// The perfecting press the perfecting tests load. Its front wells start at 1 and its
			/// back wells at 17, as their assertions expect.
			/// </summary>
			public class PressPerfectedMock : PressPerfected
			{
				public PressPerfectedMock() : base("PressMock", "Comment", EPressType.PRESS_PERFECTING,
					32, 30.75, 66.50, 32, true, true, 16)
				{
				}
			}

			/// <summary>
			/// Wells 1 to 6 hold Black, Cyan, Magenta, Yellow, Orange and Green, all from one mock
			/// library, each with 31 color values. Black carries response C, which the tint test
			/// expects.
			/// </summary>
			public class InkWellsMock : InkWellsInterface
			{
				public InkWellsMock()
				{
					ColorData cdBK = new ColorData(
						new double[]{1.52,1.22,1.33,1.34,1.23,1.25,1.33,1.30,1.31,1.37,
										1.39,1.39,1.36,1.35,1.34,1.31,1.28,1.29,1.30,
										1.31,1.32,1.35,1.39,1.43,1.47,1.54,1.61,1.69,
										1.77,1.87,1.99},EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Black","Mock Color Library", EDensityResponse.DENSITY_RESPONSE_C,
						cdBK, EStandardType.NONE), 1);
					ColorData cdCyan = new ColorData(
						new double[]{37.56,41.52,46.34,51.92,60.07,65.60,66.90,67.31,65.96,63.74,
										60.63,54.67,46.71,37.76,28.63,19.68,11.95,7.47,4.93,3.54,
										2.95,2.57,2.44,2.41,2.63,3.29,3.96,4.20,4.10,3.60,2.74},
												EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Cyan","Mock Color Library",EDensityResponse.DENSITY_RESPONSE_M,
						cdCyan, EStandardType.NONE),2);
					ColorData cdMagenta = new ColorData(
						new double[]{27.19,23.58,23.39,24.16,24.77,23.86,21.16,17.72,14.32,11.39,
										9.15,6.74,4.77,3.98,3.65,2.89,2.36,1.67,5.72,23.33,44.33,
										61.23,74,79.38,81.06,81.85,81.82,81.53,81.12,80.90,80.83},
												EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Magenta","Mock Color Library",EDensityResponse.DENSITY_RESPONSE_Y,
						cdMagenta, EStandardType.NONE),3);
					ColorData cdYellow = new ColorData(
						new double[]{13.07,7.59,5.15,3.92,3.31,3.57,4.80,5.62,6.44,13.02,
										29.97,53.91,74.63,80.94,83.19,84.25,84.72,85.04,85.22,85.40,
										85.56,85.72,85.89,86.14,86.31,86.24,85.95,85.35,84.70,
										84.24,83.92},EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Yellow","Mock Color Library",(EDensityResponse)3,
						cdYellow, EStandardType.NONE),4);
					ColorData cdOrange = new ColorData(
						new double[]{5.96,3.74,2.97,2.65,2.45,2.56,2.76,2.90,3.11,4.56,7.93,
										11.91,15.26,16.67,18.31,22.77,30.94,45.65,60.71,69.06,
										73.92,75.82,76.09,76.51,76.69,76.78,76.68,76.28,75.80,
										75.45,75.16},EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Orange","Mock Color Library",(EDensityResponse)3,
						cdOrange, EStandardType.NONE),5);
					ColorData cdGreen = new ColorData(
						new double[]{8.29,8.58,10.60,13.51,17.04,22.34,29.95,39.14,
										46.77,51.99,53.55,52.60,49.91,46.26,41.17,34.61,
										27.35,20.54,14.30,8.89,4.82,3.07,2.55,2.28,2.32,2.39,
										2.72,3.47,4.53,5.80,7.30},
										EIllumObs.D50_2,EDensityStatus.ANSIT);
					FillInk(new Ink("Green","Mock Color Library",(EDensityResponse)3,
						cdGreen, EStandardType.NONE),6);
				}
			}

			/// <summary>
			/// Two solid patches. The tests without a shift expect them as SOLID signatures for
			/// wells 1 and 2 at 100.
			/// </summary>
			public class ColorBarDefinitionMock : ColorBarDefinition
			{
				public ColorBarDefinitionMock()
				{
					Comments = "";
					Name = "AnotherColorBar";
					AddPatch(Patch.CreateSolid(1,4,5,true,0));
					AddPatch(Patch.CreateSolid(2,4,5,true,1));
				}
			}

			/// <summary>
			/// Holds 16 bottom and 16 top inks with uniform color data. It is only handed to the
			/// color mock as its ink definition.
			/// </summary>
			public class InkDefinitionMock : InkDefinition
			{
				public InkDefinitionMock() : base("InkDefinitionMock")
				{
					for (int i = 0; i < 16; i++)
					{
						AddInk(new Ink("Bottom Ink Color " + i, "whatever",
							EDensityResponse.DENSITY_RESPONSE_C,
							new ColorData(new double[]{1,1,1,1,1,1,1,1,1,1,
								1,1,1,1,1,1,1,1,1,1,
								1,1,1,1,1,1,1,1,1,1,
								1}, EIllumObs.D50_2, EDensityStatus.ANSIT),
							 EStandardType.NONE));
					}
					for (int i = 0; i < 16; i++)
					{
						AddInk(new Ink("Top Ink Color " + i, "whatever",
							EDensityResponse.DENSITY_RESPONSE_C,
							new ColorData(new double[]{1,1,1,1,1,1,1,1,1,1,
								1,1,1,1,1,1,1,1,1,1,
								1,1,1,1,1,1,1,1,1,1,
								1}, EIllumObs.D50_2, EDensityStatus.ANSIT),
							 EStandardType.NONE));
					}
				}
			}

			/// <summary>
			/// Reports non-polarized optics, so jobs built in the tests never set the polarized
			/// pan-scan flag.
			/// </summary>
			public class InstrumentOpticsTypeMock : IInstrumentOpticsType
			{
				public EOpticsType InstrumentOpticsType { get { return EOpticsType.NON_POLARIZED; } }
			}

			/// <summary>
			/// Concrete source used by the tests. LoadProject builds a fixed project and records
			/// the requested name, and all three profiling getters return null, so jobs get no
			/// profiling target.
			/// </summary>
			public class ProjectDataSourceMock : ProjectDataSource
			{
				/// <summary>
				/// Calls the public constructor with testing INI factories, so the INI-derived
				/// values copied into jobs come from those.
				/// </summary>
				public ProjectDataSourceMock()
					: base(new ConfigurationSettings(), 
					new PressToolOptionsFromIniFile(new AlraLio.Utility.IniFile.TestingINIFileFactory()),
					new ATS2IniFile(new AlraLio.Utility.IniFile.TestingINIFileFactory()))
				{
				}

				public string m_name=null;

				public override ArrayList ListProjectNames()
				{
					return null;
				}

				public override int RenameProject(string strCurrentName, string strNewName)
				{
					return 0;
				}

				/// <summary>
				/// Uses the name only to record it. Each call returns a fresh project with front
				/// and back colorbars, inks and 18 tags, ready for CreateJobFromProject.
				/// </summary>
				public override Project LoadProject(string name)
				{
					this.m_name = name;
					Project proj = new Project(false);
					proj.StrName = "Project Template Mock";
					proj.StrPress = "BogusPress";
					proj.DSheetLength = 33.33;
					proj.StrPaperReflLibName = "Paper Color Library Name";
					proj.StrPaperReflColName = "Paper Color Name";
					proj.StrBackPaperReflLibName = "Paper Color Library Name";
					proj.StrBackPaperReflColName = "Paper Color Name";
					proj.StrColorBarBackBottom = "Back Bottom Color Bar";
					proj.StrColorBarBackTop = "Back Top Color Bar";
					proj.StrColorBarFrontBottom = "Front Bottom Color Bar";
					proj.StrColorBarFrontTop = "Front Top Color Bar";
					proj.dAlignmentOffsetMM = 2.0;
					proj.eSheetAlignment = ESheetAlignment.EsheetLay_RIGHT;
					proj.EColorBarAlignmentBack = EAlignment.LeftAlignment;
					proj.EColorBarAlignmentFront = EAlignment.RightAlignment;

					for (int i = 0; i < 16; i++)
					{
						proj.ArrStrBackColorLibraryNames[i] = "Bottom Ink Library "
							+ i;
						proj.ArrStrBackInkColorNames[i] = "Bottom Ink Color "
							+ i;
						proj.ArrStrFrontColorLibraryNames[i] = "Top Ink Library "
							+ i;
						proj.ArrStrFrontInkColorNames[i] = "Top Ink Color "
							+ i;
					}
					for (int i = 0; i < 18; i++)
					{
						proj.ArrStrTags[i] = "Tag " + i;
					}
					proj.EColorBarLocationFront = EColorbarLocation.COLORBAR_TRAILING;
					proj.EColorBarLocationBack = EColorbarLocation.COLORBAR_GRIPPER;
					proj.BReStateAllSheetOnOk = true;
					proj.EIllObs = EIllumObs.ISO;
					proj.EDeltaECalculation = EDeltaECalculation.CMC;
					proj.EDensityStatus = EDensityStatus.ANSIT;
					proj.BUseDensityOnlyDuringMakeReady = true;
					proj.Tracker = new AttributeTrackerMock();
					return proj;
				}

				public override void RemoveProject(string name)
				{
				}

				public override void StoreProject(Project project)
				{
				}

				protected override IProfilingTargetDataSource GetProfilingTargetDataSource()
				{
					return null;
				}

				protected override IProfilingOptionsDataSource GetProfilingOptionsDataSource()
				{
					return null;
				}

				protected override IProfilingEnvironmentDataSource GetProfilingEnvironmentDataSource()
				{
					return null;
				}
			}
		}
	}
}
