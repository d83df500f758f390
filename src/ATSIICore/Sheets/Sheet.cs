using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ATSIICore.DataBase;
using System.Data.SqlClient;
using System.Windows.Forms;
using ATSIICore;
using ColorBar;
using AlraLio.Utility.DB;
using AlraLio.ColorEnumerations;
using ATSIICore.Inks;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Class Sheet. Basic class that holds information about a single sheet.
    /// This includes flags and values that can affect the current session state without necessarily having an effect on the DB side.
    /// </summary>
    [Serializable]
    public class Sheet : ISheetState, IIsEmptyObject, IZoneContainer
    {
        #region MEMBERS
        /// <summary>
        /// Starts as true, but every constructor overwrites it, so a sheet is empty only when a
        /// caller says so.
        /// </summary>
        protected bool m_bIsEmptySheet = true;

        /// <summary>
        /// Index-Object map. The index is the zone number (key), the object is the array of patch measured in
        /// each colorbarsegment. The index of the array is the number of the segment (1,2)
        /// </summary>
        protected IntToObjectMap m_colorBarSegmentsPerZone;

        /// <summary>
        /// Protected and initialized in InitSheet(). should return -1 if read from DB so that CPM does not display.  
        /// </summary>
        private int m_iMinPrintedZone;

        /// <summary>
        /// Protected and initialized in InitSheet(). Should return 0 if read from DB so that CPM does not display.
        /// </summary>
        protected int m_iMaxPrintedZone;

        /// <summary>
        /// Time-date at which sheet was scanned
        /// </summary>
        protected DateTime m_CreationTime;

        /// <summary>
        /// Sheet state - in progress - ready - etc.
        /// </summary>
        protected ESheetState   m_eSheetState;

        /// <summary>
        /// A hack to enable us to remove on-the-fly patches from input, controller and color correction without
        /// changing a whole heck of a lot of objects that use patches and zones. It also boots performance since we can identify
        /// all the patches that have to be deleted based on key on/off settings.
        /// Do not serialize it right now because it is initialized at runtime.
        /// </summary>
        protected PatchEnabler m_PatchEnabler;

        /// <summary>
        /// Zone number maps to an ArrayList with one list of removed patch numbers per segment that
        /// lost patches. It is rebuilt on every key on/off update.
        /// </summary>
        protected Hashtable m_toBeDeletedPatchNumbersPerZone = new Hashtable();
        protected ArrayList m_toBeDeletedZones = new ArrayList();

        /// <summary>
        /// The zone averages. Can be null, since ZoneAverages can be generated or passed from DB
        /// empirically, see that this usually doesn't stay up to date, when we do on-the-fly patch
        /// enablement / disablement.
        /// </summary>
        protected ZoneAverages  m_ZoneAverages;
        /// <summary>
        /// memo that the operator uses to describe the current sheet
        /// </summary>
        private string m_sheetMemo;

        #endregion

        #region CONSTRUCTION
        /// <summary>
        /// Default ctor
        /// </summary>
        public  Sheet() : this(false)
        {
        }

        /// <summary>
        /// Ctor that creates empty sheets
        /// </summary>
        /// <param name="bIsEmptySheet"></param>
        public Sheet(bool bIsEmptySheet) 
        {
            InitSheet();
            m_bIsEmptySheet = bIsEmptySheet;
            m_CreationTime = DateTime.Now;
            m_sheetMemo = String.Empty;
        }

        protected  void InitSheet()
        {
            m_colorBarSegmentsPerZone = new IntToObjectMap();
            m_iMaxPrintedZone = 0;
            // 999 acts as a "no zone yet" sentinel. The first AppendNewZone lowers it, so the
            // min/max pair is only meaningful once at least one zone has been added.
            m_iMinPrintedZone = 999;
            m_PatchEnabler = new PatchEnabler();
        }

        /// <summary>
        /// Ctor that creates a sheet with the given state, scanning time, emptiness and memo.
        /// </summary>
        /// <param name="eSheetState"></param>
        /// <param name="dtScanningDateTime"></param>
        /// <param name="bIsEmptySheet"></param>
        /// <param name="sheetMemo"></param>
        public Sheet(ESheetState eSheetState, DateTime dtScanningDateTime, bool bIsEmptySheet, string sheetMemo)
        {
            InitSheet();
            m_CreationTime = dtScanningDateTime;
            m_eSheetState = eSheetState;
            m_bIsEmptySheet = bIsEmptySheet;
            m_sheetMemo = sheetMemo;
        }
        #endregion

        #region INTERFACE IMPLEMENTATIONS
        #region ISheetState Members

        /// <summary>
        /// Get the current sheet state (flag)
        /// </summary>
        /// <returns></returns>
        public ESheetState GetState()
        {
            return m_eSheetState;
        }

        /// <summary>
        /// Set the current sheet state.
        /// </summary>
        /// <param name="eSheetState"></param>
        public void SetState(ESheetState eSheetState)
        {
            m_eSheetState = eSheetState;
        }

        #endregion
        #region IIsEmptyObject Members
        /// <summary>
        /// Check if this sheet is a dummy sheet
        /// </summary>
        /// <returns>true if empty, false otherwise</returns>
        public virtual bool IsEmpty()
        {
            return m_bIsEmptySheet;
        }

        #endregion
        #region IZoneContainer members
        /// <summary>
        /// Append new zone to the sheet.
        /// </summary>
        /// <param name="iZoneNumber">Index of the new zone</param>
        /// <param name="newZone">The actual zone data</param>
        public void AppendNewZone(int iZoneNumber, ColorBar.MeasuredColorBarSegment[] newZone)
        {
            // A duplicate zone number is silently ignored, keeping the first data stored. The
            // min/max bounds are still widened by the zone number.
            try
            {
                m_colorBarSegmentsPerZone.Add(iZoneNumber, newZone);
            }
            catch
            {
            }

            SetMaxPrintedZone(iZoneNumber);
            SetMinPrintedZone(iZoneNumber);
        }

        /// <summary>
        /// Indicate if physical reflectance measurements were or weren't read from the spectro on-the-fly.
        /// </summary>
        /// <returns>true if reflectance data available, false otherwise</returns>
        public virtual bool IsReflsAvailable()
        {
            // Only the first segment's first patch of the lowest printed zone is checked. The
            // answer holds for the whole sheet only if all patches share that property.
            ColorBar.MeasuredColorBarSegment[] segs = (ColorBar.MeasuredColorBarSegment[])m_colorBarSegmentsPerZone.Find(GetFirstPrintedZone());
            return ((segs != null) && (segs.Length > 0) && (segs[0] != null) && (segs[0].Count > 0) && segs[0][0].MeasuredColorData.IsReflsAvailable());
        }

        /// <summary>
        /// Retrieve a zone (2 color bar segments) from the sheet.
        /// </summary>
        /// <param name="iZoneNumber">Number of the zone</param>
        /// <returns>Array of length 2 (color bar segments), each color bar segment is a list of
        /// measured color bar segment type (sequence of measured patches in a bar)</returns>
        public ColorBar.MeasuredColorBarSegment[] GetZone(int iZoneNumber)
        {
            if(!ZoneExists(iZoneNumber))
            {
                return null;
            }
            
            ColorBar.MeasuredColorBarSegment[] zone = (ColorBar.MeasuredColorBarSegment[])m_colorBarSegmentsPerZone.Find(iZoneNumber);
            // Filtering sets each patch's Enabled flag in place on the stored objects. Every
            // caller of GetZone therefore changes shared state, and the second Find returns those
            // same mutated segments.
            FilterZoneForOnOffKeys(zone);

            return (ColorBar.MeasuredColorBarSegment[])m_colorBarSegmentsPerZone.Find(iZoneNumber);

           
        }

        /// <summary>
        /// Returns stored segments without touching Enabled flags. This is for callers that must
        /// see the flags as they were last set.
        /// </summary>
        protected virtual ColorBar.MeasuredColorBarSegment[] GetZoneWithoutFilteringZonesOnOff(int iZoneNumber)
        {
            if (!ZoneExists(iZoneNumber))
            {
                return null;
            }

            ColorBar.MeasuredColorBarSegment[] zone = (ColorBar.MeasuredColorBarSegment[])m_colorBarSegmentsPerZone.Find(iZoneNumber);
            return zone;
        }

        /// <summary>
        /// Get all zones possible. Excludes hidden zones.
        /// Return a two segment color bar.
        /// </summary>
        /// <returns>All zones of the sheet</returns>
        public virtual ColorBar.MeasuredColorBarSegment[] GetAllZones()
        {
            // The result always has exactly two segments, and each zone contributes at most its
            // first two. Zones are gathered in ascending order from zone 1, not from the min
            // printed zone.
            ColorBar.MeasuredColorBarSegment[] a_segmentsInBar = new ColorBar.MeasuredColorBarSegment[2]; /*38 milestone color bars will use 2 segments.*/
            for (int i = 0; i < a_segmentsInBar.Length; i++)
            {
                a_segmentsInBar[i] = new ColorBar.MeasuredColorBarSegment();
            }

            for (int iZoneNumber = 1; iZoneNumber <= GetMaxPrintedZone(); iZoneNumber++)
            {
                ColorBar.MeasuredColorBarSegment[] zone = GetZone(iZoneNumber);
                // Gaps in zone numbering and zones removed after key on/off are skipped. A zone
                // array of length 1 would fail on zone[1] below.
                if (zone == null || zone.Length == 0)
                {
                    continue;
                }
                if (zone[0] != null)
                {
                    a_segmentsInBar[0].AddRange(zone[0]);
                }
                if (zone[1] != null)
                {
                    a_segmentsInBar[1].AddRange(zone[1]);
                }
            }

            return a_segmentsInBar;
        }

        /// <summary>
        /// Check if zone actually exists in the sheet
        /// </summary>
        /// <param name="iZoneNumber">Number of zone</param>
        /// <returns>true if the zone exist, possibly false otherwise</returns>
        public bool ZoneExists(int iZoneNumber)
        {
            if (m_colorBarSegmentsPerZone.ContainsKey(iZoneNumber))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// An on-the-fly patch enablement/disablement result in a partially identical, but non-equivalent sheet type - eg. a spectrophotometer sheet
        /// without red key roundels, etc. Hence, the class AlwaysReadsFromMemoryHackedReflectionSheet and the function below.
        /// </summary>
        /// <param name="inkWellKeyStatusTracker">A tracker that tells us if patches should be enabled or disabled,
        /// based on the machine initialization and when operator issues a key-on/off.</param>
        public virtual void InitializePatchEnablerWithKeysOnOffStatus(InkWellKeyStatusTracker inkWellKeyStatusTracker)
        {
            if ( inkWellKeyStatusTracker == null )
            {
                throw new ArgumentNullException("inkWellKeyStatusTracker");
            }

            // This only sets up the enabler. Stored patch flags stay unchanged until the next
            // GetZone or UpdateInMemoryOnKeysOnOffStatusChange.
            m_PatchEnabler.Init(inkWellKeyStatusTracker);

        } // InitializePatchEnablerWithKeysOnOffStatus()

        #region Properties
        public virtual System.DateTime CreationTime
        {
            get
            {
                return m_CreationTime;
            }
        }

        public int GetMaxPrintedZone()
        {
            return m_iMaxPrintedZone;
        }

        public int GetMinPrintedZone()
        {
            return m_iMinPrintedZone;
        }

        public int GetFirstPrintedZone()
        {
            return m_iMinPrintedZone;
        }

        public virtual ZoneAverages ZoneAverages
        {
            get
            {
                if (m_ZoneAverages == null)
                {
                    // Throws instead of returning null. Check HasZoneAverages first when averages
                    // may not have been supplied.
                    throw new ApplicationException("Zone averages not set.");
                }
                return m_ZoneAverages;
            }
            set
            {
                m_ZoneAverages = value;
            }
        }

        public virtual bool HasZoneAverages
        {
            get
            {
                return (m_ZoneAverages != null);
            }
        }

        private void FilterZoneForOnOffKeys(IEnumerable<ColorBar.MeasuredColorBarSegment> zone)
        {
            foreach (ColorBar.MeasuredColorBarSegment Cb in zone)
            {
                if (Cb == null)
                {
                    continue;
                }

                for (int ctr = 0; ctr < Cb.Count; ctr++)
                {
                    ColorBar.PatchMeasured patchMeasured = Cb[ctr];
                    // Enabled is recomputed from the current key status each time, so a patch
                    // disabled earlier becomes enabled again if its ink key is switched back on.
                    patchMeasured.Enabled = m_PatchEnabler.IsPatchEnabled(patchMeasured.Type, patchMeasured.GetInkwellsForPatch(), patchMeasured.ZoneNumber);
                }
            }
        }

        public virtual Hashtable ToBeDeletedPatchNumbersPerZone
        {
            get
            {
                return m_toBeDeletedPatchNumbersPerZone;
            }
        }

        public virtual ArrayList ToBeDeletedZones
        {
            get
            {
                return m_toBeDeletedZones;
            }
        }

        public string SheetMemo
        {
            get { return m_sheetMemo; }
            set { m_sheetMemo = value; }
        }

        #endregion

        /// <summary>
        /// Convinient set function to update m_iMaxPrintedZone only when necessary...
        /// </summary>
        /// <param name="iCandidateZoneNum"></param>
        protected void SetMaxPrintedZone(int iCandidateZoneNum)
        {
            if (iCandidateZoneNum > m_iMaxPrintedZone)
            {
                UpdateMaxPrintedZone(iCandidateZoneNum);
            }
        }

        /// <summary>
        /// Really only useful if m_iMaxPrintedZone is made private in a near future
        /// </summary>
        /// <param name="iCandidateZoneNumber"></param>
        private void UpdateMinPrintedZone(Int32 iCandidateZoneNumber)
        {
            m_iMinPrintedZone = iCandidateZoneNumber; 
        }

        /// <summary>
        /// Really only useful if m_iMaxPrintedZone is made private in a near future
        /// </summary>
        /// <param name="iCandidateZoneNum"></param>
        protected void UpdateMaxPrintedZone(Int32 iCandidateZoneNum)
        {
            m_iMaxPrintedZone = iCandidateZoneNum;
        }

        /// <summary>
        /// Convinient set function to update m_iMinPrintedZone only when necessary...
        /// </summary>
        /// <param name="iCandidateZoneNumber"></param>
        private void SetMinPrintedZone(int iCandidateZoneNumber)
        {
            if (iCandidateZoneNumber < m_iMinPrintedZone)
            {
                UpdateMinPrintedZone(iCandidateZoneNumber);
            }
        }

        /// <summary>
        /// Method to invoke when inks on/off key is switched. This is when we have to update in memory zones and patches
        /// </summary>
        /// <param name="tracker"></param>
        public virtual void UpdateInMemoryOnKeysOnOffStatusChange(InkWellKeyStatusTracker tracker)
        {
            InitializePatchEnablerWithKeysOnOffStatus(tracker);

            // The enabler must be re-initialised first, because the removal pass reads the Enabled
            // flags that GetZone sets from it.
            UpdatePatchesFromMemoryWhichUseSwitchedOnOffInks();
        } // UpdateInMemoryOnKeysOnOffStatusChange(int inkwell)

        #region private methods to support the process of on-the-fly removing patches/zones and updating the up-to-date number of zones
        /// <summary>
        /// Disabled patches are physically removed from the stored segments, so switching a key
        /// back on later does not bring them back. The removed numbers are recorded per zone for
        /// callers.
        /// </summary>
        private void UpdatePatchesFromMemoryWhichUseSwitchedOnOffInks()
        {
            m_toBeDeletedPatchNumbersPerZone.Clear();
            m_toBeDeletedZones.Clear();

            int  iMinPrintedZone = GetMinPrintedZone();
            int  iMaxPrintedZone = GetMaxPrintedZone();
            for (int iCurrentZoneNumber = iMinPrintedZone; iCurrentZoneNumber <= iMaxPrintedZone; iCurrentZoneNumber++)
            {
                ArrayList toBeDeletedPatchPerCbSegment = new ArrayList();
                // GetZone is used on purpose so that Enabled flags are refreshed just before
                // disabled patches are identified.
                ColorBar.MeasuredColorBarSegment[] zone = GetZone(iCurrentZoneNumber);
                {					
                    if (zone != null)
                    {
                        ArrayList arrIsEmptyCb = new ArrayList();
                        foreach (ColorBar.MeasuredColorBarSegment Cb in zone)
                        {
                            if (Cb == null)
                            {
                                continue;
                            } // if invalid Cb

                            // Identify the patches to be deleted
                            ArrayList arrayToBeDeletedPatches = IdentifyToBeDeletedPatchesPerColorBarSegment(Cb);

                            // Remove the actual in-memory patches
                            ArrayList arrayToBeDeletedPatchNumbers = RemoveToBeDeletedPatchesPerColorBarSegmentInMemory(arrayToBeDeletedPatches, Cb);
                            if (arrayToBeDeletedPatchNumbers.Count > 0)
                            {
                                toBeDeletedPatchPerCbSegment.Add(arrayToBeDeletedPatchNumbers);
                            }
                            // A segment is empty once all of its patches were removed. A zone
                            // counts as empty only if every non-null segment is empty.
                            bool bZoneEmpty = (Cb.Count == 0);
                            arrIsEmptyCb.Add(bZoneEmpty);
                        } // foreach cb
                        if (toBeDeletedPatchPerCbSegment.Count > 0)
                        {
                            m_toBeDeletedPatchNumbersPerZone.Add(iCurrentZoneNumber, toBeDeletedPatchPerCbSegment);    
                        }

                        // This also moves the min/max printed zone bounds while zones are scanned
                        // in ascending order.
                        IdentifyToBeDeletedZone(arrIsEmptyCb, iCurrentZoneNumber);
                    } // if zone exists
                }
            }

            // IMPORTANT: Remove to be deleted zones in a separate for loop, since GetZone will apply UI filter
            // logic on the object.
            foreach (int iZone in m_toBeDeletedZones)
            {
                // Zones are deleted only after the scan. Removing keys from the map mid-loop would
                // change which zones GetZone still sees during the scan.
                RemoveToBeDeletedZonesInMemory(iZone);
            }

        } // UpdatePatchesFromMemoryWhichUseSwitchedOnOffInks()

        protected virtual void RemoveToBeDeletedZonesInMemory(int iZoneNumber)
        {
            if (ZoneExists(iZoneNumber))
            {
                m_colorBarSegmentsPerZone.Remove(iZoneNumber);
            }
        }

        protected virtual ArrayList RemoveToBeDeletedPatchesPerColorBarSegmentInMemory(ArrayList arrToBeDeletedPatches, ColorBar.MeasuredColorBarSegment Cb)
        {
            if ( arrToBeDeletedPatches == null)
            {
                throw new ArgumentNullException("arrToBeDeletedPatches");
            }

            if (Cb == null)
            {
                throw new ArgumentNullException("Cb");
            }

            ArrayList toBeDeletedPatchNumbers = new ArrayList(); 
            foreach (ColorBar.PatchMeasured patchMeasured in arrToBeDeletedPatches)
            {
                toBeDeletedPatchNumbers.Add(patchMeasured.PatchNumber);
                // Removal goes through a separate list, because removing from Cb while indexing it
                // would skip patches.
                Cb.Remove(patchMeasured);
            } // foreach patchMesured
            return toBeDeletedPatchNumbers; 

        } // RemoveToBeDeletedPatchesPerColorBarSegmentInMemory(ArrayList arrToBeDeletedPatches, ref ColorBar.MeasuredColorBarSegment Cb)

        /// <summary>
        /// If the lowest zone empties, the minimum steps up by one, so consecutive empty low zones
        /// move it past all of them. Any non-empty zone sets the max to its own number; since the
        /// scan is ascending, the last non-empty zone ends up as the max.
        /// </summary>
        protected virtual bool IdentifyToBeDeletedZone(ArrayList bArrIsEmptyZone, int iZoneNumber)
        {

            if (IsZoneEmpty(bArrIsEmptyZone))
            {
                m_toBeDeletedZones.Add(iZoneNumber);

                int iMinPrintedZone = GetMinPrintedZone();
                if (iMinPrintedZone == iZoneNumber)
                {
                    UpdateMinPrintedZone(iMinPrintedZone + 1);
                } // if only seg and patch being considered for zonal deletion are under consideration
                return true;
            } // if zone is to be deleted
            else
            {
                UpdateMaxPrintedZone(iZoneNumber);
                return false;
            }
        } // IdentifyToBeDeletedZone....



        /// <summary>
        /// An empty list counts as empty. A zone whose segments are all null is therefore deleted.
        /// </summary>
        protected virtual bool IsZoneEmpty(ArrayList bArrIsEmptyZone)
        {
            if ( bArrIsEmptyZone == null )
            {
                throw new ArgumentNullException("bArrIsEmptyZone");
            }

            bool bIsEmpty = true; 
            foreach ( object bElem in bArrIsEmptyZone)
            {
                if ( !(bool) bElem )
                {
                    bIsEmpty = false;
                    break;
                }
            }
            return bIsEmpty;
        }

        protected virtual ArrayList IdentifyToBeDeletedPatchesPerColorBarSegment(ColorBar.MeasuredColorBarSegment Cb)
        {
            if (Cb == null)
            {
                throw new ArgumentNullException("Cb");
            }

            ArrayList arrToBeDeletedPatches = new ArrayList();
            {
                ColorBar.PatchMeasured patchMeasured;
                for (int ctr = 0; ctr < Cb.Count; ctr++)
                {
                    patchMeasured = Cb[ctr];
                    if (patchMeasured.Enabled == false)
                    {
                        arrToBeDeletedPatches.Add(patchMeasured);
                    } // if not enabled
                } // foreach patchMesured
            }
            return arrToBeDeletedPatches;
        }
        #endregion


        #endregion
    }
}

