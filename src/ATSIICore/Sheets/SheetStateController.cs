using System;
using System.Diagnostics.CodeAnalysis;
using ATSIICore.Exceptions;

namespace ATSIICore.Sheets
{
   /// <summary>
   /// Update the various sheets models when the sheet state changes, and broadcast change to display element when needed.
   /// </summary>
   public class SheetStateController : IOKSheetMonitor
   {
      public delegate void SheetStateChangedDelegate(int iSheetNumber, ESheetState eSheetState);
            /// <summary>
            /// Returned by GetOKSheetIndex when no listed or imported OK sheet exists. It differs
            /// from -1, which means the imported OK sheet.
            /// </summary>
            public const int NO_OK_SHEET_SET = -2;
      public const int IMPORTED_OK_SHEET_INDEX = -1;

      public delegate void SheetStateModeChangedDelegate(ESheetState eSheetState);
      public event SheetStateModeChangedDelegate eSheetStateModeChanged;
      public event SheetStateChangedDelegate eSheetStateChanged;

      private ISheetsModel m_ModelVisitor;
      private bool m_bRetargetAllSheets;
      protected SheetStateMode m_CurrentMode;

      public SheetStateController(ISheetsModel modelVisitor, bool bRetargetAllSheets, SheetStateMode JobSheetState)
      {
         ReInit(modelVisitor, bRetargetAllSheets, JobSheetState);
      }

      protected SheetStateController()
      {
      }

      public void ReInit(ISheetsModel modelVisitor, bool bRetargetAllSheets, SheetStateMode JobSheetState)
      {
         m_CurrentMode = JobSheetState;
         m_ModelVisitor = modelVisitor;
         m_bRetargetAllSheets = bRetargetAllSheets;
      }

      /// <summary>
      /// The newest sheet takes the side's current mode.
      /// </summary>
      public void OnNewSheetEvent()
      {
         SetSheetState(m_ModelVisitor.GetNumOfElement() - 1, m_CurrentMode.GetCurrentMode());
      }

      /// <summary>
      /// Makes one sheet the OK sheet. With retargeting, earlier sheets become make-ready and later
      /// ones production; otherwise only the previous OK sheet is changed back to production.
      /// Returns false as soon as any sheet cannot be changed.
      /// </summary>
      public virtual bool SetSheetAsOKSheet(int iSheetIndex, bool bSetAllSide)
      {
         // Remove the "RETARGETED" OK Sheet and set the target file as a normal sheet.
         var iOldOKSheetIndex = GetOKSheetIndex();// Search in the side only.

         // There is no OK sheet for the opposite side.
         if (bSetAllSide)
         {
            // Clears OK status on every side, leaving at most one OK sheet per side.
            ReplaceAllOkSheetByProduction();
         }

         if (!SetSheetState(iSheetIndex, ESheetState.EOKSheet))
         {
            return false;
         }
         /*lint -e{850}  Infinite loop possible */
         for (var t = 0; t < m_ModelVisitor.GetNumOfElement(); t++)
         {
            if (m_bRetargetAllSheets)
            {
               if (t < iSheetIndex && !SetSheetState(t, ESheetState.EMakeReady))
               {
                  return false;
               }
               if (t > iSheetIndex && !SetSheetState(t, ESheetState.EProduction))
               {
                  return false;
               }

            }
            else
            {
               // Only one sheet to fix, OK sheet + current production
               if (t == iOldOKSheetIndex && t != iSheetIndex && !SetSheetState(t, ESheetState.EProduction))
               {
                  return false;
               }
            }
         }
         // New sheets after an OK sheet are production.
         SetCurrentMode(ESheetState.EProduction);
         return true;
      }

      protected void SetCurrentMode(ESheetState eSheetState)
      {
         m_CurrentMode.SetCurrentMode(eSheetState);
         OnSheetStateModeChanged();
      }

