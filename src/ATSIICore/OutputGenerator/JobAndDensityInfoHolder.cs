using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Utility.Calculators;
using ATSIICore.Density;
using ATSIICore.Inks;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ATSIICore.Targets;
using ATSIICore.TargetTolerance;
using ColorBar;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// What the CLF file says about one sheet side, worked out when it is made: a unit line and a
    /// column per printing unit of the side (its ink wells in use), and per key of the latest
    /// sheet's printed zones the measured and reference densities and Lab of each unit's solid and
    /// its density limits. A row holds, per unit, values of three decimals each followed by two
    /// spaces: nine densities (v c m y r g b h1 h2), three Lab values or four limits (action min,
    /// action max, control min, control max).
    /// </summary>
    public class JobAndDensityInfoHolder
    {
        private const string VALUE_SEPARATOR = "  ";
        private const string LINE_END = "\r\r\n";

        private readonly ArrayList m_alUnitColorLines = new ArrayList();
        private readonly ArrayList m_alColumnIdLines = new ArrayList();
        private readonly Dictionary<int, string> m_densityKeyActualEntries = new Dictionary<int, string>();
        private readonly Dictionary<int, string> m_densityKeyReferenceEntries = new Dictionary<int, string>();
        private readonly Dictionary<int, string> m_labKeyActualEntries = new Dictionary<int, string>();
        private readonly Dictionary<int, string> m_labKeyReferenceEntries = new Dictionary<int, string>();
        private readonly Dictionary<int, string> m_limitsEntries = new Dictionary<int, string>();
        /// <summary>
        /// The empty constructor and a job with no sheets leave the keys at 1 and 0, so a loop from
        /// the first key to the last runs no times.
        /// </summary>
        private readonly int m_iFirstKey = 1;
        private readonly int m_iLastKey;

        /// <summary>
        /// A side with no units and no keys.
        /// </summary>
        public JobAndDensityInfoHolder()
        {
        }

        /// <param name="iStartingColumnNumber">The column of the side's first unit.</param>
        public JobAndDensityInfoHolder(Job job, IDensityCollectorHolder densityCollectorHolder, int iStartingColumnNumber, bool bFront)
        {
            FileWriterCLFUtility utility = new FileWriterCLFUtility();
            JobPerfecting jobPerfecting = job as JobPerfecting;
            InkWellsInterface inkWells = jobPerfecting != null ? jobPerfecting.GetInkWellsInterface(bFront) : job.GetInkWellsInterface();
            Dictionary<TPatchSignature, TargetColor> targetColorMap = jobPerfecting != null
                ? jobPerfecting.GetTargetColorMap(bFront) : job.GetTargetColorMap();

            int iUnits = inkWells.NumberOfInkWellUsed;
            m_alColumnIdLines = utility.GetColumnInformationForSide(job, inkWells, iUnits, job.IsPerfecting(), iStartingColumnNumber - 1);
            // Units are the wells StartLocation onward: with StartLocation 5 and 4 wells in use,
            // the lines are Unit5 to Unit8.
            for (int iUnit = 0; iUnit < iUnits; iUnit++)
            {
                Ink ink = inkWells.GetInk(inkWells.StartLocation + iUnit);
                // A well with no ink is still listed, named "None", so every unit keeps its
                // column.
                m_alUnitColorLines.Add("Unit" + (inkWells.StartLocation + iUnit) + "=" + (ink != null ? ink.GetColorName() : "None") + LINE_END);
            }

            // With no sheets, only the unit and column lines are filled; every key dictionary
            // stays empty.
            if (utility.GetNumberOfSheets(job) == 0)
            {
                return;
            }
            Sheet sheet = utility.GetSheetData(job);
            m_iFirstKey = sheet.GetMinPrintedZone();
            m_iLastKey = sheet.GetMaxPrintedZone();
            TarTolsWrapper tarTolsWrapper = job.GetTarTolsWrapper();

            for (int iKey = m_iFirstKey; iKey <= m_iLastKey; iKey++)
            {
                StringBuilder sbDensityActual = new StringBuilder();
                StringBuilder sbDensityReference = new StringBuilder();
                StringBuilder sbLabActual = new StringBuilder();
                StringBuilder sbLabReference = new StringBuilder();
                StringBuilder sbLimits = new StringBuilder();
                // A key gets an actual-density or actual-Lab entry only if at least one unit of
                // that key was measured. Reference and limit entries exist for every key in the
                // range.
                bool bDensityMeasured = false;
                bool bLabMeasured = false;
                for (int iUnit = 0; iUnit < iUnits; iUnit++)
                {
                    Ink ink = inkWells.GetInk(inkWells.StartLocation + iUnit);
                    // Patch signatures count the side's wells from 1.
                    TPatchSignature tps = new TPatchSignature(EPatchType.SOLID, iUnit + 1, -1, -1, 100, -1, -1);

                    // An unmeasured unit writes zeros rather than nothing, so later units stay in
                    // their own columns.
                    DENSITYSTRUCT density = new DENSITYSTRUCT();
                    if (ink != null && densityCollectorHolder.ContainsKey(tps) && densityCollectorHolder[tps].HasValue(iKey))
                    {
                        density = densityCollectorHolder[tps].GetValue(iKey);
                        bDensityMeasured = true;
                    }
                    AppendDensities(sbDensityActual, utility, density);

                    CIELABCOORD lab = new CIELABCOORD();
                    PatchMeasured patch = ink != null ? FindPatch(sheet.GetZone(iKey), tps) : null;
                    // A sheet measured or stored for density only has no Lab (DBSheetsDataSource stores none then).
                    if (patch != null && patch.MeasuredColorData.IsLabAvailable())
                    {
                        lab = patch.MeasuredColorData.GetLab();
                        bLabMeasured = true;
                    }
                    AppendValues(sbLabActual, lab.L, lab.a, lab.b);

                    DENSITYSTRUCT referenceDensity = new DENSITYSTRUCT();
                    CIELABCOORD referenceLab = new CIELABCOORD();
                    // Without a density target/tolerance for the ink, its four limits are written
                    // as zeros.
                    double[] darrLimits = new double[4];
                    if (ink != null && tarTolsWrapper != null && tarTolsWrapper.HasTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_DENSITY))
                    {
                        TarTol tarTol = tarTolsWrapper.GetTarTol(ink.InkUniqueName, EAttributeType.ATTRIBUTE_DENSITY);
                        // Only the channel of the ink's response gets the key's target; the other
                        // eight densities stay zero.
                        SetChannel(ref referenceDensity, ink.DensityResponse, tarTol.GetTarget(iKey));
                        darrLimits = new double[] { tarTol.ActionToleranceMin, tarTol.ActionToleranceMax,
                            tarTol.ControlToleranceMin, tarTol.ControlToleranceMax };
                    }
                    if (ink != null && targetColorMap.ContainsKey(tps))
                    {
                        referenceLab = targetColorMap[tps].ColorData.GetLab();
                    }
                    AppendDensities(sbDensityReference, utility, referenceDensity);
                    AppendValues(sbLabReference, referenceLab.L, referenceLab.a, referenceLab.b);
                    AppendValues(sbLimits, darrLimits);
                }

                if (bDensityMeasured)
                {
                    // Each key is visited once, so Add never meets a duplicate.
                    m_densityKeyActualEntries.Add(iKey, sbDensityActual.ToString());
                }
                if (bLabMeasured)
                {
                    m_labKeyActualEntries.Add(iKey, sbLabActual.ToString());
                }
                m_densityKeyReferenceEntries.Add(iKey, sbDensityReference.ToString());
                m_labKeyReferenceEntries.Add(iKey, sbLabReference.ToString());
                m_limitsEntries.Add(iKey, sbLimits.ToString());
            }
        }

        /// <summary>
        /// Returns the first matching patch, in segment order, or null. A null zone or null segment
        /// is passed over.
        /// </summary>
        private static PatchMeasured FindPatch(MeasuredColorBarSegment[] zone, TPatchSignature tps)
        {
            if (zone == null)
            {
                return null;
            }
            foreach (MeasuredColorBarSegment segment in zone)
            {
                for (int i = 0; segment != null && i < segment.Count; i++)
                {
                    if (segment[i].GetTPatchSignature().Equals(tps))
                    {
                        return segment[i];
                    }
                }
            }
            return null;
        }

        private static void SetChannel(ref DENSITYSTRUCT density, EDensityResponse response, double dValue)
        {
            switch (response)
            {
                case EDensityResponse.CYAN:
                    density.c = dValue;
                    break;
                case EDensityResponse.MAGENTA:
                    density.m = dValue;
                    break;
                case EDensityResponse.YELLOW:
                    density.y = dValue;
                    break;
                // Any response other than cyan, magenta or yellow sets the visual channel.
                default:
                    density.v = dValue;
                    break;
            }
        }

        private static void AppendDensities(StringBuilder sb, FileWriterCLFUtility utility, DENSITYSTRUCT density)
        {
            // The densities are converted to the utility's significant digits before each one is
            // written with three decimals.
            utility.ConvertDensitiesToCorrectNumberOfSigDigits(ref density);
            AppendValues(sb, density.v, density.c, density.m, density.y, density.r, density.g, density.b, density.h1, density.h2);
        }

        private static void AppendValues(StringBuilder sb, params double[] darrValues)
        {
            // Every value, the last one included, is followed by two spaces: 1.5 and 0 give "1.500
            // 0.000  ".
            foreach (double dValue in darrValues)
            {
                // Rounded first, so a value just below zero is written 0.000.
                sb.AppendFormat(FileWriterUtil.NUMFORMAT_DEFAULT, "{0:0.000}", MathEx.Round(dValue, 3) + 0.0).Append(VALUE_SEPARATOR);
            }
        }

        /// <summary>
        /// This and the other getters return the holder's own collections, so a caller that changes
        /// one changes the holder.
        /// </summary>
        public ArrayList GetUnitColorLines()
        {
            return m_alUnitColorLines;
        }

        public ArrayList GetColumnIdLines()
        {
            return m_alColumnIdLines;
        }

        public Dictionary<int, string> GetDensityKeyActualEntries()
        {
            return m_densityKeyActualEntries;
        }

        public Dictionary<int, string> GetDensityKeyReferenceEntries()
        {
            return m_densityKeyReferenceEntries;
        }

        public Dictionary<int, string> GetLabKeyActualEntries()
        {
            return m_labKeyActualEntries;
        }

        public Dictionary<int, string> GetLabKeyReferenceEntries()
        {
            return m_labKeyReferenceEntries;
        }

        public IDictionary<int, string> GetLimitsEntries()
        {
            return m_limitsEntries;
        }

        public int GetFirstKey()
        {
            return m_iFirstKey;
        }

        public int GetLastKey()
        {
            return m_iLastKey;
        }
    }
}