#region sheet averages
namespace ATSIICore.Sheets
{
    /// <summary>
    /// Holds per sheet averages.
    /// Each file of this type will hold zone averages, that is, averages of all zones per sheet.
    /// The size of this collection will depend on the number of zone averages, it can basically vary from 1 to n
    /// for all practical purposes.
    /// </summary>
    [Serializable]
    public class SheetAverages
    {
        public virtual Hashtable GetSheetAverages(ZoneAverages zoneAverages, int iMinPrintedZone, int iMaxPrintedZone)
        {
            // Per key, this counts how many zones have been folded into the running average so
            // far.
            Hashtable hshTimeOfDivision = new Hashtable();
            Hashtable hshSheetAverages = new Hashtable();

            for (int iZoneNumber = iMinPrintedZone; iZoneNumber <= iMaxPrintedZone; iZoneNumber++)
            {
                Hashtable zone;
                try
                {
                    // Zones that have no averages throw ApplicationException and are skipped
                    // instead of ending the whole calculation.
                    zone = zoneAverages.GetHashtableForZoneNumber(iZoneNumber);
                }
                catch (ApplicationException)
                {
                    continue;
                }
                foreach (TColorKeyAndEAttribute key in zone.Keys)
                {
                    AverageCalculatedValue currentZoneAverage = (AverageCalculatedValue)zone[key];
                    if (currentZoneAverage == null)
                    {
                        continue;
                    } // if currentZoneAverage is NULL
                    if (hshSheetAverages.ContainsKey(key) && hshSheetAverages[key] != null)
                    {

                        AverageCalculatedValue sheetAverage = (AverageCalculatedValue)hshSheetAverages[key];
                        int times = (int)hshTimeOfDivision[key];
                        sheetAverage.ActualValue = Average(sheetAverage.ActualValue, times, currentZoneAverage.ActualValue);
                        hshTimeOfDivision[key] = times + 1;
                    } //if
                    else
                    {
                        // A clone is stored so that updating the sheet average never changes the
                        // first zone's own average object.
                        hshSheetAverages[key] = currentZoneAverage.Clone();
                        hshTimeOfDivision[key] = 1;
                    }
                }
            } //for
            return hshSheetAverages;
        }

