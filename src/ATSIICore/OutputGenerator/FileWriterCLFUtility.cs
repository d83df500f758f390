using System;
using System.Collections;
using System.IO;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility.Calculators;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using PressInterface;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// What the CLF writer and the visitor ask of a job: its file name, sheets, printing units
    /// and column numbers per side.
    /// </summary>
    public class FileWriterCLFUtility
    {
        /// <summary>
        /// The CLF table values have three decimals.
        /// </summary>
        public const int NUMBER_SIGNIFICANT_DIGITS = 3;

        public void ConvertDensitiesToCorrectNumberOfSigDigits(ref DENSITYSTRUCT density)
        {
            density.v = MathEx.Round(density.v, NUMBER_SIGNIFICANT_DIGITS);
            density.c = MathEx.Round(density.c, NUMBER_SIGNIFICANT_DIGITS);
            density.m = MathEx.Round(density.m, NUMBER_SIGNIFICANT_DIGITS);
            density.y = MathEx.Round(density.y, NUMBER_SIGNIFICANT_DIGITS);
            density.r = MathEx.Round(density.r, NUMBER_SIGNIFICANT_DIGITS);
            density.g = MathEx.Round(density.g, NUMBER_SIGNIFICANT_DIGITS);
            density.b = MathEx.Round(density.b, NUMBER_SIGNIFICANT_DIGITS);
            density.h1 = MathEx.Round(density.h1, NUMBER_SIGNIFICANT_DIGITS);
            density.h2 = MathEx.Round(density.h2, NUMBER_SIGNIFICANT_DIGITS);
        }

        /// <summary>
        /// The CLF file named in the settings; where that names a folder, project_jobname.clf in
        /// it.
        /// </summary>
        public virtual string GetClfFilename(Job job, IPostScanOptions postScanOptions)
        {
            string strFileName = postScanOptions.GetCLFFileName();
            if (Directory.Exists(strFileName))
            {
                strFileName = Path.Combine(strFileName,
                    AlraLio.IO.File.ConvertToValidFilename(job.Project + "_" + job.GetJobName() + ".clf"));
            }
            return strFileName;
        }

        /// <summary>
        /// One line per printing unit of the side, numbered on from the column before
        /// iStartingColumnNumber (column 0 is the key number). A perfecting side names its side.
        /// </summary>
        public ArrayList GetColumnInformationForSide(Job job, InkWellsInterface inkWells, int iNumberOfUnits,
            bool bIsPerfecting, int iStartingColumnNumber)
        {
            ArrayList alLines = new ArrayList();
            for (int i = 0; i < iNumberOfUnits; i++)
            {
                int iInkWell = inkWells.StartLocation + i;
                Ink ink = inkWells.GetInk(iInkWell);
                string strLine = "Column" + (iStartingColumnNumber + i + 1) + " = Unit " + iInkWell;
                if (bIsPerfecting)
                {
                    strLine += (iInkWell < ((JobPerfecting)job).GetInkWellsInterface(false).StartLocation) ? " Top" : " Bottom";
                }
                strLine += " " + (ink != null ? ink.GetColorName() : "None") + "\r\r\n";
                alLines.Add(strLine);
            }
            return alLines;
        }

        public virtual int GetNumberOfSheets(Job job)
        {
            return job.GetSheetsModelVisitor().GetNumOfElement();
        }

        /// <summary>
        /// The latest sheet.
        /// </summary>
        public Sheet GetSheetData(Job job)
        {
            return (Sheet)job.GetSheetsModelVisitor().GetElement(GetNumberOfSheets(job) - 1);
        }

        /// <summary>
        /// The front's columns start at 1, after the key number; the back's after the front's.
        /// </summary>
        public virtual int GetStartingColumnNumberPerSide(Job job, bool bFront)
        {
            if (bFront)
            {
                return 1;
            }
            return 1 + NumberPrintingUnitsPerSide(job.Press, true);
        }

        /// <summary>
        /// Keeps the file that is about to be overwritten as name_bak.ext.
        /// </summary>
        public virtual void MakeACopyOfFileIfItExists(string strFilePathAndName, string strExtension)
        {
            if (File.Exists(strFilePathAndName))
            {
                string strBase = strFilePathAndName.EndsWith(strExtension, StringComparison.OrdinalIgnoreCase)
                    ? strFilePathAndName.Substring(0, strFilePathAndName.Length - strExtension.Length)
                    : strFilePathAndName;
                File.Copy(strFilePathAndName, strBase + "_bak" + strExtension, true);
            }
        }

        /// <summary>
        /// A perfecting press prints its first GetPerfectingUnit() units on the front, the rest on
        /// the back; any other press prints all its units on the front.
        /// </summary>
        public int NumberPrintingUnitsPerSide(IPress press, bool bFront)
        {
            PressSuperPerfected perfected = press as PressSuperPerfected;
            if (perfected == null)
            {
                return bFront ? press.GetInkUnits() : 0;
            }
            return bFront ? perfected.GetPerfectingUnit() : press.GetInkUnits() - perfected.GetPerfectingUnit();
        }
    }
}
