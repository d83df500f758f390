using System;
using System.IO;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.Density;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ColorBar;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Writes the sheet density file: a tab-separated block per scanned sheet with the density of
    /// each measured patch in the response of its ink, after a job header. In append mode each
    /// scan adds its block to the file; in start mode every block starts with the job header, so
    /// each appended block names its job.
    /// </summary>
    public class FileWriterSDF
    {
        private readonly StreamWriter m_writer;
        private readonly bool m_bStartMode;
        private readonly bool m_bFileStarted;
        private readonly string m_strProject;
        private readonly string m_strJobName;
        private readonly EDensityStatus m_eDensityStatus;
        private readonly IJobSheetSide m_jobSheetSide;
        private readonly DensityCollectorMap m_densityCollectorMap;

        public FileWriterSDF(string strFileName, bool bAppend, bool bStartMode, string strProject,
            IJobSheetSide jobSheetSide, string strJobName, EDensityStatus eDensityStatus,
            DensityCollectorMap densityCollectorMap, Job job, IPostScanOptions postScanOptions)
        {
            // Appending to an empty or missing file starts it, with its header.
            m_bFileStarted = !bAppend || !File.Exists(strFileName) || new FileInfo(strFileName).Length == 0;
            // Create empties an existing file. FileMode.Append is accepted only with
            // FileAccess.Write.
            m_writer = new StreamWriter(new FileStream(strFileName, bAppend ? FileMode.Append : FileMode.Create,
                FileAccess.Write), FileWriterUtil.GetEncoder());
            m_bStartMode = bStartMode;
            m_strProject = strProject;
            m_strJobName = strJobName;
            m_eDensityStatus = eDensityStatus;
            m_jobSheetSide = jobSheetSide;
            m_densityCollectorMap = densityCollectorMap;
        }

        public void WriteSheet(Sheet sheet, int iSheetNumber, DENSITYSTRUCT paperDensity,
            SheetFlipDeterminer sheetFlipDeterminer, double dSheetWidth)
        {
            // The job header comes first whenever this writer started the file, and before every
            // sheet in start mode.
            if (m_bFileStarted || m_bStartMode)
            {
                m_writer.WriteLine("[Job Information]");
                m_writer.WriteLine("ProjectName:\t" + m_strProject);
                m_writer.WriteLine("JobName:\t" + m_strJobName);
                m_writer.WriteLine("DenStatus:\t" + FileWriterUtil.GetStatusName(m_eDensityStatus));
                m_writer.WriteLine();
            }
            m_writer.WriteLine("[Sheet " + iSheetNumber + "]");
            m_writer.WriteLine("Date:\t" + FileWriterUtil.GetSheetDate(sheet));
            m_writer.WriteLine("Time:\t" + FileWriterUtil.GetSheetTime(sheet));
            m_writer.WriteLine("Scanside:\t" + FileWriterUtil.GetScanningSide(m_jobSheetSide));
            // Paper densities are written in the order v, c, m, y.
            m_writer.WriteLine("Paper:\t" + FileWriterUtil.FormatDouble(paperDensity.v) + "\t"
                + FileWriterUtil.FormatDouble(paperDensity.c) + "\t" + FileWriterUtil.FormatDouble(paperDensity.m)
                + "\t" + FileWriterUtil.FormatDouble(paperDensity.y));
            // The six column names match, in order, the fields WritePatch writes on each row.
            m_writer.WriteLine("Key\tDist(mm)\tPatch#\tType\tChannel\tDensity");
            // Rows follow the order of the zones GetAllZones gives, then the patch index within
            // each segment.
            foreach (MeasuredColorBarSegment segment in sheet.GetAllZones())
            {
                for (int i = 0; i < segment.Count; i++)
                {
                    WritePatch(segment[i], sheetFlipDeterminer, dSheetWidth);
                }
            }
            // A blank line ends the block and keeps it apart from the next appended block.
            m_writer.WriteLine();
        }

        /// <summary>
        /// The zone's collected density where the map has one, else the patch's own.
        /// </summary>
        private void WritePatch(PatchMeasured patch, SheetFlipDeterminer sheetFlipDeterminer, double dSheetWidth)
        {
            // Unused and dud patches get no row at all.
            if (patch.Type == EPatchType.NOT_USED || patch.IsDud)
            {
                return;
            }
            TPatchSignature tps = patch.GetTPatchSignature();
            // Visual is used when there is no map, or when the map has no collector for the
            // patch's signature.
            EDensityResponse response = EDensityResponse.VISUAL;
            DENSITYSTRUCT density = patch.MeasuredColorData.GetDensity();
            if (m_densityCollectorMap != null && m_densityCollectorMap.ContainsKey(tps))
            {
                DensityCollector collector = m_densityCollectorMap[tps];
                // The collector's response picks the channel even when it has no value for this
                // zone; the patch's own density is then read in that channel.
                response = collector.DominantResponse;
                if (collector.HasValue(patch.ZoneNumber))
                {
                    density = collector.GetValue(patch.ZoneNumber);
                }
            }
            string strChannel;
            double dDensity;
            // Any response other than cyan, magenta or yellow is written as channel V with the
            // visual density.
            switch (response)
            {
                case EDensityResponse.CYAN:
                    strChannel = "C";
                    dDensity = density.c;
                    break;
                case EDensityResponse.MAGENTA:
                    strChannel = "M";
                    dDensity = density.m;
                    break;
                case EDensityResponse.YELLOW:
                    strChannel = "Y";
                    dDensity = density.y;
                    break;
                default:
                    strChannel = "V";
                    dDensity = density.v;
                    break;
            }
            // The position is the display position from the flip determiner, not the raw start
            // position.
            m_writer.WriteLine(patch.ZoneNumber + "\t"
                + FileWriterUtil.FormatDouble(FileWriterUtil.GetDisplayXPosition(sheetFlipDeterminer, patch.MeasuredLeftmostStartPos, dSheetWidth))
                + "\t" + patch.PatchNumber + "\t" + patch.Type + "\t" + strChannel + "\t" + FileWriterUtil.FormatDouble(dDensity));
        }

        public void Flush()
        {
            m_writer.Flush();
        }

        public void Close()
        {
            // Rows are buffered until Flush or Close. Closing the writer also closes its file
            // stream.
            m_writer.Close();
        }
    }
}
