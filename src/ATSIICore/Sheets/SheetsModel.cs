/*
 * Holds the measured sheets in rows with a front and a back slot, plus one OK sheet and one
 * imported flag per side, where index 0 is the front and 1 the back. OnNewMeasurement adds an
 * empty sheet, OnNewZoneEvent fills the last row's sheet, and OnMeasurementDoneEvent hands it to
 * the zone averages updater. Load replays a stored sheet to listeners in a fixed order: reset,
 * load begin, mode, sheet information, zones, change complete and load end. Unless a side is
 * passed, the job side picks it, and index -1 stands for that side's OK sheet.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using ATSII.ContinuousMeasurement;
using ATSIICore.Exceptions;
using ColorBar;

namespace ATSIICore.Sheets
{
   [Serializable]
   public class SheetsModel : ISheetsModel, IModel
   {
      /// <summary>
      /// Every event is NonSerialized, so subscribers are not written out with the model and a
      /// deserialized model starts with none.
      /// </summary>
      [field: NonSerialized]
      public event SheetsModelBroadcastSheetMode eSheetsModelBroadcastSheetMode;

      [field: NonSerialized]
      public event SheetsModelBroadcastZoneDelegate eSheetsModelBroadcastZoneDelegate;

      [field: NonSerialized]
      public event SheetsModelBroadcastResetDelegate eSheetsModelBroadcastResetDelegate;

      [field: NonSerialized]
      public event SheetsModelBroadcastSheetAddedDelegate eSheetsModelBroadcastSheetAddedDelegate;

      [field: NonSerialized]
      public event SheetsModelBroadcastSheetChangedCompleteDelegate eSheetsModelBroadcastSheetChangedCompleteDelegate;

      [field: NonSerialized]
      public event SheetsModelBroadcastSheetChangedCompletePostDelegate eSheetsModelBroadcastSheetChangedCompletePostDelegate;

      [field: NonSerialized]
      public event SheetsModelBroadcastLoadSheetDelegate eSheetsModelBroadcastLoadSheet;

      [field: NonSerialized]
      public event SheetsModelSheetLoadingBegin eSheetLoadBegin;

      [field: NonSerialized]
      public event SheetsModelSheetLoadingEnd eSheetLoadEnd;

      /// <summary>
      /// Indexed 0 for the front and 1 for the back, like m_OKSheets; a flag tells whether that
      /// side's OK sheet came from AddImportedOKSheet rather than from a list sheet.
      /// </summary>
      private bool[] m_bImportedOKSheet;
      private Sheet[] m_OKSheets;
      private SidedSheetArrayList m_Sheets;
      private readonly IJobSheetSide m_JobSheetSide;
      private readonly ICMModeState _cmModeState;
      private AverageCalculatedItemHolder m_AverageCalculatedItemHolder;
      private ZoneAveragesUpdater m_ZoneAveragesUpdater;
      private readonly MeasurementCompleteBroadcaster m_MeasurementCompleteBroadcaster;

      public SheetsModel(IJobSheetSide jobSheetSide, ICMModeState cmModeState)
      {
         m_JobSheetSide = jobSheetSide;
         _cmModeState = cmModeState;
         // The broadcaster must be assigned before AddZoneAveragesUpdater runs, because that
         // method subscribes through the MeasurementCompleteBroadcaster property and would
         // dereference null otherwise.
         m_MeasurementCompleteBroadcaster = new MeasurementCompleteBroadcaster();
         RemoveAllSheets();
         AddZoneAveragesUpdater();
      }

      protected SheetsModel()
      {
      }

      /// <summary>
      /// Creates a fresh holder and updater and attaches UpdateZoneAverages to the broadcaster's
      /// post-calculation event; nothing in this class detaches it.
      /// </summary>
      private void AddZoneAveragesUpdater()
      {
         m_AverageCalculatedItemHolder = new AverageCalculatedItemHolder();
         m_ZoneAveragesUpdater = new ZoneAveragesUpdater(m_AverageCalculatedItemHolder, new ZoneAveragesBuilder());
         MeasurementCompleteBroadcaster.eBroadcastMeasurementCompletePostCalculation += m_ZoneAveragesUpdater.UpdateZoneAverages;
      }

      public ZoneAveragesUpdater GetZoneAveragesUpdater()
      {
         return m_ZoneAveragesUpdater;
      }

      /// <summary>
      /// Starts over with no rows, no OK sheet on either side and both imported flags false; the
      /// averages holder and updater are left as they are.
      /// </summary>
      public void RemoveAllSheets()
      {
         m_Sheets = new SidedSheetArrayList();
         m_OKSheets = new Sheet[2];
         m_bImportedOKSheet = new bool[2];
      }

      public MeasurementCompleteBroadcaster MeasurementCompleteBroadcaster
      {
         get
         {
            return m_MeasurementCompleteBroadcaster;
         }
      }

      public void SetImported(bool bImported)
      {
         SetImported(bImported, m_JobSheetSide.IsSheetFront());
      }

      public bool HasImported()
      {
         return m_bImportedOKSheet[m_JobSheetSide.IsSheetFront() ? 0 : 1];
      }

      /// <summary>
      /// get the OK sheet of the given side
      /// </summary>
      public virtual Sheet GetOKSheet(bool bFront)
      {
         return m_OKSheets[bFront ? 0 : 1];
      }

      /// <summary>
      /// Slot and imported flag are always written together, so the flag describes the sheet now in
      /// the slot; passing null clears the slot.
      /// </summary>
      private void SetOKSheet(Sheet sheet, bool bFront, bool bImported)
      {
         m_OKSheets[bFront ? 0 : 1] = sheet;
         SetImported(bImported, bFront);
      }

      public virtual Sheet GetSheet(int iSheetIndex)
      {
         // Index -1 is not a list row: it returns the current side's OK sheet, which may be
         // imported and so sit in no row at all.
         if (iSheetIndex == (int)SheetStateController.IMPORTED_OK_SHEET_INDEX)
         {
            return GetOKSheet();
         }
         return (Sheet)m_Sheets.Get(iSheetIndex, m_JobSheetSide.IsSheetFront());
      }

      public virtual Sheet GetSheet(int iSheetIndex, bool isFront)
      {
         if (iSheetIndex == (int)SheetStateController.IMPORTED_OK_SHEET_INDEX)
         {
            return GetOKSheet(isFront);
         }
         return (Sheet)m_Sheets.Get(iSheetIndex, isFront);
      }

      public Sheet GetOKSheet()
      {
         return GetOKSheet(m_JobSheetSide.IsSheetFront());
      }

      private void SetImported(bool bIsImported, bool bFront)
      {
         m_bImportedOKSheet[bFront ? 0 : 1] = bIsImported;
      }

      public virtual ArrayList GetSheets(bool isFront)
      {
         return m_Sheets.GetElementsArray(isFront);
      }

      public void SetAveragedCalculationItems(ICollection collection)
      {
         m_AverageCalculatedItemHolder.SetAveragedCalculationItems(collection);
      }

      /// <summary>
      /// Averages are reset before the new empty sheet is added; listeners then hear sheet-added,
      /// the last row's mode and a reset, and only after that the sheet information.
      /// </summary>
      public void OnNewMeasurement()
      {
         ResetAverageCalculatedItems();
         AddSheet();
         if (eSheetsModelBroadcastSheetAddedDelegate != null)
         {
            eSheetsModelBroadcastSheetAddedDelegate();
         }

         // The row count after adding is the 1-based number of the last row: with 3 rows it passes
         // 3, and GetSheetState reads index 2.
         FireSheetsModelBroadcastSheetMode(GetSheetState(m_Sheets.GetNumberElements()));
         if (eSheetsModelBroadcastResetDelegate != null)
         {
            eSheetsModelBroadcastResetDelegate();
         }

         BroadcastSheetInformation(m_Sheets.GetNumberElements(), GetSheet(GetNumOfElement() - 1).CreationTime);
      }

      public void OnNewZoneEvent(int iZoneNumber, MeasuredColorBarSegment[] newZone)
      {
         // Zones always go to the current side's sheet in the last row; when that slot is empty
         // the zone is dropped with no broadcast.
         var sheet = GetSheet(GetNumOfElement() - 1);
         if (sheet == null)
         {
            return;
         }

         sheet.AppendNewZone(iZoneNumber, newZone);
         // The appended sheet is written back into its slot, and listeners hear about the zone
         // only when ReplaceAt reports success.
         if (!m_Sheets.ReplaceAt(GetNumOfElement() - 1, m_JobSheetSide.IsSheetFront(), sheet))
         {
            return;
         }

         if (eSheetsModelBroadcastZoneDelegate != null)
         {
            eSheetsModelBroadcastZoneDelegate(iZoneNumber, newZone);
         }
      }

      public void OnMeasurementDoneEvent()
      {
         Sheet sheet = GetSheet(GetNumOfElement() - 1);
         // The updater receives the sheet before the broadcast; its UpdateZoneAverages handler is
         // attached to the broadcaster's post-calculation event in AddZoneAveragesUpdater.
         m_ZoneAveragesUpdater.SetSheet(sheet);
         MeasurementCompleteBroadcaster.OnMeasurementComplete(sheet.GetMinPrintedZone(), sheet.GetMaxPrintedZone());
      }

      /// <summary>
      /// Runs the same completion path as OnMeasurementDoneEvent for a sheet the caller chooses,
      /// rejecting null before anything changes.
      /// </summary>
      public void OnUpdateKeysOnOffStatusChange(Sheet currentSheet)
      {
         if (currentSheet == null)
         {
            throw new ArgumentNullException("currentSheet");
         }

         m_ZoneAveragesUpdater.SetSheet(currentSheet);
         MeasurementCompleteBroadcaster.OnMeasurementComplete(currentSheet.GetMinPrintedZone(),
                                                              currentSheet.GetMaxPrintedZone());
      }

      /// <summary>
      /// The imported sheet only fills the side's OK slot with the imported flag set; it joins no
      /// row, so it is reached through index -1 or GetOKSheet.
      /// </summary>
      public void AddImportedOKSheet(Sheet sheet, bool bIsFront)
      {
         SetOKSheet(sheet, bIsFront, true);
      }

      /// <summary>
      /// Sheet numbers are 1-based, so number 1 goes to row 0. A sheet already in OK state also
      /// replaces that side's OK sheet, with the imported flag cleared.
      /// </summary>
      public void AddSheet(Sheet sheet, bool bIsFront, int iSheetNumber)
      {
         m_Sheets.Add(sheet, bIsFront, iSheetNumber - 1);
         if (sheet.GetState() == ESheetState.EOKSheet)
         {
            SetOKSheet(sheet, bIsFront, false);
         }
      }

      public virtual void ResetAverageCalculatedItems()
      {
         m_AverageCalculatedItemHolder.ResetAverageCalculatedItems();
      }

      // implement Visitor
      public virtual int GetNumOfElement()
      {
         return m_Sheets.GetNumberElements();
      }

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastSheetMode(ESheetState sheetState);

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastZoneDelegate(int iZoneNumber, MeasuredColorBarSegment[] zone);

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastResetDelegate();

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastSheetAddedDelegate();

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastSheetChangedCompleteDelegate(int iMinPrintedZone, int iMaxPrintedZone);

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastSheetChangedCompletePostDelegate(int iMinPrintedZone, int iMaxPrintedZone);

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelBroadcastLoadSheetDelegate(DateTime timeStamp, ESheetState sheetState, int iCurrentSheetNumber,
                                                            int iNumberOfSheets);

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelSheetLoadingBegin();

      /*lint -e{1536} Exposing field for simplicity */
      public delegate void SheetsModelSheetLoadingEnd(int iMinPrintedZone, int iMaxPrintedZone, bool bEmptySheet,
                                                      bool bLastSheet);
      /// <summary>
      /// Replays one current-side sheet to all listeners and returns true on every path, including
      /// an empty slot. Index -1 loads the side's OK sheet and announces it as sheet number 0.
      /// </summary>
      public bool Load(int iIndexElement)
      {
         var sheet = GetSheet(iIndexElement);
         // reset the visitors to intialize them to a known state, then send the data to update them with current state of sheet
         ResetSheetModelListeners();
         if (sheet == null)
         {
            // Sheet at iIndexElement is not defined. It could happen if the user cancel before the end of a measurement
            return true;
         }
         BroadcastSheetLoadBegin();

         // broadcast the ESheetState, so the V shape knows if it should display the target, or the sheet state at the end of the average calculation event
         FireSheetsModelBroadcastSheetMode(GetSheetState(iIndexElement + 1));
         // Listeners get 1-based sheet numbers, so index 4 is announced as sheet 5.
         BroadcastSheetInformation(iIndexElement + 1, sheet.CreationTime);
         // broadcast the actual data, and waits for any visitor to ask for pause.
         var broadcaster = new ZoneBroadcaster(sheet, iIndexElement);
         // Broadcast can call back BroadcastZone and OnSheetChangedDoneEvent through these two
         // events; both are detached again once it returns.
         broadcaster.eBroadcastZoneDelegate += BroadcastZone;
         broadcaster.eBroadcastMeasurementCompleteDelegate += OnSheetChangedDoneEvent;
         broadcaster.Broadcast();
         broadcaster.eBroadcastZoneDelegate -= BroadcastZone;
         broadcaster.eBroadcastMeasurementCompleteDelegate -= OnSheetChangedDoneEvent;

         // It may have been found empty when the measurement was performed  For example, the user pushes "cancel"
         // BEFORE the end of the first zone.
         BroadcastSheetLoadEnd(sheet.GetMinPrintedZone(), sheet.GetMaxPrintedZone(), sheet.IsEmpty(), IsLastElement(iIndexElement));
         return true;
      }

      /// <summary>
      /// After the reset, sheet number 0 is announced with DateTime.MinValue. Number 0 maps to
      /// index -1, so the reported state is the side's OK sheet state, or EInvalid when there is
      /// none.
      /// </summary>
      public void LoadEmptyElement()
      {
         // reset the visitors to intialize them to a known state, then send the data to update them with current state of sheet
         ResetSheetModelListeners();
         BroadcastSheetInformation(0, DateTime.MinValue);
      }

      public void ResetSheetModelListeners()
      {
         if (eSheetsModelBroadcastResetDelegate != null)
         {
            eSheetsModelBroadcastResetDelegate();
         }
      }

      public virtual object GetElement(int iIndexElement)
      {
         return GetSheet(iIndexElement);
      }

      /// <summary>
      /// Takes a row index with no side and returns that row's objects, which
      /// SheetStateController.ReplaceAllOkSheetByProduction walks to turn OK sheets into
      /// production.
      /// </summary>
      public object[] GetElements(int iIndexElement)
      {
         return m_Sheets.Get(iIndexElement);
      }

      /// <summary>
      /// Walks the rows from the last one down to 0 and returns the first current-side sheet that
      /// exists and is not empty; returns null when the side is empty or every sheet on it is
      /// empty.
      /// </summary>
      public virtual object GetLastNonEmptyElementForCurrentSide()
      {
         if (m_Sheets.IsEmptySide(m_JobSheetSide.IsSheetFront()))
         {
            return null;

         }
         for (int i = m_Sheets.GetNumberElements() - 1; i >= 0; i--)
         {
            var sheet = (Sheet)m_Sheets.Get(i, m_JobSheetSide.IsSheetFront());
            if (sheet != null && sheet.IsEmpty() == false)
            {
               return m_Sheets.Get(i, m_JobSheetSide.IsSheetFront());
            }
         }
         return null;
      }

      public bool IsEmpty()
      {
         return m_Sheets.IsEmptySide(m_JobSheetSide.IsSheetFront());
      }

      /// <summary>
      /// In perfecting, an empty front or an empty back counts; otherwise only the current side
      /// matters.
      /// </summary>
      public bool IsAnySideEmpty()
      {
         if (m_JobSheetSide.IsPerfecting())
         {
            return m_Sheets.IsEmptyAnySide();
         }
         return IsEmpty();
      }

      public void DeleteElement(int iIndexElement)
      {
         // Index -1 only clears the current side's OK slot and its imported flag; the rows are
         // untouched.
         if (iIndexElement == (int)SheetStateController.IMPORTED_OK_SHEET_INDEX)
         {
            SetOKSheet(null, m_JobSheetSide.IsSheetFront(), false);
            return;
         }

         if (!m_Sheets.IsValidIndex(iIndexElement))
         {
            throw new ArgumentException(string.Format("Sheet could not be deleted. Invalid sheet index: [{0}].", iIndexElement));
         }

         // Deleting the sheet that is in OK state also empties the side's OK slot, so GetOKSheet
         // does not keep returning a sheet that has left the list.
         if (((Sheet)m_Sheets.Get(iIndexElement, m_JobSheetSide.IsSheetFront())).GetState() == ESheetState.EOKSheet)
         {
            SetOKSheet(null, m_JobSheetSide.IsSheetFront(), false);
         }
         m_Sheets.Delete(iIndexElement, m_JobSheetSide.IsSheetFront());
      }

      /// <summary>
      /// True only for the final row: with 5 rows, index 4 gives 4 + 1 == 5.
      /// </summary>
      private bool IsLastElement(int iElementIndex)
      {
         return iElementIndex + 1 == GetNumOfElement();
      }

      private void BroadcastSheetLoadBegin()
      {
         // The event is copied to a local before the null check, so a handler removed between the
         // check and the call cannot leave a null delegate to invoke.
         var loaded = eSheetLoadBegin;
         if (loaded != null)
         {
            loaded();
         }
      }

      private void FireSheetsModelBroadcastSheetMode(ESheetState eSheetState)
      {
         var broadcastSheetMode = eSheetsModelBroadcastSheetMode;
         if (broadcastSheetMode != null)
         {
            broadcastSheetMode(eSheetState);
         }
      }

      private void BroadcastSheetLoadEnd(int iMinZonePrinted, int iMaxZonePrinted, bool bEmptySheet, bool bLastSheet)
      {
         var end = eSheetLoadEnd;
         if (end != null)
         {
            end(iMinZonePrinted, iMaxZonePrinted, bEmptySheet, bLastSheet);
         }
      }

      /// <summary>
      /// Takes a 1-based sheet number; the state is looked up only when someone listens, and the
      /// total row count is sent along.
      /// </summary>
      protected void BroadcastSheetInformation(int iCurrentSheetNumber, DateTime timeStamp)
      {
         if (eSheetsModelBroadcastLoadSheet != null)
         {
            var elementSheetState = GetSheetState(iCurrentSheetNumber);
            eSheetsModelBroadcastLoadSheet(timeStamp, elementSheetState, iCurrentSheetNumber, m_Sheets.GetNumberElements());
         }
      }

      /// <summary>
      /// Converts the 1-based number back to an index: number 1 reads row 0, and number 0 reads
      /// index -1, the OK sheet. An empty slot yields EInvalid.
      /// </summary>
      private ESheetState GetSheetState(int iCurrentSheetNumber)
      {
         var item = GetSheet(iCurrentSheetNumber - 1);
         var elementSheetState = ESheetState.EInvalid;
         if (item != null)
         {
            elementSheetState = item.GetState();
         }
         return elementSheetState;
      }

      protected void BroadcastZone(int iZoneNumber, MeasuredColorBarSegment[] zone)
      {
         if (eSheetsModelBroadcastZoneDelegate != null)
         {
            eSheetsModelBroadcastZoneDelegate(iZoneNumber, zone);
         }
      }

      protected void AddSheet()
      {
         var bIsFront = m_JobSheetSide.IsSheetFront();
         // In perfecting with continuous measurement, a front measurement that follows a back-only
         // row is added at the last row's index. This places it in the last row next to that back
         // sheet instead of opening a new row.
         if (m_JobSheetSide.IsPerfecting() && bIsFront && _cmModeState.CMModeEnabled &&
                  m_Sheets.HasValidLastObject(true) == false && m_Sheets.HasValidLastObject(false))
         {
            // Example: with rows 0 to 2 and only a back sheet in row 2, the new front sheet goes
            // to index 3 - 1 = 2.
            m_Sheets.Add(new Sheet(), bIsFront, m_Sheets.GetNumberElements() - 1);
            return;
         }
         m_Sheets.Add(new Sheet(), bIsFront);
      }

      /*lint -e{818} Remove warning about parameter could be declared as pointing to constant data since this method has the readily same signature as a delegate to this method.*/
      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
      protected void OnSheetChangedDoneEvent(int iSheetIndex, int iMinPrintedZone, int iMaxPrintedZone)
      {
         var sheet = GetSheet(iSheetIndex);
         // Only list sheets (index 0 or more) resync the OK slot, so replaying the imported OK
         // sheet keeps its imported flag. A list sheet in OK state becomes the side's OK sheet,
         // and a sheet that was the OK sheet but lost that state clears the slot.
         if (iSheetIndex > (int)SheetStateController.IMPORTED_OK_SHEET_INDEX)
         {
            // if we are dealing with OK Sheet.
            if (sheet.GetState() == ESheetState.EOKSheet)
            {
               SetOKSheet(sheet, m_JobSheetSide.IsSheetFront(), false);
            }
            else
            if (GetOKSheet() == sheet)
            {
               SetOKSheet(null, m_JobSheetSide.IsSheetFront(), false);
            }
         }
         
         // Each subscriber is called on its own from the invocation list. The first one that
         // throws is rethrown as an ApplicationException carrying its message, which stops the
         // remaining handlers and the post event.
         if (eSheetsModelBroadcastSheetChangedCompleteDelegate != null)
         {
           foreach (SheetsModelBroadcastSheetChangedCompleteDelegate d in eSheetsModelBroadcastSheetChangedCompleteDelegate.GetInvocationList())
           {
              try
              {
                 d(sheet.GetMinPrintedZone(), sheet.GetMaxPrintedZone());
              }
              catch (Exception e)
              {
                 throw new ApplicationException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Measurement Done Event Failed" + "{0}" +"{1}"), "\r\n", e.Message));
              }
           }
         }

         // The post event runs only after every change-complete handler has returned without
         // throwing, and it fails the same way.
         if (eSheetsModelBroadcastSheetChangedCompletePostDelegate != null)
         {
           foreach (SheetsModelBroadcastSheetChangedCompletePostDelegate d in eSheetsModelBroadcastSheetChangedCompletePostDelegate.GetInvocationList())
           {
              try
              {
                 d(sheet.GetMinPrintedZone(), sheet.GetMaxPrintedZone());
              }
              catch (Exception e)
              {
                 throw new ApplicationException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Measurement Done Event Failed" + "{0}" +"{1}"), "\r\n", e.Message));
              }
           }
         }

      }

   }
}
