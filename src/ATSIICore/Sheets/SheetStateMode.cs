/*
 * Keeps one current sheet-state mode per sheet side, with the front in the top field and the back
 * in the bottom field, and takes the side from the job side whenever a caller passes none. An
 * OK-sheet state is never kept as a mode; it is stored as production instead.
 */
using System;

namespace ATSIICore.Sheets
{
   /// <summary>
   /// Convenience class to encapsulate the current sheetstate mode, and to hide the complexity when in perfecting mode. 
   /// </summary>
   [Serializable]
   public class SheetStateMode
   {
      protected IJobSheetSide m_JobSheetSide;
      protected ESheetState m_CurrentModeTop;
      protected ESheetState m_CurrentModeBottom;

      public SheetStateMode(IJobSheetSide JobSheetSide)
      {
         m_JobSheetSide = JobSheetSide;
      }

      public void SetCurrentMode(ESheetState eSheetState)
      {
         SetCurrentMode(eSheetState, m_JobSheetSide.IsSheetFront());
      }

      public void SetCurrentMode(ESheetState eSheetState, bool bFront)
      {
         if (bFront)
         {
            // Example: setting EOKSheet for the front stores EProduction, so GetCurrentMode(true)
            // then returns EProduction; the back follows the same rule.
            if (eSheetState == ESheetState.EOKSheet)
            {
               m_CurrentModeTop = ESheetState.EProduction;
            }
            else
            {
               m_CurrentModeTop = eSheetState;
            }
         }
         else
         {
            if (eSheetState == ESheetState.EOKSheet)
            {
               m_CurrentModeBottom = ESheetState.EProduction;
            }
            else
            {
               m_CurrentModeBottom = eSheetState;
            }
         }
      }

      public ESheetState GetCurrentMode()
      {
         return GetCurrentMode(m_JobSheetSide.IsSheetFront());
      }

      public ESheetState GetCurrentMode(bool bFront)
      {
         return bFront ? m_CurrentModeTop : m_CurrentModeBottom;
      }
   }
}
