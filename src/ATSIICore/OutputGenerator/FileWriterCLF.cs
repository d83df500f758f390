/*
 * Writes a job's colour measurements to a sectioned text file. The sections hold origin data, unit
 * colours, column identification, actual and reference density and Lab rows per key, and limits.
 * Write stores the job and the two per-side holders in fields, opens the file, then calls each
 * section writer in a fixed order; all of them share the one StreamWriter field and the stored
 * job. On perfecting presses each key row joins two sides' data, back side first on reverse
 * perfecting presses, and missing sides or keys become zero groups sized by that side's ink well
 * count. The nested NUnit fixture writes mock jobs with a fixed clock and compares the output byte
 * for byte with stored reference files.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using ATSIICore.Density;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;
using NUnit.Framework;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorEnumerations.Conversions;
using AlraLio.FileIOUtility;
using AlraLio.Utility.IniFile;
using AlraLio.Utility.Calculators;
using AlraLio.Utility.QD;
using AlraLio.Utility.XML;
using ATS2IniFile = ATSIICore.ATS2IniFile;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Keeps all per-call state in fields, so one instance writes one file at a time, and Write
    /// must call Init before any section writer because each one reads m_jobInfo and the side
    /// holders.
    /// </summary>
    public class FileWriterCLF : IFileWriterCLF
    {
        /// <summary>
        /// Supplies sheet count, sheet data, column lines, printing units per side and
        /// significant-digit rounding to the section writers; only the one-argument constructor
        /// sets it.
        /// </summary>
        private readonly FileWriterCLFUtility m_fileWriterCLFUtility;

        /// <summary>
        /// Section headers and key prefixes are written verbatim; the reference tests compare
        /// bytes, so any change to their text or terminators changes every expected file.
        /// </summary>
        private const string PCSZ_CLFORIGIN = "[Origin]\r\r\n";
        private const string PCSZ_CLFVERSION = "Version=";
        private const string PCSZ_TIMECOMMENT = ";This corresponds to ";
        private const string PCSZ_DATETIME = "DateTime=";
        private const string PCSZ_PRESS_STATUS = "PressStatus=";
        private const string PCSZ_JOB_POLARIZATION = "Polarization=";
        private const string PCSZ_SCANSIDE = "Scanside=";
        private const string PCSZ_PROJECTNAME = "ProjectName=";
        private const string PCSZ_JOBNAME = "JobName=";
        private const string PCSZ_SHEETID = "SheetID=";
        /// <summary>
        /// Value written after Version= in the origin section.
        /// </summary>
        private const string PCSZ_FILEVERSION = "1.02";
        private const string PCSZ_MODE = "Mode=";

        private const string PCSZ_UNIT = "[Unit Color Information]\r\r\n";
        private const string PCSZ_COLUMNID = "[Density Column Identification]\r\r\n";
        private const string PCSZ_INKVSKEYS = "[Ink density vs. keys]\r\n";
        private const string PCSZ_REFINKVSKEYS = "[Reference Density vs. keys]\r\r\n";
        private const string PCSZ_LABVSKEYS = "[LAB vs. keys]\r\n";
        private const string PCSZ_REFLABVSKEYS = "[Reference LAB vs. keys]\r\r\n";
        private const string PCSZ_LIMITS = "[Limits vs. keys]\r\r\n";
        /// <summary>
        /// Header naming the first column of each key row, which WriteValuesVsKeysToWriter fills
        /// with the key number.
        /// </summary>
        private const string PCSZ_COLUMNZERO = "Column0 = Key Number\r\r\n";

        /// <summary>
        /// Job being written; Init sets it on every Write, and each section writer reads press
        /// type, ink wells, paper data and names from it.
        /// </summary>
        private Job m_jobInfo;
        /// <summary>
        /// Prepared lines and key entries for one side; either holder may be null, but GetFirstKey
        /// and GetLastKey need at least one of the two to be set.
        /// </summary>
        private JobAndDensityInfoHolder m_jobAndDensityInfoHolderFront;
        private JobAndDensityInfoHolder m_jobAndDensityInfoHolderBack;
        /// <summary>
        /// Passed to FileWriterUtil.GetScanningSide when the Scanside line is formed.
        /// </summary>
        private bool m_isContinuousPerfectingEnabled;

        /// <summary>
        /// Output shared by all section writers; opened at the start of Write and closed at its
        /// end.
        /// </summary>
        private StreamWriter m_writer;

        /// <param name="fileWriterCLFUtility">The utility object, which is a dependency injection provided by the caller.</param>
        public FileWriterCLF(FileWriterCLFUtility fileWriterCLFUtility)
        {
            // Keeps the injected utility; m_jobInfo stays null until Write calls Init.
            m_fileWriterCLFUtility = fileWriterCLFUtility;
            m_jobInfo = null;
        }

        public FileWriterCLF()
        {
        }

        /// <summary>
        /// Store the job and density information used while writing.
        /// </summary>
        private void Init(Job job, JobAndDensityInfoHolder jobAndDensityInfoHolderFront, JobAndDensityInfoHolder jobAndDensityInfoHolderBack,
            bool isContinuousPerfectingEnabled)
        {
            // Every field is overwritten on each call, so an instance reused for a second Write
            // carries nothing over from the first.
            m_jobInfo = job;
            m_jobAndDensityInfoHolderFront = jobAndDensityInfoHolderFront;
            m_jobAndDensityInfoHolderBack = jobAndDensityInfoHolderBack;
            m_isContinuousPerfectingEnabled = isContinuousPerfectingEnabled;
        }

        /// <summary>
        /// Write out the .clf file for this job.
        /// </summary>
        /// <param name="strFileName">Contains the full path and the file name.</param>
        public void Write(string strFileName, Job job, JobAndDensityInfoHolder jobAndDensityInfoHolderFront, JobAndDensityInfoHolder jobAndDensityInfoHolderBack, bool isContinuousPerfectingEnabled)
        {
            // Must come first: every section writer below reads the fields set here.
            Init(job, jobAndDensityInfoHolderFront, jobAndDensityInfoHolderBack, isContinuousPerfectingEnabled);

            // FileMode.Create truncates an existing file of the same name, so the output holds
            // only this run's sections.
            FileStream fout = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
            // Encoding comes from FileWriterUtil, so the bytes for a given text depend on that
            // shared encoder.
            m_writer = new StreamWriter(fout, FileWriterUtil.GetEncoder());

            // Fixed section order: origin, unit colours, column IDs, actual density, actual Lab,
            // reference density, reference Lab, limits; the reference files in the tests hold
            // exactly this order.
            WriteOrigin();
            WriteUnitColors();
            WriteColumnIDs();
            WriteDensityvsKeys(ECLFType.ACTUAL_VALUES);
            WriteLABvsKeys(ECLFType.ACTUAL_VALUES);
            WriteDensityvsKeys(ECLFType.REFERENCE_VALUES);
            WriteLABvsKeys(ECLFType.REFERENCE_VALUES);
            WriteLimits();

            // Flush pushes buffered text through the encoder before Close, which also closes the
            // underlying FileStream.
            m_writer.Flush();
            m_writer.Close();
        }

        /// <summary>
        /// Virtual so a subclass can pin the clock; MyFileWriterCLF overrides it so the time
        /// comment and DateTime line do not change between test runs.
        /// </summary>
        protected virtual DateTime GetDateTimeNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// UTC counterpart, overridden in the same way by the test writer.
        /// </summary>
        protected virtual DateTime GetDateTimeUtcNow()
        {
            return DateTime.UtcNow;
        }

        private void WriteOrigin()
        {
            // One clock reading feeds both the readable comment and the seconds count, so the two
            // always describe the same instant.
            DateTime dtNow = GetDateTimeNow();
            // ...technically this should be a local time zone and daylight savings calculated from
            // http://www.nist.gov/pml/general/publication/time/index.cfm for the specific range.
            // Since none of our customers really need to know, we don't worry about it.
            // However, it is very reproducable and at least any cross tabbing could be done correctly in the future.

            string pszTimeComment = PCSZ_TIMECOMMENT;
            // DateTime.ToString with only a format string uses the current culture, so weekday and
            // month names follow the machine's culture settings.
            pszTimeComment += dtNow.ToString("dddd, MMMM dd, yyyy, HH:mm:ss tt");
            pszTimeComment += "\r\r\n";

            // number of seconds from Jan 1, 1970
            DateTime dtStart = new DateTime(1970, 1, 1);
            // Whole seconds from the origin to dtNow; integer division drops the fraction. A time
            // 1.9 seconds past the origin gives 19,000,000 ticks / 10,000,000 = 1. dtNow is local
            // time, so the count is taken from local time, not UTC.
            long nEpoch = dtNow.Subtract(dtStart).Ticks / TimeSpan.TicksPerSecond;

            string pszDateTimeInSeconds = PCSZ_DATETIME;
            pszDateTimeInSeconds += nEpoch;
            pszDateTimeInSeconds += "\r\r\n";

            // Project and job names are written as returned; nothing here escapes line breaks
            // inside them.
            string pszProjectname = PCSZ_PROJECTNAME + m_jobInfo.Project + "\r\r\n";
            string pszJobname = PCSZ_JOBNAME + m_jobInfo.GetJobName() + "\r\r\n";

            // SheetID carries the number of sheets the utility reports for the job.
            int nSheetCount = m_fileWriterCLFUtility.GetNumberOfSheets(m_jobInfo);
            string pszSheetId = PCSZ_SHEETID + nSheetCount + "\r\r\n";

            string pszHeader = PCSZ_CLFVERSION;
            pszHeader += PCSZ_FILEVERSION;
            pszHeader += "\r\r\n";

            // PressStatus is 1 only when the sheet data's state is EProduction; every other state
            // writes 0.
            int nIsPressStatus = (m_fileWriterCLFUtility.GetSheetData(m_jobInfo).GetState() == ESheetState.EProduction) ? 1 : 0;
            string pszIsPressStatus = PCSZ_PRESS_STATUS + nIsPressStatus + "\r\r\n";

            // The scan side text depends on the job and the continuous perfecting flag stored by
            // Init.
            string pszScanningSide = FileWriterUtil.GetScanningSide(m_jobInfo, m_isContinuousPerfectingEnabled);
            string pszScanSide = "Scanside=" + pszScanningSide + "\r\r\n";

            // Polarization is written as 1 or 0 from the job's IsPolarized flag.
            int nIsPolarized = (m_jobInfo.IsPolarized) ? 1 : 0;
            string pszIsPolarized = PCSZ_JOB_POLARIZATION + nIsPolarized + "\r\r\n";


            // Written in this order whatever the build order above: header, time comment,
            // DateTime, project, job, sheet, version, press status, scan side, polarization, then
            // a blank line.
            m_writer.Write(PCSZ_CLFORIGIN);
            m_writer.Write(pszTimeComment);
            m_writer.Write(pszDateTimeInSeconds);
            m_writer.Write(pszProjectname);
            m_writer.Write(pszJobname);
            m_writer.Write(pszSheetId);
            m_writer.Write(pszHeader);
            m_writer.Write(pszIsPressStatus);
            m_writer.Write(pszScanSide);
            m_writer.Write(pszIsPolarized);
            m_writer.Write("\r\r\n");
        }

        /// <summary>
        /// Like the other sections, this one starts with a blank line before its header.
        /// </summary>
        private void WriteUnitColors()
        {
            m_writer.Write("\r\r\n");
            m_writer.Write(PCSZ_UNIT);

            // Reverse perfecting presses list the back side first; every other press type lists
            // front then back.
            if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                WriteUnitColorLines(m_jobAndDensityInfoHolderBack, m_jobAndDensityInfoHolderFront);
            }
            else
            {
                WriteUnitColorLines(m_jobAndDensityInfoHolderFront, m_jobAndDensityInfoHolderBack);
            }
        }

        /// <summary>
        /// A null holder is skipped, so a job with one side prepared writes only that side's unit
        /// colour lines.
        /// </summary>
        private void WriteUnitColorLines(JobAndDensityInfoHolder firstHolder, JobAndDensityInfoHolder secondHolder)
        {
            if (firstHolder != null)
            {
                WriteLines(firstHolder.GetUnitColorLines());
            }

            if (secondHolder != null)
            {
                WriteLines(secondHolder.GetUnitColorLines());
            }
        }

        /// <summary>
        /// Lines are written as stored; nothing is appended, so each string must already end with
        /// its own terminator.
        /// </summary>
        private void WriteLines(ArrayList alLines)
        {
            foreach (string pszTemp in alLines)
            {
                m_writer.Write(pszTemp);
            }
        }

        private void WriteColumnIDs()
        {
            m_writer.Write("\r\r\n");
            m_writer.Write(PCSZ_COLUMNID);

            string pszMinusPaper = PCSZ_MODE;
            // Mode is relative when the job uses minus paper and absolute otherwise; JobMock sets
            // m_bMinusPaper false, which gives absolute.
            if (!m_jobInfo.UsingMinusPaper())
            {
                pszMinusPaper += "absolute";
            }
            else
            {
                pszMinusPaper += "relative";
            }

            pszMinusPaper += "\r\r\n";
            m_writer.Write(pszMinusPaper);

            m_writer.Write(PCSZ_COLUMNZERO);

            // The second side's column numbers continue from the first side's count: if the back
            // side writes 4 lines, the front side starts numbering at 4.
            if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                int nBackId = WriteColumnId(m_jobAndDensityInfoHolderBack, false, 0);
                WriteColumnId(m_jobAndDensityInfoHolderFront, true, nBackId);
            }
            else if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING
                || m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_SUPER_PERFECTING)
            {

                // Front first here, with the back continuing from the number of front lines.
                int nFrontId = WriteColumnId(m_jobAndDensityInfoHolderFront, true, 0);
                WriteColumnId(m_jobAndDensityInfoHolderBack, false, nFrontId);
            }
            else
            {
                // Single-sided presses take the front side's column lines from the utility,
                // starting at 0 and passing false where the perfecting path passes true.
                WriteLines(m_fileWriterCLFUtility.GetColumnInformationForSide(m_jobInfo, m_jobInfo.GetInkWellsInterface(), m_fileWriterCLFUtility.NumberPrintingUnitsPerSide(m_jobInfo.Press, true), false, 0));
            }
        }

        /// <summary>
        /// Returns how many lines were written, so the caller can use it as the next side's
        /// starting column number.
        /// </summary>
        private int WriteColumnId(JobAndDensityInfoHolder jobAndDensityInfoHolder, bool isFront, int nStartingColumnNumber)
        {
            ArrayList alInfoHolderLines;
            if (jobAndDensityInfoHolder != null)
            {
                alInfoHolderLines = jobAndDensityInfoHolder.GetColumnIdLines();
            }
            else
            {
                // Without a holder the lines are generated from that side's ink wells, which needs
                // m_jobInfo to be a JobPerfecting; only the perfecting branches of WriteColumnIDs
                // reach this call.
                alInfoHolderLines = m_fileWriterCLFUtility.GetColumnInformationForSide(m_jobInfo, ((JobPerfecting)m_jobInfo).GetInkWellsInterface(isFront), m_fileWriterCLFUtility.NumberPrintingUnitsPerSide(m_jobInfo.Press, isFront), true, nStartingColumnNumber);
            }

            WriteLines(alInfoHolderLines);
            return alInfoHolderLines.Count;
        }

        /// <summary>
        /// Writes one density block: header, a Stock line from the paper density, then one row per
        /// key with actual or reference entries.
        /// </summary>
        private void WriteDensityvsKeys(ECLFType eType)
        {
            // Write the values for the type
            string pszDensities;
            DENSITYSTRUCT stockDensity;

            if (eType == ECLFType.ACTUAL_VALUES)
            {
                pszDensities = PCSZ_INKVSKEYS;
                stockDensity = m_jobInfo.GetPaperColorData().GetDensity();
                // Rounded in place through ref, so the Stock values go through the utility's
                // significant-digit rule before formatting.
                m_fileWriterCLFUtility.ConvertDensitiesToCorrectNumberOfSigDigits(ref stockDensity);
            }
            else if (eType == ECLFType.REFERENCE_VALUES)
            {
                pszDensities = PCSZ_REFINKVSKEYS;
                stockDensity = m_jobInfo.GetPaperColorData().GetDensity();
                m_fileWriterCLFUtility.ConvertDensitiesToCorrectNumberOfSigDigits(ref stockDensity);
            }
            else
            {
                // Any type other than the two handled above stops the write with an exception.
                throw new ApplicationException(String.Format("Unsupported CLF type [{0}]", eType));
            }

            m_writer.Write("\r\r\n");
            m_writer.Write(pszDensities);

            // For the stock line
            StringBuilder sbTemp = new StringBuilder();

            // Nine values in v, c, m, y, r, g, b, h1, h2 order, each with at least one integer
            // digit and exactly three decimals, then two spaces; 0.5 prints as 0.500 and 12.3456
            // as 12.346, with the decimal separator taken from FileWriterUtil.NUMFORMAT_DEFAULT.
            sbTemp.Append("Stock ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.v)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.c)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.m)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.y)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.r)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.g)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.b)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.h1)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:#####0.000}", stockDensity.h2)
                .Append("  ");

            m_writer.Write(sbTemp.ToString());
            m_writer.Write("\r\r\n");

            // For each ink well (up to 9) that could be used, we get the density 
            // info out from that key number
            const string PSZ_EMPTYVALUES = "0.000  0.000  0.000  0.000  0.000  0.000  0.000  0.000  0.000  ";

            // Reverse perfecting passes the back entries and the back ink well count as the first
            // pair; the counts follow the same side order as the entries, so each side's
            // placeholder width matches that side.
            if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                IDictionary<int, string> backDataEntries = GetDensityKeyReferenceEntries(eType, m_jobAndDensityInfoHolderBack);
                IDictionary<int, string> frontDataEntries = GetDensityKeyReferenceEntries(eType, m_jobAndDensityInfoHolderFront);

                WriteValuesVsKeysToWriter(m_jobInfo, backDataEntries, frontDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);

            }
            else if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING
                || m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_SUPER_PERFECTING)
            {
                // Front entries and front count come first on normal perfecting presses, matching
                // the column order written by WriteColumnIDs.
                Dictionary<int, string> frontDataEntries = GetDensityKeyReferenceEntries(eType, m_jobAndDensityInfoHolderFront);
                Dictionary<int, string> backDataEntries = GetDensityKeyReferenceEntries(eType, m_jobAndDensityInfoHolderBack);
                WriteValuesVsKeysToWriter(m_jobInfo, frontDataEntries, backDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);
            }
            else
            {
                // Single-sided jobs use only the front holder; the -1 second count is never used,
                // because the row writer writes the second side only for perfecting jobs.
                Dictionary<int, string> dataEntries = GetDensityKeyReferenceEntries(eType, m_jobAndDensityInfoHolderFront);
                WriteValuesVsKeysToWriter(m_jobInfo, dataEntries, null,
                    m_jobInfo.GetInkWellsInterface().NumberOfInkWellUsed, -1,
                    PSZ_EMPTYVALUES);
            }
        }

        /// <summary>
        /// Returns key numbers mapped to ready-formatted row text for one side; a null holder
        /// yields null, which the row writer treats as every key missing.
        /// </summary>
        private static Dictionary<int, string> GetDensityKeyReferenceEntries(ECLFType eType, JobAndDensityInfoHolder jobAndDensityInfoHolder)
        {
            if (jobAndDensityInfoHolder == null)
            {
                return null;
            }

            if (eType == ECLFType.ACTUAL_VALUES)
            {
                return jobAndDensityInfoHolder.GetDensityKeyActualEntries();
            }
            if (eType == ECLFType.REFERENCE_VALUES)
            {
                return jobAndDensityInfoHolder.GetDensityKeyReferenceEntries();
            }
            throw new ApplicationException(String.Format("Unsupported CLF type [{0}]", eType));
        }

        /// <summary>
        /// Lab counterpart of GetDensityKeyReferenceEntries with the same null and type rules.
        /// </summary>
        private static Dictionary<int, string> GetLabKeyReferenceEntries(ECLFType eType, JobAndDensityInfoHolder jobAndDensityInfoHolder)
        {
            if (jobAndDensityInfoHolder == null)
            {
                return null;
            }

            if (eType == ECLFType.ACTUAL_VALUES)
            {
                return jobAndDensityInfoHolder.GetLabKeyActualEntries();
            }
            if (eType == ECLFType.REFERENCE_VALUES)
            {
                return jobAndDensityInfoHolder.GetLabKeyReferenceEntries();
            }
            throw new ApplicationException(String.Format("Unsupported CLF type [{0}]", eType));
        }

        /// <summary>
        /// Limits have no actual and reference split, so only the holder is needed; null again
        /// means every key is missing.
        /// </summary>
        private static IDictionary<int, string> GetLimitsEntries(JobAndDensityInfoHolder jobAndDensityInfoHolder)
        {
            if (jobAndDensityInfoHolder == null)
            {
                return null;
            }
            return jobAndDensityInfoHolder.GetLimitsEntries();
        }

        /// <summary>
        /// Same layout as the density block, but the Stock line and each ink well group hold three
        /// values, L, a and b.
        /// </summary>
        private void WriteLABvsKeys(ECLFType eType)
        {
            // Write the type of information for the values.
            string pszLabs;
            CIELABCOORD labCoords;
            labCoords = new CIELABCOORD();
            
            // Without a paper target the Stock line uses the default-constructed coordinates.
            TargetColor paperTarget = m_jobInfo.GetPaper();
            if (paperTarget != null)
            {
                labCoords = paperTarget.ColorData.GetLab();
            }

            if (eType == ECLFType.ACTUAL_VALUES)
            {
                pszLabs = PCSZ_LABVSKEYS;

                // MathEx.Round to three decimals runs before the three-decimal format, so the
                // rounding rule in MathEx decides the last digit.
                labCoords.L = MathEx.Round(labCoords.L, 3);
                labCoords.a = MathEx.Round(labCoords.a, 3);
                labCoords.b = MathEx.Round(labCoords.b, 3);
            }
            else if (eType == ECLFType.REFERENCE_VALUES)
            {
                pszLabs = PCSZ_REFLABVSKEYS;

                labCoords.L = MathEx.Round(labCoords.L, 3);
                labCoords.a = MathEx.Round(labCoords.a, 3);
                labCoords.b = MathEx.Round(labCoords.b, 3);
            }
            else
            {
                throw new ApplicationException("Wrong Type");
            }

            m_writer.Write("\r\r\n");
            m_writer.Write(pszLabs);

            // For the stock line
            StringBuilder osBuffer = new StringBuilder();

            // Stock is followed by two spaces here, one more than in the density Stock line; the
            // reference files hold this exact spacing.
            osBuffer.Append("Stock  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:####0.000}", labCoords.L)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:####0.000}", labCoords.a)
                .Append("  ")
                .AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:####0.000}", labCoords.b)
                .Append("  ");
            
            m_writer.Write(osBuffer.ToString());
            m_writer.Write("\r\r\n");
            // One zero group per ink well, one value each for L, a and b, each followed by two
            // spaces like the Stock values.
            const string PSZ_EMPTYVALUES = "0.000  0.000  0.000  ";
            
            // Same side order as the density block: back first on reverse perfecting presses.
            if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                IDictionary<int, string> backDataEntries = GetLabKeyReferenceEntries(eType, m_jobAndDensityInfoHolderBack);
                IDictionary<int, string> frontDataEntries = GetLabKeyReferenceEntries(eType, m_jobAndDensityInfoHolderFront);

                WriteValuesVsKeysToWriter(m_jobInfo, backDataEntries, frontDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);
            }
            else if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING
                || m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_SUPER_PERFECTING)
            {
                IDictionary<int, string> frontDataEntries = GetLabKeyReferenceEntries(eType, m_jobAndDensityInfoHolderFront);
                IDictionary<int, string> backDataEntries = GetLabKeyReferenceEntries(eType, m_jobAndDensityInfoHolderBack);

                WriteValuesVsKeysToWriter(m_jobInfo, frontDataEntries, backDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);
            }
            else
            {
                // The cast is to the field's own type, so it does not change which holder is read.
                IDictionary<int, string> keyReferenceEntriesFirst = GetLabKeyReferenceEntries(eType, 
                            ((JobAndDensityInfoHolder)m_jobAndDensityInfoHolderFront));
                WriteValuesVsKeysToWriter(m_jobInfo, keyReferenceEntriesFirst, null,
                    m_jobInfo.GetInkWellsInterface().NumberOfInkWellUsed, -1,
                    PSZ_EMPTYVALUES);
            }
        }

        /// <summary>
        /// Smallest first key across the sides that have holders: front 3 and back 1 give 1. At
        /// least one holder must be non-null.
        /// </summary>
        private int GetFirstKey()
        {
            if (m_jobAndDensityInfoHolderFront == null)
            {
                return m_jobAndDensityInfoHolderBack.GetFirstKey();
            }
            if (m_jobAndDensityInfoHolderBack == null)
            {
                return m_jobAndDensityInfoHolderFront.GetFirstKey();
            }
            return Math.Min(m_jobAndDensityInfoHolderFront.GetFirstKey(), m_jobAndDensityInfoHolderBack.GetFirstKey());
        }

        /// <summary>
        /// Largest last key: front 16 and back 20 give 20, so the rows cover the union of both
        /// sides' key ranges.
        /// </summary>
        private int GetLastKey()
        {
            if (m_jobAndDensityInfoHolderFront == null)
            {
                return m_jobAndDensityInfoHolderBack.GetLastKey();
            }
            if (m_jobAndDensityInfoHolderBack == null)
            {
                return m_jobAndDensityInfoHolderFront.GetLastKey();
            }
            return Math.Max(m_jobAndDensityInfoHolderFront.GetLastKey(), m_jobAndDensityInfoHolderBack.GetLastKey());
        }

        /// <summary>
        /// Writes one row per key over the shared range from GetFirstKey to GetLastKey, even when
        /// only one side's entries are passed.
        /// </summary>
        private void WriteValuesVsKeysToWriter(IJobSheetSide job, IDictionary<int, string> keyReferenceEntriesFirst, 
            IDictionary<int, string> keyReferenceEntriesSecond, int iFirstTotalPrintingUnits, int iSecondTotalPrintingUnits, 
            string emptyValues)
        {
            // For key numbers... write out lines
            int iIndex;
            int iStartKey = GetFirstKey();
            int iEndKey = GetLastKey();
            // Inclusive range: first key 1 and last key 3 give three rows; if the last key is
            // below the first, no rows are written.
            for (iIndex = iStartKey; iIndex <= iEndKey; iIndex++)
            {
                // Write the line num to start the line
                m_writer.Write(iIndex + "     ");

                // ...First entries if exists...
                if (keyReferenceEntriesFirst == null || !keyReferenceEntriesFirst.ContainsKey(iIndex))
                {
                    int iPrintingUnit;

                    // A missing key writes one empty group per counted ink well: with 3 wells and
                    // the nine-value density group, key 7 gets 27 zeros after its number.
                    for (iPrintingUnit = 0; iPrintingUnit < iFirstTotalPrintingUnits; iPrintingUnit++)
                    {
                        m_writer.Write(emptyValues);
                    }
                }
                else
                {
                    // A present entry is written as stored; its width was fixed by whoever built
                    // the holder, not by the ink well count.
                    m_writer.Write(keyReferenceEntriesFirst[iIndex]);
                }

                // ...Reverse entries if exists
                if (job.IsPerfecting())
                {
                    // The second side is written only when the job reports perfecting;
                    // single-sided calls pass null and -1, and this branch is skipped for them.
                    if (keyReferenceEntriesSecond == null || !keyReferenceEntriesSecond.ContainsKey(iIndex))
                    {
                        int iPrintingUnit;

                        for (iPrintingUnit = 0; iPrintingUnit < iSecondTotalPrintingUnits; iPrintingUnit++)
                        {
                            m_writer.Write(emptyValues);
                        }
                    }
                    else
                    {
                        m_writer.Write(keyReferenceEntriesSecond[iIndex]);
                    }
                }

                // Row terminator, the same sequence used by the other lines of the file.
                m_writer.Write("\r\r\n");
            }
        }

        /// <summary>
        /// Same row layout as the density and Lab blocks, with four values per ink well and no
        /// Stock line.
        /// </summary>
        private void WriteLimits()
        {
            m_writer.Write("\r\r\n");
            m_writer.Write(PCSZ_LIMITS);

            // For each ink well (up to 4) that could be used, we get the density 
            // info out from that key number
            const string PSZ_EMPTYVALUES = "0.000  0.000  0.000  0.000  ";
            
            // Side order follows the same press type rule as the other per-key blocks, so columns
            // line up across sections.
            if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                IDictionary<int, string> backDataEntries = GetLimitsEntries(m_jobAndDensityInfoHolderBack);
                IDictionary<int, string> frontDataEntries = GetLimitsEntries(m_jobAndDensityInfoHolderFront);

                WriteValuesVsKeysToWriter(m_jobInfo, backDataEntries, frontDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);
            }
            else if (m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_PERFECTING
                || m_jobInfo.Press.GetPressType() == PressInterface.EPressType.PRESS_SUPER_PERFECTING)
            {
                IDictionary<int, string> frontDataEntries = GetLimitsEntries(m_jobAndDensityInfoHolderFront);
                IDictionary<int, string> backDataEntries = GetLimitsEntries(m_jobAndDensityInfoHolderBack);

                WriteValuesVsKeysToWriter(m_jobInfo, frontDataEntries, backDataEntries,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(true).NumberOfInkWellUsed,
                    ((JobPerfecting)m_jobInfo).GetInkWellsInterface(false).NumberOfInkWellUsed,
                    PSZ_EMPTYVALUES);
            }
            else
            {
                IDictionary<int, string> keyReferenceEntriesFirst = GetLimitsEntries(
                    ((JobAndDensityInfoHolder)m_jobAndDensityInfoHolderFront));
                WriteValuesVsKeysToWriter(m_jobInfo, keyReferenceEntriesFirst, null,
                    m_jobInfo.GetInkWellsInterface().NumberOfInkWellUsed, -1,
                    PSZ_EMPTYVALUES);
            }
        }

        /// <summary>
        /// Each test writes a file through MyFileWriterCLF using mocks and compares it byte for
        /// byte with a stored reference under UnitTestFiles, which must exist relative to the
        /// working directory.
        /// </summary>
        [TestFixture]
        public class FileWriterCLFTest
        {
            /// <summary>
            /// Set by a Write helper, read by assertFormattingAndData, then closed and deleted in
            /// TearDown.
            /// </summary>
            public string m_fileName;
            public FileStream m_stream;
            public FileWriterCLF m_writer;
            public DensityCollectorMapMock m_densitymap;

            [SetUp]
            public void SetUp()
            {
            }

            [TearDown]
            public void TearDown()
            {
                // The read stream is closed first so the later File.Delete is not blocked by an
                // open handle.
                try
                {
                    if (m_stream != null)
                    {
                        m_stream.Close();
                    }
                }
                finally
                {
                    try
                    {
                        // Reaches into the writer's private stream writer, which a nested class
                        // may access; Write has normally closed it already, and any exception,
                        // including a null writer after an early failure, is only logged.
                        m_writer.m_writer.Close();
                    }
                    catch (Exception E)
                    {
                        Console.WriteLine("Exception while closing writer:  " + E);
                    }
                    // The generated file is removed even when an assertion failed.
                    if (File.Exists(m_fileName))
                    {
                        File.Delete(m_fileName);
                    }
                }
            }

            [Test]
            public void testFormattingAndData_PerfectingJob()
            {
                // Reference file to compare with; the helper writes its output under a different
                // name.
                string pszTestCLFFile =  "UnitTestFiles\\TestCLFFormat_PerfectingJob.clf";
                WritePerfectingJob();
                assertFormattingAndData(pszTestCLFFile);
            }

            [Test]
            public void testFormattingAndData_PerfectingJob_TopOnly()
            {
                // Top-only case: the perfecting job gets a front holder and a null back holder.
                string pszTestCLFFile =  "UnitTestFiles\\TestCLFFormat_PerfectingJob_TopOnly.clf";
                WritePerfectingJob_TopOnly();
                assertFormattingAndData(pszTestCLFFile);
            }

            [Test]
            public void testFormattingAndData_PerfectingJob_BackOnly()
            {
                // Back-only case: the front holder is null, so keys and column lines for the front
                // come from the utility path.
                string pszTestCLFFile =  "UnitTestFiles\\TestCLFFormat_PerfectingJob_BackOnly.clf";
                WritePerfectingJob_BackOnly();
                assertFormattingAndData(pszTestCLFFile);
            }

            [Test]
            public void testFormattingAndData_NormalJob()
            {
                // Single-sided case using JobMock on a non-perfected press.
                string pszTestCLFFile =  "UnitTestFiles\\TestCLFFormat.clf";
                WriteNormalJob();

                assertFormattingAndData(pszTestCLFFile);
            }
   
            /// <summary>
            /// Builds one sheet with three zones: zone 1 holds two solid patches, zone 2 only empty
            /// segments, and zone 3 a gray solid and a paper patch, each measured from a flat
            /// 31-value spectrum.
            /// </summary>
            public Sheet GetTestSheet()
            {
                SheetMock currentSheet = new SheetMock(new DateTime(1969, 1, 1, 0, 0, 0));
                double[] daPatchInfo = new double[31];
                double[] daSpectrN11 = new double[31];
                double[] daSpectrN21 = new double[31];
                double[] daSpectrN31 = new double[31];
                double[] daSpectrN41 = new double[31];
                ColorBar.PatchMeasured patchInfo1;
                ColorBar.PatchMeasured patchInfo2;
                ColorBar.PatchMeasured patchInfo3;
                ColorBar.PatchMeasured patchInfo4;
                ColorBar.MeasuredColorBarSegment[] zone1;
                ColorBar.MeasuredColorBarSegment[] zone2;
                ColorBar.MeasuredColorBarSegment[] zone3;
                
                int i;
                // Each array is one constant, so each patch has a flat spectrum: 1 for the first
                // solid, 2 for the second, 3 for paper and 4 for the gray solid.
                for (i = 0; i < 31; i++)
                {
                    daSpectrN21[i] = 1;
                    daSpectrN31[i] = 2;
                    daSpectrN41[i] = 3;
                    daSpectrN11[i] = 4;
                    daPatchInfo[i] = 5;   
                }

                // The third argument is the shared 5 plus an offset, giving 5.5, 10.5, 15.6 and
                // 20.2 for the four patches.
                patchInfo1 = new ColorBar.PatchMeasured(ColorBar.Patch.CreateSolid(1, daPatchInfo[0], daPatchInfo[1], true, 1),
                   new ColorData(daSpectrN21, EIllumObs.D50_2, EDensityStatus.T), daPatchInfo[2] + 0.5, daPatchInfo[3], true, 1);
                patchInfo2 = new ColorBar.PatchMeasured(ColorBar.Patch.CreateSolid(1, daPatchInfo[0], daPatchInfo[1], true, 2),
                   new ColorData(daSpectrN31, EIllumObs.D50_2, EDensityStatus.T), daPatchInfo[2] + 5.5, daPatchInfo[3], true, 1);
                patchInfo3 = new ColorBar.PatchMeasured(ColorBar.Patch.CreatePaper(daPatchInfo[0], daPatchInfo[1], true, 3),
                   new ColorData(daSpectrN41, EIllumObs.D50_2, EDensityStatus.T), daPatchInfo[2] + 10.6, daPatchInfo[3], false, 3);
                patchInfo4 = new ColorBar.PatchMeasured(ColorBar.Patch.CreateGraySolid(1, 2, 3, daPatchInfo[0], daPatchInfo[1], true, 4),
                   new ColorData(daSpectrN11, EIllumObs.D50_2, EDensityStatus.T), daPatchInfo[2] + 15.2, daPatchInfo[3], false, 3);

                zone1 = new ColorBar.MeasuredColorBarSegment[2];
                zone2 = new ColorBar.MeasuredColorBarSegment[2];
                zone3 = new ColorBar.MeasuredColorBarSegment[2];

                // Every zone gets two empty segments before patches are added, so zone 2 keeps two
                // empty segments.
                for (i = 0; i < 2; i++)
                {
                    zone1[i] = new ColorBar.MeasuredColorBarSegment();
                    zone2[i] = new ColorBar.MeasuredColorBarSegment();
                    zone3[i] = new ColorBar.MeasuredColorBarSegment();
                }

                zone1[0].AddPatchMeasured(patchInfo1);
                zone1[1].AddPatchMeasured(patchInfo2);
                zone3[0].AddPatchMeasured(patchInfo4);
                zone3[1].AddPatchMeasured(patchInfo3); 

                currentSheet.AppendNewZone(1, zone1);
                currentSheet.AppendNewZone(2, zone2);
                currentSheet.AppendNewZone(3, zone3);

                return currentSheet;

            }

            /// <summary>
            /// Reads both streams one byte at a time; iErrorCount is the offset of the current
            /// pair, so a failing message names the first differing byte offset.
            /// </summary>
            private void assertFormattingAndData(string fileName)
            {
                FileStream iCheckFileReaderStream = null;
                
                try
                {
                    iCheckFileReaderStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                    int iCheckByteAsInt = iCheckFileReaderStream.ReadByte();
                    int iTestFileByteAsInt = m_stream.ReadByte();

                    int iErrorCount = 0;
                    while (iCheckByteAsInt != -1 && iTestFileByteAsInt != -1)
                    {
                        Assert.AreEqual(iCheckByteAsInt, iTestFileByteAsInt, "Error Location [" + iErrorCount + "]");
                        iCheckByteAsInt = iCheckFileReaderStream.ReadByte();
                        iTestFileByteAsInt = m_stream.ReadByte();
                        iErrorCount++;
                    }
                    // After the loop at least one stream has ended; these checks tell whether the
                    // generated file is shorter or longer than the reference.
                    Assert.AreEqual(-1, iCheckByteAsInt, "Generated File does not have enough bytes");
                    Assert.AreEqual(-1, iTestFileByteAsInt, "Generated File has too many bytes");
                }
                finally
                {
                    if (iCheckFileReaderStream != null)
                    {
                        iCheckFileReaderStream.Close();
                    }
                }
            }

            private void WriteNormalJob()
            {
                m_fileName = "UnitTestFiles\\FormatTest_Normaljob.clf";
                JobMock jobMock = new JobMock();
                m_densitymap = new DensityCollectorMapMock();
                SheetsModelMock sModel = new SheetsModelMock(GetTestSheet());
                jobMock.m_sheetsModel = sModel;
                jobMock.SetTarTolsWrapper(new TarTolsWrapperMock());
                ATSIICore.Inks.InkWellsInterface inkWells = jobMock.GetInkWellsInterface();
                // Adds a solid target for each ink found in the 16 wells from StartLocation; wells
                // without an ink return null and are skipped.
                for (int i = inkWells.StartLocation; i < inkWells.StartLocation + 16; i++)
                {
                    ATSIICore.Inks.Ink ink = inkWells.GetInk(i);
                    if(ink != null)
                    {
                        jobMock.GetTargetColorMap().Add(new TPatchSignature(EPatchType.SOLID, i, -1, -1, 100, -1, -1),
                            TargetColor.CreateSolid(ink.GetColorName(), ink.GetColorGroupName(), ink.GetInkColor()));
                    }
                }
                

                var fileWriterCLFUtility = new FileWriterCLFUtility();
                // Only a front holder is built; Write gets null for the back with continuous
                // perfecting off.
                JobAndDensityInfoHolder jobAndDensityInformationHolderFront = new JobAndDensityInfoHolder(jobMock, m_densitymap,
                    fileWriterCLFUtility.GetStartingColumnNumberPerSide(jobMock, true), true);

                m_writer = new MyFileWriterCLF(fileWriterCLFUtility);
                m_writer.Write(m_fileName, jobMock, jobAndDensityInformationHolderFront, null, false);
                // Opened after Write has closed the file, for reading in assertFormattingAndData.
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read);
            }

            private void WritePerfectingJob()
            {
                m_fileName = "UnitTestFiles\\FormatTest_PerfectingJob.clf";
                JobPerfectingMock jobMock = new JobPerfectingMock(new InkWellsMock(), new InkWellsMockBack());
                m_densitymap = new DensityCollectorMapMock();
                SheetsModelMock sModel = new SheetsModelMock(GetTestSheet());
                jobMock.m_sheetsModel = sModel;
                jobMock.SetTarTolsWrapper(new TarTolsWrapperMock());
                // Targets come only from the front ink wells in all three perfecting helpers.
                ATSIICore.Inks.InkWellsInterface inkWells = jobMock.GetInkWellsInterface(true);
                for (int i = inkWells.StartLocation; i < inkWells.StartLocation + 16; i++)
                {
                    ATSIICore.Inks.Ink ink = inkWells.GetInk(i);
                    if (ink != null)
                    {
                        jobMock.GetTargetColorMap().Add(new TPatchSignature(EPatchType.SOLID, i, -1, -1, 100, -1, -1),
                            TargetColor.CreateSolid(ink.GetColorName(), ink.GetColorGroupName(), ink.GetInkColor()));
                    }
                }
                
                var fileWriterCLFUtility = new FileWriterCLFUtility();
                JobAndDensityInfoHolder jobAndDensityInformationHolderFront = new JobAndDensityInfoHolder(jobMock, m_densitymap,
                    fileWriterCLFUtility.GetStartingColumnNumberPerSide(jobMock, true), true);

                // The sheet side is switched to back before the back holder is built, so that
                // holder is built with the job on its back side.
                jobMock.SetSheetToBack();
                JobAndDensityInfoHolder jobAndDensityInformationHolderBack = new JobAndDensityInfoHolder(jobMock, m_densitymap,
                    fileWriterCLFUtility.GetStartingColumnNumberPerSide(jobMock, false), false);

                // Both holders are passed, so every per-key block writes front then back data for
                // each row.
                m_writer = new MyFileWriterCLF(fileWriterCLFUtility);
                m_writer.Write(m_fileName, jobMock, jobAndDensityInformationHolderFront, jobAndDensityInformationHolderBack, false);
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read);
            }

            private void WritePerfectingJob_TopOnly()
            {
                m_fileName = "UnitTestFiles\\FormatTest_PerfectingJob_TopOnly.clf";
                JobPerfectingMock jobMock = new JobPerfectingMock(new InkWellsMock(), new InkWellsMockBack());
                m_densitymap = new DensityCollectorMapMock();
                SheetsModelMock sModel = new SheetsModelMock(GetTestSheet());
                jobMock.m_sheetsModel = sModel;
                jobMock.SetTarTolsWrapper(new TarTolsWrapperMock());
                ATSIICore.Inks.InkWellsInterface inkWells = jobMock.GetInkWellsInterface(true);
                for (int i = inkWells.StartLocation; i < inkWells.StartLocation + 16; i++)
                {
                    ATSIICore.Inks.Ink ink = inkWells.GetInk(i);
                    if (ink != null)
                    {
                        jobMock.GetTargetColorMap().Add(new TPatchSignature(EPatchType.SOLID, i, -1, -1, 100, -1, -1),
                            TargetColor.CreateSolid(ink.GetColorName(), ink.GetColorGroupName(), ink.GetInkColor()));
                    }
                }
                
                var fileWriterCLFUtility = new FileWriterCLFUtility();
                JobAndDensityInfoHolder jobAndDensityInformationHolderFront = new JobAndDensityInfoHolder(jobMock, m_densitymap,
                    fileWriterCLFUtility.GetStartingColumnNumberPerSide(jobMock, true), true);
                
                m_writer = new MyFileWriterCLF(fileWriterCLFUtility);
                m_writer.Write(m_fileName, jobMock, jobAndDensityInformationHolderFront, null, false);
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read);
            }

            private void WritePerfectingJob_BackOnly()
            {
                m_fileName = "UnitTestFiles\\FormatTest_PerfectingJob_BackOnly.clf";
                JobPerfectingMock jobMock = new JobPerfectingMock(new InkWellsMock(), new InkWellsMockBack());
                m_densitymap = new DensityCollectorMapMock();
                SheetsModelMock sModel = new SheetsModelMock(GetTestSheet());
                jobMock.m_sheetsModel = sModel;
                jobMock.SetTarTolsWrapper(new TarTolsWrapperMock());
                ATSIICore.Inks.InkWellsInterface inkWells = jobMock.GetInkWellsInterface(true);
                for (int i = inkWells.StartLocation; i < inkWells.StartLocation + 16; i++)
                {
                    ATSIICore.Inks.Ink ink = inkWells.GetInk(i);
                    if (ink != null)
                    {
                        jobMock.GetTargetColorMap().Add(new TPatchSignature(EPatchType.SOLID, i, -1, -1, 100, -1, -1),
                            TargetColor.CreateSolid(ink.GetColorName(), ink.GetColorGroupName(), ink.GetInkColor()));
                    }
                }

                var fileWriterCLFUtility = new FileWriterCLFUtility();
                 // Switched to back before the only holder is built, matching the back-holder step
                 // of the two-sided helper.
                 jobMock.SetSheetToBack();
                JobAndDensityInfoHolder jobAndDensityInformationHolderBack = new JobAndDensityInfoHolder(jobMock, m_densitymap,
                    fileWriterCLFUtility.GetStartingColumnNumberPerSide(jobMock, false), false);

                m_writer = new MyFileWriterCLF(fileWriterCLFUtility);
                m_writer.Write(m_fileName, jobMock, null, jobAndDensityInformationHolderBack, false);
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read);
            }

            /// <summary>
            /// Gives a value only for ink 1 at zone 1, the nine values 1 to 9; every other ink and
            /// zone reports no value.
            /// </summary>
            public class MyDensityCollectorMock : DensityCollector
            {
                private readonly int m_iInk;

                public MyDensityCollectorMock(int iInk)
                {
                    m_iInk = iInk;
                }


                /// <summary>
                /// Always reports C; assignments are ignored.
                /// </summary>
                public override EDensityResponse DominantResponse
                {
                    get
                    {
                        return EDensityResponse.C;
                    }
                    set
                    {
                    }
                }


                public override DENSITYSTRUCT GetValue(int iZoneNumber)
                {
                    if (m_iInk == 1 && iZoneNumber == 1)
                    {
                        return new DENSITYSTRUCT(1, 2, 3, 4, 5, 6, 7, 8, 9);
                    }
                    // Other cases fall back to the base class, while HasValue reports false for
                    // them.
                    return base.GetValue(iZoneNumber);
                }

                public override bool HasValue(int iZoneNumber)
                {
                    if (m_iInk == 1 && iZoneNumber == 1)
                    {
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Every lookup succeeds and returns a fresh collector keyed by the signature's
            /// IInkWell1, so only signatures for ink well 1 carry data.
            /// </summary>
            public class DensityCollectorMapMock : DensityCollectorMap
            {
                public override DensityCollector this[TPatchSignature key]
                {
                    get
                    {
                        return new MyDensityCollectorMock(key.IInkWell1);
                    }
                    set
                    {
                    }
                }

                public override bool ContainsKey(TPatchSignature key)
                {
                    return true;
                }

                public override bool HasAnyCollectedDensities()
                {
                    return true;
                }
            }

            /// <summary>
            /// Pins both clocks one second past the origin used in WriteOrigin, so the DateTime
            /// line is always 1 and the time comment does not change between runs.
            /// </summary>
            public class MyFileWriterCLF : FileWriterCLF
            {
                public MyFileWriterCLF(FileWriterCLFUtility fileWriterCLFUtility)
                    : base(fileWriterCLFUtility)
                {
                }

                protected override DateTime GetDateTimeNow()
                {
                    return new DateTime(1970, 1, 1, 0, 0, 1);
                }

                protected override DateTime GetDateTimeUtcNow()
                {
                    return new DateTime(1970, 1, 1, 0, 0, 1);
                }
            }

            /// <summary>
            /// Single-sided job on a PRESS_NONPERFECTED press with InkWellsMock wells; the sheets
            /// model comes through a public field set by the test.
            /// </summary>
            public class JobMock : Job
            {
                public SheetsModel m_sheetsModel;
                public bool m_DensityOnlyJob;

                public JobMock()
                    :this(new InkWellsMock())
                {
                }

                private JobMock(ATSIICore.Inks.InkWellsInterface inkWells)
                    : base(0, "JobMock", new AttributeTrackerMock(), inkWells,
                        PressInterface.PressFactory.Create("Belrero", "comment",
                        PressInterface.EPressType.PRESS_NONPERFECTED, 16, 30.75, 66.5, 32, true, false, -1), 
                        279.0, EDensityStatus.T, EIllumObs.D65_10, EDeltaECalculation.CMC, false, true, true, new ColorBarDefinitionWithAllTypePatchMock(), null,
                        new InkWellKeyStatusTracker(32, inkWells),
                        TargetColor.CreatePaper("DefaultPaper", "SomeLib", new ColorData(new double[]{35.06, 62.80, 91.99, 104.89, 105.84, 102.00, 97.88, 95.03, 92.88,91.96, 91.24, 90.63, 90.12, 89.64, 88.79, 88.94, 89.48, 89.57, 89.52, 89.69, 89.93, 90.10, 90.30, 90.65, 91.05, 91.42, 91.76, 92.07, 92.35, 92.64, 92.92}, EIllumObs.D50_2, EDensityStatus.T), EDensityResponse.Y),
                        2.0, 1.0, 2.0, 1.0, 2.0, 1.0, EVerbalColorType.LCH, 1.0, null, new Dictionary<TPatchSignature, TargetColor>(), 0,
                        new TargetTolerance.ToleranceFactor(1.0), null, null, null, false, false, EStandardType.NONE, 
                        true, true, 
                        new ATS2IniFile(new TestingINIFileFactory()))
                {
                    // Set after the base constructor: T density status, density as home view
                    // attribute, no minus paper (Mode=absolute) and a fixed job name.
                    m_densityStatus = EDensityStatus.T;
                    m_homeViewAttributeType = EAttributeType.ATTRIBUTE_DENSITY;
                    m_bMinusPaper = false;
                    m_strJobName = "JobName";
                }

                /// <summary>
                /// Returns whatever the test assigned, a SheetsModelMock holding GetTestSheet's
                /// sheet.
                /// </summary>
                public override SheetsModel GetSheetsModelVisitor()
                {
                    return m_sheetsModel;
                }

                /// <summary>
                /// Backed by a public field left false unless a test sets it.
                /// </summary>
                public override Boolean DensityOnlyJob
                {
                    get { return m_DensityOnlyJob; }
                }
            }

            /// <summary>
            /// Perfecting job with separate front and back ink wells on a PRESS_PERFECTING press,
            /// so the writer takes its front-then-back branches.
            /// </summary>
            public class JobPerfectingMock : JobPerfecting
            {
                public SheetsModel m_sheetsModel;

                public JobPerfectingMock(ATSIICore.Inks.InkWellsInterface inkWellsFront, ATSIICore.Inks.InkWellsInterface inkWellsBack)
                    : base(187, "JobPerfectingMock", new AttributeTrackerMock(), inkWellsFront, inkWellsBack,
                    (PressInterface.PressSuperPerfected)PressInterface.PressFactory.Create("Press", "", PressInterface.EPressType.PRESS_PERFECTING, 5, 30.0, 60.0, 30,
                    true, true, 3),
                    279.0, EDensityStatus.A, EIllumObs.D50_2, EDeltaECalculation.CMC, true, true, true,
                    new ColorBarDefinition("FrontBottom", EColorbarType.NormalBar, "", 5, 5, new ColorBarSegment(), new ApplicationOptionsMock()),
                        new ColorBarDefinition("BackBottom", EColorbarType.NormalBar, "", 5, 5, new ColorBarSegment(), new ApplicationOptionsMock()),
                        new ColorBarDefinition("FrontTop", EColorbarType.NormalBar, "", 5, 5, new ColorBarSegment(), new ApplicationOptionsMock()),
                        new ColorBarDefinition("BackTop", EColorbarType.NormalBar, "", 5, 5, new ColorBarSegment(), new ApplicationOptionsMock()),
                        new InkWellKeyStatusTracker(30, inkWellsFront), new InkWellKeyStatusTracker(30, inkWellsBack),
                        TargetColor.CreatePaper("Front", "Default", ATSIIConstants.GetDefaultPaperColorData(EIllumObs.D65_10, EDensityStatus.T)),
                        TargetColor.CreatePaper("Back", "Default", ATSIIConstants.GetDefaultPaperColorData(EIllumObs.D65_10, EDensityStatus.T)),
                        3.0, 2.0, 4.0, 1.0, 5.0, 4.0, EVerbalColorType.LCH, 1.0, new PressSheet(), new Dictionary<TPatchSignature, TargetColor>(), new Dictionary<TPatchSignature, TargetColor>(), 
                        1, 2, new TargetTolerance.ToleranceFactor(1.0), new TargetTolerance.ToleranceFactor(1.0), null, null, null, false, false, EStandardType.NONE, EStandardType.NONE, 
                        true, true,
                        new ATS2IniFile(new TestingINIFileFactory()))
                {
                }

                public override SheetsModel GetSheetsModelVisitor()
                {
                    return m_sheetsModel;
                }
            }

            /// <summary>
            /// Answers every tolerance lookup with the same TarTol and reports that every tolerance
            /// exists.
            /// </summary>
            public class TarTolsWrapperMock : TarTolsWrapper
            {
                public TarTolsWrapperMock()
                    : base(new JobSheetSideMock(), new TarTolFactory(new TargetTolerance.ToleranceFactor(1), null, new RetargetContext()) , new JobInkWellsTrackerMock())
                {
                }


                protected override TarTol GetTarTol(TarTolKey tarTolKey)
                {
                    return new TarTol(1, 0.2, 0.5, new OKSheetState(new JobSheetSideMock()));
                }

                protected override TarTol GetTarTol(TarTolKey tarTolKey, Hashtable tarTolMap)
                {
                    // The map argument is ignored; lookup goes through the single-key overload.
                    return GetTarTol(tarTolKey);
                }

                public override bool HasTarTol(string strUniqueName, EAttributeType eAttributeTraitType)
                {
                    return true;
                }

                public override bool HasTarTol(string strUniqueName, EAttributeType eAttributeTraitType, bool bFront)
                {
                    return true;
                }
            }

            /// <summary>
            /// Always on the back side and never perfecting; toggling has no effect.
            /// </summary>
            public class JobSheetSideMock : IJobSheetSide, ICurrentJobSheetSide
            {
                public bool IsSheetFront()
                {
                    return false;
                }

                public void ToggleSheetFrontBack()
                {
                }

                public bool IsPerfecting()
                {
                    return false;
                }
            }

            /// <summary>
            /// Every member throws, so a test fails at once if code under test calls one.
            /// </summary>
            public class JobInkWellsTrackerMock : IJobInkWellsTracker
            {
                public ATSIICore.Inks.InkWellsInterface GetInkWellsInterface()
                {
                    throw new NotImplementedException();
                }

                public void SetInkWellsInterface(ATSIICore.Inks.InkWellsInterface newInkWells)
                {
                    throw new NotImplementedException();
                }

                public InkWellKeyStatusTracker GetInkWellKeyStatusTracker()
                {
                    throw new NotImplementedException();
                }
            }        

            /// <summary>
            /// One element; GetElement ignores its index and returns the same sheet.
            /// </summary>
            public class SheetsModelMock : SheetsModel
            {
                private readonly Sheet m_sheet;
                public SheetsModelMock(Sheet sh)
                    : base(new JobSheetSideMock(), null)
                {
                    m_sheet = sh;
                }
                public override object GetElement(int iIndexElement)
                {
                    return m_sheet;
                }

                public override int GetNumOfElement()
                {
                    return 1;
                }
            }

            /// <summary>
            /// Creation time fixed by the constructor; the parameterless form uses the current
            /// time.
            /// </summary>
            public class SheetMock : Sheet
            {
                public DateTime m_date;

                public SheetMock()
                    : this(DateTime.Now)
                {
                }

                public SheetMock(DateTime date)
                {
                    m_date = date;
                }

                public override DateTime CreationTime
                {
                    get
                    {
                        return m_date;
                    }
                }
            }

            /// <summary>
            /// Front ink wells holding three inks, filled with indices 1, 2 and 3 from fixed
            /// spectral data.
            /// </summary>
            public class InkWellsMock : ATSIICore.Inks.InkWellsInterface
            {
                public InkWellsMock()
                    : base(1, 3)
                {
                   FillInk( new ATSIICore.Inks.Ink("Yellow", "Mock Color Library", EDensityResponse.Y,
                        new ColorData(new double[] { 3.63, 3.34, 3.33, 3.46, 3.73, 4.65, 5.56, 8.74, 13.44, 27.42, 48.03, 63.89, 73.97, 77.26, 77.08, 76.58, 76.15, 76.47, 76.99, 77.32, 77.71, 78.41, 78.98, 78.88, 78.66, 78.70, 78.98, 79.76, 80.57, 80.99, 81.14 }, EIllumObs.D50_2, EDensityStatus.T), EStandardType.NONE), 1);

                   FillInk( new ATSIICore.Inks.Ink("Magenta", "Mock Color Library", EDensityResponse.M,
                       new ColorData(new double[] { 21.44, 28.24, 33.52, 33.63, 30.99, 24.85, 21.43, 16.39, 12.89, 10.5, 8.43, 6.34, 4.85, 4.56 , 4.57, 4.14, 4.59, 7.07, 13.45, 28.17, 44.69, 57.83, 67.86, 72.37, 74.21, 75.34, 75.96, 77.17, 78.27, 78.93, 79.26 }, EIllumObs.D50_2, EDensityStatus.T), EStandardType.NONE), 2);

                   FillInk( new ATSIICore.Inks.Ink("Cyan", "Mock Color Library", EDensityResponse.C,
                       new ColorData(new double[] { 24.70, 35.45, 45.69, 55.35, 60.93, 65.60, 66.16, 66.61, 65.27, 64.66, 61.21, 56.48, 50.04, 41.48, 32.46, 23.87, 16.70, 12.84, 10.66, 9.11, 8.24, 7.77, 7.65, 7.71, 8.05, 8.90, 9.70, 9.91, 9.75, 9.29, 8.50 }, EIllumObs.D50_2, EDensityStatus.T), EStandardType.NONE), 3);
                }
            }

            /// <summary>
            /// Back ink wells holding two inks, filled with indices 4 and 5.
            /// </summary>
            public class InkWellsMockBack : ATSIICore.Inks.InkWellsInterface
            {
                public InkWellsMockBack()
                    : base(4, 3)
                {
                    FillInk(new ATSIICore.Inks.Ink("Magenta_Back", "Mock Color Library", EDensityResponse.M,
                       new ColorData(new double[] { 21.44, 28.24, 33.52, 33.63, 30.99, 24.85, 21.43, 16.39, 12.89, 10.50, 8.43, 6.34, 4.85, 4.56 , 4.57, 4.14, 4.59, 7.07, 13.45, 28.17, 44.69, 57.83, 67.86, 72.37, 74.21, 75.34, 75.96, 77.17, 78.27, 78.93, 79.26 }, EIllumObs.D50_2, EDensityStatus.T), EStandardType.NONE), 4);

                   FillInk(new ATSIICore.Inks.Ink("Cyan_Back", "Mock Color Library", EDensityResponse.C,
                       new ColorData(new double[] { 24.70, 35.45, 45.69, 55.35, 60.93, 65.60, 66.16, 66.61, 65.27, 64.66, 61.21, 56.48, 50.04, 41.48, 32.46, 23.87, 16.70, 12.84, 10.66, 9.11, 8.24, 7.77, 7.65, 7.71, 8.05, 8.90, 9.70, 9.91, 9.75, 9.29, 8.50 }, EIllumObs.D50_2, EDensityStatus.T), EStandardType.NONE), 5);
                }
            }

            /// <summary>
            /// Colour bar with nine patches of mixed kinds: solids, tints, an overprint, an unused
            /// slot, paper and two gray tints, with last arguments 0 to 8.
            /// </summary>
            public class ColorBarDefinitionWithAllTypePatchMock : ColorBarDefinition
            {
                public ColorBarDefinitionWithAllTypePatchMock()
                {
                    AddPatch(Patch.CreateSolid(1, 4, 5, true, 0));
                    AddPatch(Patch.CreateSolid(2, 4, 5, true, 1));
                    AddPatch(Patch.CreateTint(1, 50, 4, 5, true, 2));
                    AddPatch(Patch.CreateOverPrint(1, 2, 4, 5, true, 3));
                    AddPatch(Patch.CreateTint(2, 50, 4, 5, true, 4));
                    AddPatch(Patch.CreateNotUsed(4, 5, 5));
                    AddPatch(Patch.CreatePaper(4, 5, true, 6));
                    AddPatch(Patch.CreateGrayTint(1,2,3,100,100,100, 4, 5, true, 7));
                    AddPatch(Patch.CreateGrayTint(1,2,3,50,50,50, 4, 5, true, 8));
                }
            }

        }
    }
}
