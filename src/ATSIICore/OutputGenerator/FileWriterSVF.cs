/*
 * Writes a tab-separated value file for one sheet side of a print job, in the SVF layout or one of
 * the TVF layouts chosen by the value-file format. The public WriteJob gathers side-specific data
 * from the job and passes it to a private WriteJob, which writes the sheet, press, colorbar, ink
 * and patch sections in that fixed order. All output goes through the one StreamWriter built in
 * Initialize, so text appears in call order and reaches the stream only on Flush or Close. Patch
 * rows pair measured values from sorted colorbar segments with targets from the target-color map,
 * tolerance wrapper and density collectors. The data output mode decides whether colour and
 * spectral columns follow the density ones.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using PressInterface;
using ColorBar;
using AlraLio.Utility;
using AlraLio.ColorMath;
using AlraLio.ColorLibCS;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility.Calculators;
using ATSIICore;
using ATSIICore.TargetTolerance;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ATSIICore.Density;
using ATSIICore.Targets;
using ATSIICore.Inks;
using ATSIICore.Util;

namespace ATSIICore.OutputGenerator
{
	public class FileWriterSVF
	{
        /// <summary>
        /// Created once in Initialize and shared by every write method; all sections go through it
        /// in call order, and nothing is guaranteed on disk until Flush or Close.
        /// </summary>
        private StreamWriter                        m_writer;
        /// <summary>
        /// Chooses the column set: SPECTRAL adds colour and 31 reflectance columns after density,
        /// DENSITY writes density columns only.
        /// </summary>
        private EDataOutputMode                     m_eDataOutputMode;
        /// <summary>
        /// SVF or one of the TVF variants; controls sheet-header content, ink-section layout,
        /// whether patch sections are written, and whether difference and target columns appear.
        /// </summary>
        private EValueFileFormat                    m_eValueFileFormat;
        /// <summary>
        /// Keyed by patch signature; GetMeasuredDensities reads each patch's per-zone densities
        /// from here rather than from the patch itself.
        /// </summary>
        private DensityCollectorMap                 m_densityCollectorMap;
        /// <summary>
        /// Passed to GetCombinedColorWithDefaultPaper when target colours and gray-tint target
        /// densities are built.
        /// </summary>
        private bool                                m_bIsHandheldSpectroEye;
        private PressToolOptionsFromIniFile         _pressToolOptionsFromINIFile;

        /// <summary>
        /// Digit count passed to every MathEx.Round call in this class, for densities, Lab/LCh
        /// values and reflectances.
        /// </summary>
        public const int NUMBER_SIGNIFICANT_DIGITS = 2;

        private const double    MIN_REFL                = 0.0;
        /// <summary>
        /// Written in place of a calculated ink reflectance that rounds to zero, e.g. a computed
        /// 0.004 rounds to 0 and is written as 0.1.
        /// </summary>
        private const double    ZERO_REPLACEMENT_REFL   = 0.1;

        /// <summary>
        /// Number of consecutive ink wells scanned in the ink section, starting at the ink wells'
        /// StartLocation.
        /// </summary>
        private const int       MAX_INK_WELLS           = 16;

        /// <summary>
        /// Opens the named file for writing and hands the stream to Initialize; a null name throws
        /// before any file is touched.
        /// </summary>
        public FileWriterSVF(string strFileName, EDataOutputMode dataOutputMode,
			EValueFileFormat valueFileFormat, DensityCollectorMap densityCollectorMap,
			bool bIsHandheldSpectroEye,PressToolOptionsFromIniFile pressToolOptionsFromINIFile)
        {
            if (strFileName == null)
            {
                throw new ArgumentNullException("strFileName");
            }

            // FileMode.Create replaces any existing file of that name with an empty one.
            FileStream fstreamOutput = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
            this.Initialize(fstreamOutput, dataOutputMode, valueFileFormat,
				densityCollectorMap, bIsHandheldSpectroEye, pressToolOptionsFromINIFile);
        }

        /// <summary>
        /// Lets a subclass write to any stream it supplies instead of a named file; the same
        /// Initialize path sets up the writer.
        /// </summary>
        protected FileWriterSVF(Stream stream, EDataOutputMode dataOutputMode,
			EValueFileFormat valueFileFormat, DensityCollectorMap densityCollectorMap,
			bool bIsHandheldSpectroEye,PressToolOptionsFromIniFile pressToolOptionsFromINIFile)
        {
            this.Initialize(stream, dataOutputMode, valueFileFormat,
				densityCollectorMap, bIsHandheldSpectroEye, pressToolOptionsFromINIFile);
        }

        /// <summary>
        /// Wraps the stream in the writer and stores the format, mode, collector map and ini
        /// options that every later write method reads.
        /// </summary>
        protected void Initialize(Stream stream, EDataOutputMode dataOutputMode,
			EValueFileFormat valueFileFormat, DensityCollectorMap densityCollectorMap,
			bool bIsHandheldSpectroEye,PressToolOptionsFromIniFile pressToolOptionsFromINIFile)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // The encoding comes from FileWriterUtil, so every section written through this writer
            // shares it.
            this.m_writer = new StreamWriter(stream, FileWriterUtil.GetEncoder());
            this.m_eValueFileFormat = valueFileFormat;
            this.m_eDataOutputMode = dataOutputMode;
            this.m_densityCollectorMap = densityCollectorMap;
            this.m_bIsHandheldSpectroEye = false;
            _pressToolOptionsFromINIFile = pressToolOptionsFromINIFile;
        }

        /// <summary>
        /// Writes one side of a job. A JobPerfecting supplies colorbars, ink wells and targets for
        /// the side chosen by bSheetSide; any other job has only a front side.
        /// </summary>
        public void WriteJob(Job job, bool bSheetSide, bool bFlipOnPerfectingDefaultSetting,
			ISVFColorbarSegmentGetter segmentGetter)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            // The perfecting getters take the side flag; the plain-job getters take none, which is
            // why the two branches are kept apart.
            JobPerfecting joboPerfect = job as JobPerfecting;
            if (joboPerfect != null)
            {
                this.WriteJob(joboPerfect.GetSheetsModelVisitor(), joboPerfect.Project,
					joboPerfect.GetJobName(), joboPerfect.GetSheetLength(),
					joboPerfect.GetDensityStatus(), joboPerfect.UsingMinusPaper(),
					joboPerfect.GetIllumOBS(), joboPerfect, joboPerfect.Press,
					joboPerfect.GetNumberOfColorbars(bSheetSide), joboPerfect.GetColorBarDefinitions(bSheetSide),
					joboPerfect.GetColorbarLocation(bSheetSide), joboPerfect.GetInkWellsInterface(bSheetSide),
					joboPerfect.GetTargetColorMap(bSheetSide), joboPerfect.GetTarTolsWrapper(),
					bSheetSide, bFlipOnPerfectingDefaultSetting, joboPerfect.IsPolarized, segmentGetter);
            }
            else
            {
                //If it's not a perfected job, only one side to write.
                if (!bSheetSide)
                {
                    // bSheetSide false means the back side, which a non-perfecting job does not
                    // have.
                    throw new ApplicationException("Cannot look at back side of non-perfecting job");
                }
                // The plain job always passes true as the front flag to the private WriteJob.
                this.WriteJob(job.GetSheetsModelVisitor(), job.Project,
					job.GetJobName(), job.GetSheetLength(),
					job.GetDensityStatus(), job.UsingMinusPaper(),
					job.GetIllumOBS(), job, job.Press,
					job.GetNumberOfColorbars(), job.GetColorBarDefinitions(),
					job.GetColorbarLocation(), job.GetInkWellsInterface(),
					job.GetTargetColorMap(), job.GetTarTolsWrapper(),
					true, bFlipOnPerfectingDefaultSetting, job.IsPolarized, segmentGetter);
            }
        }

        /// <summary>
        /// Writes the whole file in a fixed order: sheet, press and colorbar sections, then ink
        /// information, then patch sections. A later section relies on nothing earlier except the
        /// writer's position.
        /// </summary>
        private void WriteJob(SheetsModel shtModel, string strProjectName,
			string strJobName, double dSheetLength, EDensityStatus denStatus,
			bool bUsingMinusPaper, AlraLio.ColorEnumerations.EIllumObs illumObs,
			IJobSheetSide jobSheetSide, IPress press, uint uiNumColorBars,
			ColorBarDefinition[] cbDefs, EColorbarLocation colorBarLoc,
			InkWellsInterface inkWells, Dictionary<TPatchSignature,
			TargetColor> targetColorMap, TarTolsWrapper tarTolsWrapper,
			bool bFront, bool flipOnPerfectingDefaultSetting, bool bIsPolarized,
			ISVFColorbarSegmentGetter segmentGetter)
        {
            //Get SheetModels
            Sheet shtFinal = null;
            // Stays 0 outside SVF; only the SVF branch of WriteSheetHeaderInfo prints it.
            int iSheetNumber = 0;

            if (this.m_eValueFileFormat == EValueFileFormat.SVF)
            {
                //If svf the sheet header was the from the last sheetmodel.
                iSheetNumber = shtModel.GetNumOfElement();
                // Uses the last sheet; with 5 sheets, index 4 is read and the printed sheet number
                // is 5.
                shtFinal = shtModel.GetElement(iSheetNumber - 1) as Sheet;
            }
            else if (this.GetTVFModeRequiresOKSheet())
            {
                //For TVFTarget and Retarget2, the sheet header info is from the OK Sheet
                shtFinal = shtModel.GetOKSheet(bFront);
                // TVFTarget and TVFRetarget2 cannot proceed without an OK sheet for the side being
                // written.
                if (shtFinal == null)
                {
                    throw new ApplicationException("You must have an OK Sheet for TVF Target Mode");
                }
            }

            // Left null for TVF modes other than Target and Retarget2; WritePatchInformation
            // returns before indexing it in those modes.
            MeasuredColorBarSegment[] colorBarSegments = null;
            if (shtFinal != null)
            {
                // Segments are indexed in the same order as cbDefs; WritePatchInformation pairs
                // them by that index.
                colorBarSegments = segmentGetter.GetMeasuredColorBarSegment(shtFinal);
            }

            m_writer.WriteLine("[Sheet Information]");
            // Fixed version tag written into every file, whatever the format.
            m_writer.WriteLine("FileVersion:\t2.00");
            m_writer.WriteLine("ProjectName:\t" + strProjectName);
            m_writer.WriteLine("JobName:\t" + strJobName);

            // Writes the sheet number, date, time and mode lines, whose content depends on the
            // value-file format.
            this.WriteSheetHeaderInfo(shtFinal, iSheetNumber);

            m_writer.WriteLine("SheetSize (mm):\t" + FileWriterUtil.FormatDouble(dSheetLength));
            m_writer.WriteLine("DenStatus:\t" + FileWriterUtil.GetStatusName(denStatus));
            m_writer.WriteLine("MinusPaper:\t" + (bUsingMinusPaper ? "YES" : "NO"));
            m_writer.WriteLine("Ill_Obs:\t" + FileWriterUtil.GetIllumName(illumObs));

            m_writer.WriteLine("Polarization:\t" + (bIsPolarized ? "YES" : "NO"));
            // Always written as Unknown; no aperture value is used here.
            m_writer.WriteLine("Aperture Size:\tUnknown");
            m_writer.WriteLine("Scanside:\t" + FileWriterUtil.GetScanningSide(jobSheetSide));
            m_writer.WriteLine();

            // write the press information
            m_writer.WriteLine("[Press Information]");
            m_writer.WriteLine("PressName:\t" + press.GetPressName());
            // Zone count of the press, which GetPatchInfo's zone numbers refer to.
            m_writer.WriteLine("NumberKeys:\t" + press.ZoneCount);
            m_writer.WriteLine("NumberPrintingUnits:\t" + press.GetInkUnits());
            m_writer.WriteLine("KeySize (mm):\t" + FileWriterUtil.FormatDouble(press.ZoneWidth));

            m_writer.WriteLine();

            // write the colorbar information
            m_writer.WriteLine("[Colorbar Information]");
            // Names and positions are built as two tab-joined rows so that column n of each
            // describes the same colorbar.
            string strColorbarNames = "ColorbarName:";
            string strColorbarPositions = "ColorbarPos:";
            int iNumOfBars = 0;
            for (uint ui = 0; ui < uiNumColorBars; ui++)
            {
                ColorBarDefinition cbDef = cbDefs[ui];
                // Null definitions are skipped and not counted, so NumberOfBars can be less than
                // uiNumColorBars.
                if (cbDef != null)
                {
                    strColorbarNames += "\t" + cbDef.Name;
                    // Every listed bar gets the same position text, since one location and the
                    // sheet side's IsSheetFront value serve all bars.
                    strColorbarPositions += "\t" + this.GetLocationName(jobSheetSide.IsSheetFront(), colorBarLoc);
                    iNumOfBars++;
                }
            }

            m_writer.WriteLine("NumberOfBars:\t" + iNumOfBars);
            m_writer.WriteLine(strColorbarNames);
            m_writer.WriteLine(strColorbarPositions);
            m_writer.WriteLine();

            // Writes the SVF or TVF ink block; it must come before the patch sections to keep the
            // file's section order.
            WriteInkInformation(inkWells, tarTolsWrapper);
            // Built from colorbar location, press type, side, flip default and ini options;
            // GetPatchInfo passes it to FileWriterUtil.GetDisplayXPosition to produce the Dist(mm)
            // column.
            SheetFlipDeterminer sheetFlipDeterminer
                = new SheetFlipDeterminer(colorBarLoc, press.GetPressType(),
                    bFront, flipOnPerfectingDefaultSetting, _pressToolOptionsFromINIFile);
            WritePatchInformation(uiNumColorBars,cbDefs, targetColorMap, tarTolsWrapper,
				colorBarSegments, sheetFlipDeterminer, dSheetLength);
        }

        /// <summary>
        /// True for the two TVF modes that take their header and patch data from the OK sheet.
        /// </summary>
        private bool GetTVFModeRequiresOKSheet()
        {
            return (this.m_eValueFileFormat == EValueFileFormat.TVFTarget
                    || this.m_eValueFileFormat == EValueFileFormat.TVFRetarget2);
        }

        /// <summary>
        /// Writes one Patch Information block per colorbar that has both a definition and a
        /// measured segment at the same index.
        /// </summary>
        protected virtual void WritePatchInformation(uint uiNumColorBars, ColorBarDefinition[] cbDefs,
			Dictionary<TPatchSignature, TargetColor> targetColorMap, TarTolsWrapper tarTolsWrapper,
			MeasuredColorBarSegment[] colorBarSegments, SheetFlipDeterminer sheetFlipDeterminer,
			double dMeasuredSheetWidth)
        {
            //No colorbarsegments for non target mode.
            if( this.m_eValueFileFormat != EValueFileFormat.SVF && (! this.GetTVFModeRequiresOKSheet()) )
            {
                // TVFSetup, TVFRetarget1 and TVFRetarget3 stop here, so their files have no patch
                // blocks and the null segment array is never read.
                return;
            }

            for (uint ui = 0; ui < uiNumColorBars; ui++)
            {
                ColorBarDefinition cbDef = cbDefs[ui];

                // The null check on the definition comes first, so a null definition skips the bar
                // without reading its segment.
                if (cbDef != null
                    && colorBarSegments[ui] != null)
                {
                    this.WritePatchFileLineHeader(cbDef.Name);
                    this.WritePatchFileLines(targetColorMap, tarTolsWrapper, colorBarSegments[ui],
                        sheetFlipDeterminer, dMeasuredSheetWidth);
                }
            }
        }

        /// <summary>
        /// Writes one tab-separated row per patch: six identity columns, a channel, then the mode-
        /// and format-dependent value columns, matching the headings from WritePatchFileLineHeader.
        /// </summary>
        protected virtual void WritePatchFileLines(Dictionary<TPatchSignature,
			TargetColor> targetColorMap, TarTolsWrapper tarTolsWrapper,
			MeasuredColorBarSegment cbSegment, SheetFlipDeterminer sheetFlipDeterminer,
			double dMeasuredSheetWidth)
        {
            System.Collections.IComparer com = new ComparerMeasuredPatchNumber();
            // Sorts the segment in place with ComparerMeasuredPatchNumber, so rows follow that
            // comparer's order, and the caller's segment stays sorted afterwards.
            cbSegment.Sort(com);

            foreach (PatchMeasured patch in cbSegment)
            {
                string strPatchInfo = this.GetPatchInfo(patch, sheetFlipDeterminer, dMeasuredSheetWidth);

                // add channel
                strPatchInfo += "\t" + FileWriterSVF.GetChannel(targetColorMap, patch.GetTPatchSignature());

                switch (this.m_eDataOutputMode)
                {
                    case EDataOutputMode.SPECTRAL:
                        // Differences and targets appear only in SVF; the TVF rows carry measured
                        // values, which the TVF header lists under its Target headings.
                        if (this.m_eValueFileFormat == EValueFileFormat.SVF)
                        {
                            //Only needed for SVF.
                            strPatchInfo += "\t";
                            // Column groups in SVF spectral rows: density diff 4, colour diff 5,
                            // target density 4, target colour 5, measured density 4, measured
                            // colour 5, reflectance 31.
                            strPatchInfo += this.GetDensityDifference(targetColorMap, tarTolsWrapper, patch);
                            strPatchInfo += "\t";
                            strPatchInfo += this.GetColorDifference(targetColorMap, patch);
                            strPatchInfo += "\t";
                            strPatchInfo += this.GetTargetDensities(targetColorMap, tarTolsWrapper, patch);
                            strPatchInfo += "\t";
                            strPatchInfo += this.GetTargetColors(targetColorMap, patch.GetTPatchSignature());
                        }
                        strPatchInfo += "\t";
                        strPatchInfo += this.GetMeasuredDensities(patch);
                        strPatchInfo += "\t";
                        strPatchInfo += this.GetMeasuredColors(patch);
                        strPatchInfo += "\t";
                        // Spectral columns end with a trailing tab, since each value is followed
                        // by one.
                        strPatchInfo += this.GetMeasuredSpectral(patch);
                        break;
                    // Density rows in SVF hold density diff, target density and measured density,
                    // four columns each (V, C, M, Y).
                    case EDataOutputMode.DENSITY:
                        if (this.m_eValueFileFormat == EValueFileFormat.SVF)
                        {
                            strPatchInfo += "\t";
                            strPatchInfo += this.GetDensityDifference(targetColorMap, tarTolsWrapper, patch);
                            strPatchInfo += "\t";
                            strPatchInfo += this.GetTargetDensities(targetColorMap, tarTolsWrapper, patch);
                        }
                        strPatchInfo += "\t";
                        strPatchInfo += this.GetMeasuredDensities(patch);
                        break;
                }
                // Any other output mode reaches here with only the identity and channel columns.
                m_writer.WriteLine(strPatchInfo);
            }
        }

        /// <summary>
        /// Returns each stored reflectance rounded and tab-terminated; without reflectances it
        /// writes 31 placeholders, one for each heading from 400 to 700 in steps of 10.
        /// </summary>
        protected virtual string GetMeasuredSpectral(PatchMeasured patch)
        {
            ColorData CD = patch.MeasuredColorData;
            string strInfo = "";

            if (CD.IsReflsAvailable())
            {
                foreach (double d in CD.GetRefls())
                {
                    double dummy = MathEx.Round(d, NUMBER_SIGNIFICANT_DIGITS);
                    strInfo += FileWriterUtil.FormatDouble(dummy) + "\t";
                }
            }
            else
            {
                for (int yy = 0; yy < 31; yy++)
                {
                    strInfo += "--\t";
                }
            }

            return strInfo;
        }

        protected virtual string GetMeasuredColors(PatchMeasured patch)
        {
            // The LCh value is needed for chroma and hue; lightness is printed once from the Lab
            // value.
            CIELABCOORD tLabValue = new CIELABCOORD();
            CIELCHCOORD tLCHValue = new CIELCHCOORD();
            this.GetMeasuredColors(patch, ref tLabValue, ref tLCHValue);

            return FileWriterUtil.FormatDouble(tLabValue.L) + "\t"
                        + FileWriterUtil.FormatDouble(tLabValue.a) + "\t"
                        + FileWriterUtil.FormatDouble(tLabValue.b) + "\t"
                        + FileWriterUtil.FormatDouble(tLCHValue.C) + "\t"
                        + FileWriterUtil.FormatDouble(tLCHValue.h);
        }

        protected virtual string GetMeasuredDensities(PatchMeasured patch)
        {
            DENSITYSTRUCT tMeasuredDensities = new DENSITYSTRUCT();
            // The measured densities filled in by the ref call are dropped; only the formatted
            // text is used here.
            return this.GetMeasuredDensities(ref tMeasuredDensities, patch.GetTPatchSignature(), patch.ZoneNumber);
        }

        protected virtual string GetTargetColors(Dictionary<TPatchSignature, TargetColor> targetColorMap,
            TPatchSignature tps)
        {
            // Five placeholders (L, a, b, C, H) stay in place when the signature has no target
            // colour.
            string strColor = "--\t--\t--\t--\t--";
            CIELABCOORD tLabValue = new CIELABCOORD();
            CIELCHCOORD tLCHValue = new CIELCHCOORD();
            if (this.GetTargetColors(targetColorMap, tps, ref tLabValue, ref tLCHValue))
            {
                strColor = FileWriterUtil.FormatDouble(tLabValue.L) + "\t"
                            + FileWriterUtil.FormatDouble(tLabValue.a) + "\t"
                            + FileWriterUtil.FormatDouble(tLabValue.b) + "\t"
                            + FileWriterUtil.FormatDouble(tLCHValue.C) + "\t"
                            + FileWriterUtil.FormatDouble(tLCHValue.h);
            }
            return strColor;
        }

        protected virtual string GetTargetDensities(Dictionary<TPatchSignature, TargetColor> targetColorMap,
            TarTolsWrapper tarTolsWrapper, PatchMeasured patch)
        {
            // Four placeholders (V, C, M, Y) are kept when no target is found.
            string strDensity = "--\t--\t--\t--";
            EDensityResponse densityResponse = EDensityResponse.UNKNOW;
            double dTargetDensity = -1.0;
            if (this.GetTargetDensity(targetColorMap, tarTolsWrapper, patch.GetTPatchSignature(),
                    patch.ZoneNumber, ref densityResponse, ref dTargetDensity))
            {
                // Only the target's own channel column gets the value; e.g. a cyan target of 1.45
                // gives "--", the formatted 1.45, "--", "--".
                strDensity = this.FormatSingleDensityString(densityResponse, dTargetDensity);
            }
            return strDensity;
        }

        /// <summary>
        /// Subtracts target from measured for each of L, a, b, C and h, using the rounded values
        /// from both helpers.
        /// </summary>
        protected virtual string GetColorDifference(Dictionary<TPatchSignature, TargetColor> targetColorMap,
            PatchMeasured patch)
        {
            string strColorDifference = "--\t--\t--\t--\t--";
            CIELABCOORD tMLabValue = new CIELABCOORD();
            CIELCHCOORD tMLCHValue = new CIELCHCOORD();
            // Measured colours are always computed, even when no target exists and the
            // placeholders are returned.
            this.GetMeasuredColors(patch, ref tMLabValue, ref tMLCHValue);

            CIELABCOORD tTLabValue = new CIELABCOORD();
            CIELCHCOORD tTLCHValue = new CIELCHCOORD();
            if (GetTargetColors(targetColorMap, patch.GetTPatchSignature(), ref tTLabValue, ref tTLCHValue))
            {
                // Hue difference is a plain subtraction of angles: measured 5 and target 355 give
                // -350.
                strColorDifference = FileWriterUtil.FormatDouble(tMLabValue.L - tTLabValue.L) + "\t"
                                    + FileWriterUtil.FormatDouble(tMLabValue.a - tTLabValue.a) + "\t"
                                    + FileWriterUtil.FormatDouble(tMLabValue.b - tTLabValue.b) + "\t"
                                    + FileWriterUtil.FormatDouble(tMLCHValue.C - tTLCHValue.C) + "\t"
                                    + FileWriterUtil.FormatDouble(tMLCHValue.h - tTLCHValue.h);
            }

            return strColorDifference;
        }

        /// <summary>
        /// Returns false when the signature has no target colour, leaving the ref values as passed
        /// in. Otherwise fills Lab, rounded, and LCh computed from that rounded Lab.
        /// </summary>
        protected virtual bool GetTargetColors(Dictionary<TPatchSignature, TargetColor> targetColorMap,
            TPatchSignature tps, ref CIELABCOORD tLabValue, ref CIELCHCOORD tLCHValue)
        {
            TargetColor targetColor = FileWriterSVF.GetTargetColor(targetColorMap, tps);
            if (targetColor == null)
            {
                return false;
            }

            // Solid and paper targets use their stored colour; other patch types are combined with
            // the default paper before Lab is read.
            if (targetColor.ColorType == EPatchType.SOLID
                || targetColor.ColorType == EPatchType.PAPER)
            {
                tLabValue = targetColor.ColorData.GetLab();
            }
            else
            {
                tLabValue = targetColor.GetCombinedColorWithDefaultPaper(
                    this.m_bIsHandheldSpectroEye).GetLab();
            }

            tLabValue.L = MathEx.Round(tLabValue.L, FileWriterSVF.NUMBER_SIGNIFICANT_DIGITS);
            tLabValue.a = MathEx.Round(tLabValue.a, FileWriterSVF.NUMBER_SIGNIFICANT_DIGITS);
            tLabValue.b = MathEx.Round(tLabValue.b, FileWriterSVF.NUMBER_SIGNIFICANT_DIGITS);

            // C and h are derived from the already rounded Lab and are not rounded again here,
            // unlike the measured path.
            tLCHValue = ColorLib.CIELabToCIELCh(ref tLabValue);

            return true;
        }

        /// <summary>
        /// Returns null for a missing signature instead of letting the indexer throw.
        /// </summary>
        private static TargetColor GetTargetColor(IDictionary<TPatchSignature, TargetColor> hash,
			TPatchSignature tps)
        {
            if (!hash.ContainsKey(tps))
            {
                return(null);
            }

            return hash[tps];
        }

        /// <summary>
        /// Converts measured Lab to LCh before rounding, then rounds both, so measured C and h come
        /// from unrounded Lab.
        /// </summary>
        protected virtual void GetMeasuredColors(PatchMeasured patch,
			ref CIELABCOORD tLabValue, ref CIELCHCOORD tLCHValue)
        {
            ColorData cd = patch.MeasuredColorData;
            tLabValue = cd.GetLab();
            CIELABCOORD tTLabValue
                = new CIELABCOORD(tLabValue.L, tLabValue.a, tLabValue.b);
            tLCHValue = ColorLib.CIELabToCIELCh(ref tTLabValue);

            // round the values
            tLabValue.L = MathEx.Round(tLabValue.L, NUMBER_SIGNIFICANT_DIGITS);
            // LCh lightness is set to the rounded Lab lightness rather than to whatever the
            // conversion produced.
            tLCHValue.L = tLabValue.L;
            tLabValue.a = MathEx.Round(tLabValue.a, NUMBER_SIGNIFICANT_DIGITS);
            tLabValue.b = MathEx.Round(tLabValue.b, NUMBER_SIGNIFICANT_DIGITS);
            tLCHValue.C = MathEx.Round(tLCHValue.C, NUMBER_SIGNIFICANT_DIGITS);
            tLCHValue.h = MathEx.Round(tLCHValue.h, NUMBER_SIGNIFICANT_DIGITS);
        }

        /// <summary>
        /// Builds the first six row columns: patch number, zone, flipped display position, type,
        /// printing unit and dud flag.
        /// </summary>
        protected virtual string GetPatchInfo(PatchMeasured patch, 
												SheetFlipDeterminer sheetFlipDeterminer,
                                                double dMeasuredSheetWidth)
        {

            // get the zone number -- will be at the end of the info
            int nZone = patch.ZoneNumber;
            // The leftmost start position is mapped for sheet flipping by GetDisplayXPosition,
            // using the sheet length passed down from WriteJob.
            double measuredXPosition = FileWriterUtil.GetDisplayXPosition(sheetFlipDeterminer,
				patch.MeasuredLeftmostStartPos, dMeasuredSheetWidth);

            // get the patch type
            string strType = this.GetPatchTypeString(patch);

            // get the patch printingunit
            string strUnit = this.GetPatchPrintingUnitString(patch);

            // get the dud info
            string strDud = patch.IsDud ? "TRUE" : "FALSE";

            // get the patch number
            string strInfo = patch.PatchNumber + "\t"
                                         + nZone + "\t"
                                         + FileWriterUtil.FormatDouble(measuredXPosition) + "\t"
                                         + strType + "\t"
                                         + strUnit + "\t"
                                         + strDud;

            return strInfo;
        }

        /// <summary>
        /// Paper always reports unit 1 and unused patches "--"; other patches list up to three ink
        /// wells joined by "+".
        /// </summary>
        protected virtual string GetPatchPrintingUnitString(PatchMeasured patch)
        {
            if (patch.Type == EPatchType.PAPER)
            {
                return "1";
            }
            else if (patch.Type == EPatchType.NOT_USED)
            {
                return "--";
            }

            string strUnit = "";
            int iUnits = patch.NumberOfInkWells;
            int[] iInkwells = patch.GetInkwellsForPatch();

            if (iUnits > 0)
            {
                // With wells 2 and 4, the result is "2+4"; a count of zero gives an empty string
                // and wells beyond the third are not shown.
                strUnit += iInkwells[0];
            }
            if (iUnits > 1)
            {
                strUnit += "+";
                strUnit += iInkwells[1];
            }
            if (iUnits > 2)
            {
                strUnit += "+";
                strUnit += iInkwells[2];
            }

            return strUnit;
        }

        /// <summary>
        /// Tint types carry their percentages, e.g. Tint50 or Gray50-40-40. OVERPRINT and
        /// OVERPRINTTINT both give "Overprint".
        /// </summary>
        protected virtual string GetPatchTypeString(PatchMeasured patch)
        {
            switch (patch.Type)
            {
                case EPatchType.SOLID:
                    return "Solid";
                case EPatchType.TINT:
                    return "Tint" + patch.GetTPatchSignature().ITintPercent1;
                case EPatchType.OVERPRINT:
                    return "Overprint";
                case EPatchType.GRAYSOLID:
                    return "3overprint";
                case EPatchType.OVERPRINTTINT:
                    return "Overprint";
                case EPatchType.GRAYTINT:
                    return "Gray" + patch.GetTPatchSignature().ITintPercent1 + "-"
                            + patch.GetTPatchSignature().ITintPercent2 + "-"
                            + patch.GetTPatchSignature().ITintPercent3;
                case EPatchType.PAPER:
                    return "Paper";
                case EPatchType.NOT_USED:
                    return "Unused";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Takes measured minus target in the single channel named by the target's density response
        /// and shows only that channel.
        /// </summary>
        protected virtual string GetDensityDifference(Dictionary<TPatchSignature,
			TargetColor> targetColorMap, TarTolsWrapper tarTolsWrapper, PatchMeasured patch)
        {
            string strDifference = "--\t--\t--\t--";

            DENSITYSTRUCT tMDensities = new DENSITYSTRUCT();
            this.GetMeasuredDensities(ref tMDensities, patch.GetTPatchSignature(), patch.ZoneNumber);

            EDensityResponse densityResponse = EDensityResponse.UNKNOW;
            double dTargetDensity = -1.0;
            if (this.GetTargetDensity(targetColorMap, tarTolsWrapper,
                    patch.GetTPatchSignature(), patch.ZoneNumber, ref densityResponse,
                    ref dTargetDensity))
            {
                // For a response outside the four listed, the difference stays 0 but the formatter
                // then writes four placeholders, so the 0 never appears.
                double dDenDiff = 0.0;
                switch (densityResponse)
                {
                    case EDensityResponse.VISUAL:
                        // E.g. measured V 1.52 and target 1.45 give 0.07, written in the V column
                        // only.
                        dDenDiff = tMDensities.v - dTargetDensity;
                        break;
                    case EDensityResponse.CYAN:
                        dDenDiff = tMDensities.c - dTargetDensity;
                        break;
                    case EDensityResponse.MAGENTA:
                        dDenDiff = tMDensities.m - dTargetDensity;
                        break;
                    case EDensityResponse.YELLOW:
                        dDenDiff = tMDensities.y - dTargetDensity;
                        break;
                }
                strDifference = this.FormatSingleDensityString(densityResponse, dDenDiff);
            }

            return strDifference;
        }

        /// <summary>
        /// Copies one value into all four channels so FormatMultiDensityString can pick the column
        /// matching the response, with bShowAll false.
        /// </summary>
        protected virtual string FormatSingleDensityString(EDensityResponse densityResponse, double dDensity)
        {
            DENSITYSTRUCT tDensities = new DENSITYSTRUCT();
            tDensities.v = dDensity;
            tDensities.c = dDensity;
            tDensities.y = dDensity;
            tDensities.m = dDensity;

            return this.FormatMultiDensityString(densityResponse, tDensities, false);
        }

        /// <summary>
        /// Returns false, leaving both ref values untouched, when the signature has no target
        /// colour. On success sets the target density and the target's density response.
        /// </summary>
        protected virtual bool GetTargetDensity(Dictionary<TPatchSignature,
			TargetColor> targetColorMap, TarTolsWrapper tarTolsWrapper, TPatchSignature tps,
			int iZoneNumber, ref EDensityResponse densityResponse, ref double dTargetDensity)
        {
            TargetColor targetColor = FileWriterSVF.GetTargetColor(targetColorMap, tps);
            if (targetColor == null)
            {
                return(false);
            }

            if (tps.PatchType != EPatchType.GRAYTINT)
            {
                // GetTarTol is looked up by the target colour's name, and its per-zone target is
                // read for the patch's zone.
                TarTol ttFromTarTolsWrapper
                    = tarTolsWrapper.GetTarTol(targetColor.ColorName,
                        EAttributeType.ATTRIBUTE_DENSITY);

                //Straightforward.  iZoneNumber should be on the target colorbar, so
                //Get the target.
                dTargetDensity = ttFromTarTolsWrapper.GetTarget(iZoneNumber);
            }
            else
            {
                //The grey3 case needs to be handled differently.
                //Since the target colors are broken down by perfected side, we need
                //to get the target for both sides, in order to represent the color
                //as it actually is on the sheet.

                ColorData cd = targetColor.GetCombinedColorWithDefaultPaper(
                    m_bIsHandheldSpectroEye);

                //The density response is visual.  If we ever play with color channel
                //densities, this will need to change.
                dTargetDensity = cd.GetDensity(EDensityResponse.VISUAL);
            }

            // The response comes from the target colour even for gray tints, whose value is a
            // visual density; the column chosen follows this response.
            densityResponse = targetColor.DensityResponse;

            return(true);
        }

        /// <summary>
        /// Fills the ref struct with rounded densities for the zone and returns all four as text. A
        /// missing collector or a failing lookup still returns four values, from whatever the
        /// struct then holds.
        /// </summary>
        protected virtual string GetMeasuredDensities(ref DENSITYSTRUCT tMeasuredDensities,
            TPatchSignature tps, int iZoneNumber)
        {
            string strDensities = null;

            if (this.m_densityCollectorMap.ContainsKey(tps) == true)
            {
                DensityCollector densityCollector = this.m_densityCollectorMap[tps];

                try
                {
                    // Any exception from the collector lookup or rounding is caught below, so one
                    // failed zone does not stop the file.
                    tMeasuredDensities = densityCollector.GetValue(iZoneNumber);
                    tMeasuredDensities.v = MathEx.Round(tMeasuredDensities.v, NUMBER_SIGNIFICANT_DIGITS);
                    tMeasuredDensities.c = MathEx.Round(tMeasuredDensities.c, NUMBER_SIGNIFICANT_DIGITS);
                    tMeasuredDensities.m = MathEx.Round(tMeasuredDensities.m, NUMBER_SIGNIFICANT_DIGITS);
                    tMeasuredDensities.y = MathEx.Round(tMeasuredDensities.y, NUMBER_SIGNIFICANT_DIGITS);
                    // With bShowAll true the response passed here does not change the text, so the
                    // catch branch's UNKNOW gives the same layout.
                    strDensities = this.FormatMultiDensityString(densityCollector.DominantResponse,
                        tMeasuredDensities, true);
                }
                catch
                {
                    // NOTE -- if there isn't anything found, return the dud stuff.
                    strDensities = this.FormatMultiDensityString(EDensityResponse.UNKNOW,
                        tMeasuredDensities, true);
                }
            }
            else
            {
                return(this.FormatMultiDensityString(EDensityResponse.UNKNOW,
                    tMeasuredDensities, true));
            }

            return strDensities;
        }

        /// <summary>
        /// bShowAll true writes all four channels in V, C, M, Y order and ignores the response;
        /// false writes only the response's channel, with "--" in the rest.
        /// </summary>
        protected virtual string FormatMultiDensityString(EDensityResponse densityResponse,
			DENSITYSTRUCT tDensities, bool bShowAll)
        {
            // NOTE -- it is possible for the bShowAll to be false, even with a unknown  -- such as when
            // it is a tint patch

            string strDensities;
            if (!bShowAll)
            {
                switch (densityResponse)
                {
                    case EDensityResponse.VISUAL:
                        strDensities = FileWriterUtil.FormatDouble(tDensities.v) + "\t--\t--\t--";
                        break;
                    case EDensityResponse.CYAN:
                        strDensities = "--\t" + FileWriterUtil.FormatDouble(tDensities.c) + "\t--\t--";
                        break;
                    case EDensityResponse.MAGENTA:
                        strDensities = "--\t--\t" + FileWriterUtil.FormatDouble(tDensities.m) + "\t--";
                        break;
                    case EDensityResponse.YELLOW:
                        strDensities = "--\t--\t--\t" + FileWriterUtil.FormatDouble(tDensities.y);
                        break;
                    default:
                        // UNKNOW and any other response get four placeholders in single-channel
                        // mode.
                        strDensities = "--\t--\t--\t--";
                        break;
                }
            }
            else
            {
                strDensities = FileWriterUtil.FormatDouble(tDensities.v) + "\t"
                                + FileWriterUtil.FormatDouble(tDensities.c) + "\t"
                                + FileWriterUtil.FormatDouble(tDensities.m) + "\t"
                                + FileWriterUtil.FormatDouble(tDensities.y);
            }

            return strDensities;
        }

        /// <summary>
        /// Writes a group-title line whose tab runs place each title over its column group, then
        /// the column-name line; both must match the columns WritePatchFileLines writes for the
        /// same mode and format.
        /// </summary>
        protected virtual void WritePatchFileLineHeader(string strColorBarName)
        {
            m_writer.WriteLine("[Patch Information]");
            m_writer.WriteLine("Colorbar:\t" + strColorBarName);

            switch (m_eDataOutputMode)
            {
                case EDataOutputMode.SPECTRAL:
                    if (this.m_eValueFileFormat == EValueFileFormat.SVF)
                    {
                        // Seven leading tabs skip the six identity columns and the channel; each
                        // title is followed by one tab fewer than its group's column count.
                        m_writer.WriteLine("\t\t\t\t\t\t\tDen Diff\t\t\t\tColor Diff.\t\t\t\t\tTarget Density\t\t\t\tTarget Color\t\t\t\t\tMeas. Density\t\t\t\tMeas. Color\t\t\t\t\tMeas. Spectral");
                        m_writer.WriteLine("Patch#\tKey\tDist(mm)\tType\tPrintingUnit\tDud\tChannel\t" 
                            + "V\tC\tM\tY\t"
                            + "L\ta\tb\tC\tH\t"
                            + "V\tC\tM\tY\t"
                            + "L\ta\tb\tC\tH\t"
                            + "V\tC\tM\tY\t"
                            + "L\ta\tb\tC\tH\t"
                            + "400\t410\t420\t430\t440\t450\t460\t470\t480\t490\t500\t510\t520\t530\t540\t550\t560\t570\t580\t590\t600\t610\t620\t630\t640\t650\t660\t670\t680\t690\t700");
                    }
                    else 
                    {
                        // TVF spectral blocks list only density, colour and 31 reflectances,
                        // matching the measured columns written for non-SVF rows.
                        m_writer.WriteLine("\t\t\t\t\t\t\tTarget Density\t\t\t\tTarget Color\t\t\t\t\tTarget Spectral");
                        m_writer.WriteLine("Patch#\tKey\tDist(mm)\tType\tPrintingUnit\tDud\tChannel\t" 
                            + "V\tC\tM\tY\t"
                            + "L\ta\tb\tC\tH\t"
                            + "400\t410\t420\t430\t440\t450\t460\t470\t480\t490\t500\t510\t520\t530\t540\t550\t560\t570\t580\t590\t600\t610\t620\t630\t640\t650\t660\t670\t680\t690\t700");
                    }
                    break;
                case EDataOutputMode.DENSITY:
                    if (this.m_eValueFileFormat == EValueFileFormat.SVF)
                    {
                        m_writer.WriteLine("\t\t\t\t\t\t\tDen Diff\t\t\t\tTarget Density\t\t\t\tMeas. Density");
                        m_writer.WriteLine("Patch#\tKey\tDist(mm)\tType\tPrintingUnit\tDud\tChannel\t"
                            + "V\tC\tM\tY\t"
                            + "V\tC\tM\tY\t"
                            + "V\tC\tM\tY");
                    }
                    else
                    {
                        m_writer.WriteLine("\t\t\t\t\t\t\tTarget Density");
                        m_writer.WriteLine("Patch#\tKey\tDist(mm)\tType\tPrintingUnit\tDud\tChannel\t"
                            + "V\tC\tM\tY");
                    }
                    break;
                // Other output modes get only the two opening lines and no column headings.
                default:
                    break;
            }
        }

        // write the ink information
        protected virtual void WriteInkInformation(InkWellsInterface inkWells,
			ATSIICore.TargetTolerance.TarTolsWrapper ttWrapper)
        {
            // check the start location
            int nStartLocation = inkWells.StartLocation;

            //Different Ink information was required for TVFs, so two different
            //Writer methods were created.  Ther is some commonality between the methods.
            if (this.m_eValueFileFormat == EValueFileFormat.SVF)
            {
                WriteSVFInkInformation(nStartLocation, inkWells);
            }
            else
            {
                WriteTVFInkInformation(nStartLocation, inkWells, ttWrapper);
            }
        }

        /// <summary>
        /// Writes the ink count, then two tab-joined rows of printing-unit numbers and ink names
        /// with matching columns; this layout has no section title line.
        /// </summary>
        private void WriteSVFInkInformation(int iStartLocation, InkWellsInterface inkWells)
        {
            // go through all the wells
            string strPrintingUnits = "PrintingUnit:";
            string strInkNames = "InkNames:";
            int iNumOfInk = 0;
            // With a start location of 1 the wells 1 to 16 are checked; wells with no ink or
            // switched off are skipped and not counted.
            for (int i = iStartLocation; i < MAX_INK_WELLS + iStartLocation; i++)
            {
                Ink ink = inkWells.GetInk(i);
                if (ink != null && inkWells.IsTurnOn(i))
                {
                    strPrintingUnits += "\t" + i;
                    strInkNames += "\t" + ink.InkUniqueName;
                    iNumOfInk++;
                }
            }

            m_writer.WriteLine("NumberOfInks:\t" + iNumOfInk);
            m_writer.WriteLine(strPrintingUnits);
            m_writer.WriteLine(strInkNames);

            // write out a blank line.
            m_writer.WriteLine();
        }

        /// <summary>
        /// Writes a title, two heading lines, then one row per active named ink with its channel,
        /// target density, target Lab/LCh and reflectances.
        /// </summary>
        private void WriteTVFInkInformation(int iStartLocation, InkWellsInterface inkWells,
			ATSIICore.TargetTolerance.TarTolsWrapper ttWrapper)
        {
            m_writer.WriteLine("[Ink Information]");
            m_writer.WriteLine("PrintingUnit\tInkName\tChannel\t" 
                + "Densitiy\t\t\t\t"
                + "Color\t\t\t\t\t"
                + "InkSpectral");
            m_writer.WriteLine("\t\t\t"
                + "V\tC\tM\tY\t"
                + "L\ta\tb\tC\tH\t"
                + "400\t410\t420\t430\t440\t450\t460\t470\t480\t490\t500\t510\t520\t530\t540\t550\t560\t570\t580\t590\t600\t610\t620\t630\t640\t650\t660\t670\t680\t690\t700");

            // print out all the Inks
            CIELCHCOORD tLCHValue = new CIELCHCOORD();
            // Same well range and on/off test as the SVF block; inks with an empty unique name are
            // skipped as well.
            for (int i = iStartLocation; i < MAX_INK_WELLS + iStartLocation; i++)
            {
                Ink ink = inkWells.GetInk(i);
                if (ink != null && inkWells.IsTurnOn(i))
                {
                    string strInkName = ink.InkUniqueName;

                    if (!string.IsNullOrEmpty(strInkName))
                    {
                        // get the tar tols
                        TarTolData densityTarTol = ttWrapper.GetTarTol(strInkName, EAttributeType.ATTRIBUTE_DENSITY).GetTarTolDataClone();
                        TarTolData lTarTol = ttWrapper.GetTarTol(strInkName, EAttributeType.ATTRIBUTE_L).GetTarTolDataClone();
                        TarTolData aTarTol = ttWrapper.GetTarTol(strInkName, EAttributeType.ATTRIBUTE_A).GetTarTolDataClone();
                        TarTolData bTarTol = ttWrapper.GetTarTol(strInkName, EAttributeType.ATTRIBUTE_B).GetTarTolDataClone();

                        // first the info that we'll need
                        string strInkInfo = i + "\t" + strInkName + "\t";

                        // get the channel, density, color
                        StringBuilder sb = new StringBuilder();
                        CIELABCOORD tLabValue = new CIELABCOORD(lTarTol.Target, aTarTol.Target, bTarTol.Target);
                        // The LCh value is recomputed from each ink's target Lab, so the one
                        // declared before the loop carries nothing between inks.
                        tLCHValue = ColorLib.CIELabToCIELCh(ref tLabValue);

                        EDensityResponse densityResponse = ink.DensityResponse;
                        double dDensity = densityTarTol.Target;
                        // Only the ink's own response channel gets the target density; the other
                        // three density columns show "--".
                        string strDensity = this.FormatSingleDensityString(densityResponse,
							dDensity);
                        // GetChannel throws here for an ink whose density response is not V, C, M
                        // or Y.
                        sb.Append(GetChannel(densityResponse) + "\t")
                            .Append(strDensity).Append("\t")
                            .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,9:#####0.##}", tLabValue.L).Append("\t")
                            .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,9:#####0.##}", tLabValue.a).Append("\t")
                            .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,9:#####0.##}", tLabValue.b).Append("\t")
                            .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,9:#####0.##}",
							tLCHValue.C).Append("\t")
                            .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,9:#####0.##}", tLCHValue.h).Append("\t");

                        strInkInfo += sb.ToString();

                        // get the spectral info
                        ColorData cd = ink.GetInkColor();

                        bool bIsReflAvailable = cd.IsReflsAvailable();
                        // Stored reflectances are used when present; otherwise they are computed
                        // from the ink colour's Lab and illuminant/observer.
                        double[] adRefl = bIsReflAvailable
                            ? cd.GetRefls()
                            :ColorLibIIIEx.LabToRefl(cd.GetLab(), cd.GetIllumOBS());

                        foreach (double d in adRefl)
                        {
                            double refl = MathEx.Round(d, FileWriterSVF.NUMBER_SIGNIFICANT_DIGITS);

                            //Calculated reflectances must not be written as zero.
                            if(!bIsReflAvailable && refl == 0.0)
                            {
                                refl = FileWriterSVF.ZERO_REPLACEMENT_REFL;
                            }

                            sb = new StringBuilder();
                            // Width 1 adds no padding, and "0.##" drops trailing zeros, so 45.50
                            // is written as 45.5.
                            sb.AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0,1:0.##}", refl).Append("\t");

                            strInkInfo = string.Concat(strInkInfo, sb);
                        }

                        m_writer.WriteLine(strInkInfo);
                    }
                }
            }
        }

        //some specific handling for different TVF-SVF modes.  May not be adequate.
        protected virtual void WriteSheetHeaderInfo(Sheet sheet, int iSheetNumber)
        {
            if (this.m_eValueFileFormat == EValueFileFormat.SVF)
            {
                m_writer.WriteLine("SheetNumber:\t" + iSheetNumber);
                m_writer.WriteLine("ScanDate:\t" + FileWriterUtil.GetSheetDate(sheet));
                m_writer.WriteLine("ScanTime:\t" + FileWriterUtil.GetSheetTime(sheet));
                // This branch reads the sheet without a null check, so SVF output depends on
                // WriteJob having found a last sheet.
                m_writer.WriteLine("Mode:\t" + FileWriterUtil.GetStringForSheetMode(sheet.GetState()));
            }
            else // TVF
            {
                //No sheet number is output for the non SVF mode
                m_writer.WriteLine("SheetNumber:\t--");
                // In TVF modes without an OK sheet the sheet is null, and placeholders are written
                // for date and time.
                if(sheet != null)
                {
                    m_writer.WriteLine("Date:\t" + FileWriterUtil.GetSheetDate(sheet));
                    m_writer.WriteLine("Time:\t" + FileWriterUtil.GetSheetTime(sheet));
                }
                else
                {
                    m_writer.WriteLine("Date:\t--");
                    m_writer.WriteLine("Time:\t--");
                }

                //The SheetMode is the name of the TVF Value File format
                string sheetModeName = GetTVFValueFileFormatName();
                m_writer.WriteLine("Mode:\t" + sheetModeName);
            }
        }

        /// <summary>
        /// Maps each TVF format to its mode text; SVF or any unlisted value throws, so it is only
        /// reached from the TVF branch.
        /// </summary>
        private string GetTVFValueFileFormatName()
        {
            switch (m_eValueFileFormat)
            {
                case EValueFileFormat.TVFSetup:
                    return("Setup");
                case EValueFileFormat.TVFTarget:
                    return("Target");
                case EValueFileFormat.TVFRetarget1:
                    return("Retarget1");
                case EValueFileFormat.TVFRetarget2:
                    return("Retarget2");
                case EValueFileFormat.TVFRetarget3:
                    return("Retarget3");
                default:
                    throw(new ArgumentException("Unsupported TVF Value File Format."));
            }
        }

        /// <summary>
        /// Any location other than the gripper is reported as trailing, on the front or back as
        /// given.
        /// </summary>
        protected virtual string GetLocationName(bool bIsFront, EColorbarLocation colorbarLoc)
        {
            if (bIsFront)
            {
                if (colorbarLoc == EColorbarLocation.COLORBAR_GRIPPER)
                {
                    return "Gripper/Front";
                }
                else
                {
                    return "Trailing/Front";
                }
            }
            else if (colorbarLoc == EColorbarLocation.COLORBAR_GRIPPER)
            {
                return "Gripper/Back";
            }
            else
            {
                return "Trailing/Back";
            }
        }

        // get the channel for the tps
        private static string GetChannel(IDictionary<TPatchSignature, TargetColor> targetColorMap,
			TPatchSignature tps)
        {
            TargetColor targetColor = FileWriterSVF.GetTargetColor(targetColorMap, tps);
            if (targetColor != null)
            {
                return(FileWriterSVF.GetChannel(targetColor.DensityResponse));
            }
            else
            {
                return("--");
            }
        }

        /// <summary>
        /// Any response outside V, C, M and Y, including UNKNOW, throws an ApplicationException
        /// with no message.
        /// </summary>
        private static string GetChannel(EDensityResponse densityResponse)
        {
            switch (densityResponse)
            {
                case EDensityResponse.VISUAL:
                    return "V";
                case EDensityResponse.CYAN:
                    return "C";
                case EDensityResponse.YELLOW:
                    return "Y";
                case EDensityResponse.MAGENTA:
                    return "M";
                default:
                    throw new ApplicationException();
            }
        }

        /// <summary>
        /// Closing the StreamWriter flushes buffered text and also closes the stream it wraps,
        /// including a stream passed to the protected constructor.
        /// </summary>
        public void Close()
        {
            if (m_writer != null)
            {
                m_writer.Close();
            }
        }

        /// <summary>
        /// Pushes buffered text to the stream without closing it, so writing can continue
        /// afterwards.
        /// </summary>
        public void Flush()
        {
            if (m_writer != null)
            {
                m_writer.Flush();
            }
        }
    }
}