      protected void ReplaceAllOkSheetByProduction()
      {
         // Only one OK Sheet per side, perfecting counts as 2.
         /*lint -e{850}  Infinite loop possible */
         for (var t = 0; t < m_ModelVisitor.GetNumOfElement(); t++)
         {
            var o = m_ModelVisitor.GetElements(t);
            if (o == null)
            {
               // Stops at the first missing row; later rows are not checked.
               return;
            }
            for (var i = 0; i < o.Length; i++)
            {
               var ism = (ISheetState)o[i];
               if (ism.GetState() == ESheetState.EOKSheet)
               {
                  ism.SetState(ESheetState.EProduction);
               }
            }
         }
      }

      public void SetCurrentModeAsMakeReady()
      {
         SetCurrentMode(ESheetState.EMakeReady);
      }

      public void SetCurrentModeAsProduction()
      {
         SetCurrentMode(ESheetState.EProduction);
      }

      public ESheetState GetCurrentMode()
      {
         return m_CurrentMode.GetCurrentMode();
      }

      public void SetSheetAs(int iSheetIndex, ESheetState eSheetState)
      {
         if (!SetSheetState(iSheetIndex, eSheetState))
         {
            throw new ApplicationException(string.Format(ResourceBundleATSIICore.GetResourceBundle().GetString("Could not change the mode of Sheet Number:  {0}  to {1}"),
                                               iSheetIndex, eSheetState.ToString()));
         }
      }

      public bool SetSheetAsMakeReady(int iSheetIndex)
      {
         if (IsOKSheet(iSheetIndex))
         {
            return false;
         }
         return SetSheetState(iSheetIndex, ESheetState.EMakeReady);
      }

      public bool SetSheetAsProduction(int iSheetIndex)
      {
         if (IsOKSheet(iSheetIndex))
         {
            return false;
         }
         return SetSheetState(iSheetIndex, ESheetState.EProduction);
      }

      public ESheetState GetSheetState(int iSheetIndex)
      {
         var ism = m_ModelVisitor.GetSheet(iSheetIndex);
         // When the sheet is missing, the current mode stands in for its state.
         return ism == null ? m_CurrentMode.GetCurrentMode() : ism.GetState();
      }

      protected void OnSheetStateModeChanged()
      {
         if (eSheetStateModeChanged != null)
         {
            eSheetStateModeChanged(GetCurrentMode());
         }
      }

      private void OnSheetStateChanged(int iSheetNumber, ESheetState eSheetState)
      {
         var stateChanged = eSheetStateChanged;
         if (stateChanged != null)
         {
            stateChanged(iSheetNumber, eSheetState);
         }
      }

      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
      SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      protected bool SetSheetState(int iSheetIndex, ESheetState eSheetState)
      {
         try
         {
            m_ModelVisitor.GetSheet(iSheetIndex).SetState(eSheetState);
            OnSheetStateChanged(iSheetIndex + 1, eSheetState);
         }
         catch (System.NullReferenceException)
         {
            return false;
         }
         return true;
      }

      public virtual bool HasOKSheet()
      {
         return (GetOKSheetIndex() != NO_OK_SHEET_SET);
      }

      // get the index of Last sheet set to "OK SHEET" in the DataModel object
      public virtual int GetOKSheetIndex()
      {
         for (int i = 0; i < m_ModelVisitor.GetNumOfElement(); i++)
         {
            if (IsOKSheet(i))
            {
               return i;
            }
         }
         // It is possible for this case to occur where the ok sheet has not been brought into the side
         //  just from setting it as an ok sheet.  because when IsOKSheet() was called for the
         //  element Retargeted_OK_SHEET it would return true, but it is not really in the side yet.
         // It is not a real element of the list, because it does not have a sheet state.
         return m_ModelVisitor.GetOKSheet() != null ? (int)Sheets.SheetStateController.IMPORTED_OK_SHEET_INDEX : NO_OK_SHEET_SET;
      }

      protected bool IsOKSheet(int iSheetIndex)
      {
         return GetSheetState(iSheetIndex) == ESheetState.EOKSheet;
      }
   }
}