        /// <summary>
        /// This is an incremental mean. An average of 2.0 over 3 zones plus a new value of 6.0
        /// gives (2.0*3+6.0)/4 = 3.0. Simple values carry only DValue1.
        /// </summary>
        private TAverageCalculatedValue Average(TAverageCalculatedValue currentAverage, int amount, TAverageCalculatedValue values)
        {
            double v1 = (currentAverage.DValue1 * amount + values.DValue1) / (amount + 1);
            if (currentAverage.EValueType == EAverageCalculatedValueType.ACVSimpleValue)
            {
                return new TAverageCalculatedValue(v1);
            } // if single layer data to avg.
            double v2 = (currentAverage.DValue2 * amount + values.DValue2) / (amount + 1);
            double v3 = (currentAverage.DValue3 * amount + values.DValue3) / (amount + 1);
            double v4 = (currentAverage.DValue4 * amount + values.DValue4) / (amount + 1);
            return new TAverageCalculatedValue(v1, v2, v3, v4);
        }



    }
}

#endregion

namespace ATSIICore.Sheets
{
    /// <summary>
    /// A temporary too-do-a-job-quickly hack.
    /// </summary>
    public class SheetMock : Sheet
    {
        /// <summary>
        /// Create an artificial sheet mock object with fake data, when no measurement or database device is available.
        /// </summary>
        public SheetMock()
        {
            m_colorBarSegmentsPerZone = new IntToObjectMap();
            var newZone = new ColorBar.MeasuredColorBarSegment();
            ColorBar.Patch patch = ColorBar.Patch.CreateSolid(1, 5.0, 5.0, true, 1);
            
            ColorBar.PatchMeasured patch1 = new ColorBar.PatchMeasured(patch,
                new ColorData(new double[31], (EIllumObs)4, (EDensityStatus)3),
                1.0, 0.2, true);

            ColorBar.PatchMeasured patch2 = new ColorBar.PatchMeasured(patch,
                new ColorData(new double[31], (EIllumObs)4, (EDensityStatus)3),
                1.0, 0.3, true);

            ColorBar.PatchMeasured patch3 = new ColorBar.PatchMeasured(patch,
                new ColorData(new double[31], (EIllumObs)4, (EDensityStatus)3),
                1.0, 0.4, true);

            ColorBar.PatchMeasured patch4 = new ColorBar.PatchMeasured(patch,
                new ColorData(new double[31], (EIllumObs)4, (EDensityStatus)3),
                1.0, 0.5, true);
            newZone.AddPatchMeasured(patch1);
            newZone.AddPatchMeasured(patch2);
            newZone.AddPatchMeasured(patch3);
            newZone.AddPatchMeasured(patch4);

            // The second segment is null; the methods that read zones all skip null segments.
            m_colorBarSegmentsPerZone.Add(1, new[]{newZone, null});

            // The max is 5 while only zone 1 exists, and the min stays at 999 from InitSheet.
            // Zones 2 to 5 come back as null from GetZone.
            m_iMaxPrintedZone = 5;
            m_CreationTime = DateTime.Now;
            m_eSheetState = ESheetState.EMakeReady;
            m_bIsEmptySheet = false;
            m_PatchEnabler = new PatchEnabler();

            // Enable the first ink key of the sheet mock for simulated sheetmock measurements
            // build simulated inkwell status tracker

            var mockInkWell = new InkWellsMock();
            var tracker = new InkWellKeyStatusTracker(2, mockInkWell);
            var inkAndSydToggles = new[] { new[] { true, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false }, new[] { false, false } };

            // Sixteen ink/second-flag pairs, with only the first ink switched on. Patches tied to
            // any other ink report as disabled once the zones are filtered.
            tracker.SetInkKeyStatus(inkAndSydToggles);

            //re-initialize
            m_PatchEnabler.Init(tracker);
        }
    }
}

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Class SheetsFactory creates the right object type of SheetsDataSource based on what the MachineState indicates.
    /// </summary>
    public class SheetsDataSourceFactory
    {
        #region private utility methods
        protected virtual SqlConnection GetConnection()
        {
            // Every data source built here shares the connection that DataBaseConnectionSingleton
            // returns.
            return DataBaseConnectionSingleton.GetSqlConnection();
        } // SqlConnection GetConnection()

        /// <summary>
        /// Private method to build (if necessary) a productionstats datasource object.
        /// </summary>
        /// <returns>A productionstats datasource object</returns>
        private DBSheetsDataSource BuildDBSheetsDataSource()
        {
            return new DBSheetsDataSource(GetConnection());
        }
        #endregion

        #region public methods
        /// <summary>
        /// Create a sheets datasource object of given type.
        /// </summary>
        /// <returns>The given datasource object</returns>
        public virtual ISheetsDataSource CreateSheetsDataSource()
        {
            // All three factory methods return the same concrete type, so callers get the same
            // DB-backed source whichever interface they ask for.
            return BuildDBSheetsDataSource();
        }

        /// <summary>
        /// Create a sheets datasource object of given type. Interface IDBSheetsDataSource : ISheetsDataSource, IDataSource, IDisposable
        /// </summary>
        /// <returns>The given datasource object</returns>
        public virtual IDBSheetsDataSource CreateDBSheetsDataSource()
        {
            return BuildDBSheetsDataSource();
        }

        /// <summary>
        /// This will supposedly replace the IDataSources
        /// </summary>
        /// <returns>IOKSheetDataSource</returns>
        public virtual IOKSheetDataSource CreateOKSheetDataSource()
        {
            return BuildDBSheetsDataSource();
        }

        #endregion
    }
}
