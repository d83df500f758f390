/*
 * Maps a sheet state to a display color: make-ready gets a light blue, OK sheets and production
 * share one green, and every other state falls back to white.
 */
using System.Drawing;
using ATSIICore;
using ATSII.Utilities;

namespace ATSIICore.Sheets
{
   public class SheetStateUtility
   {

      public SheetStateUtility()
      {
         
      }

      public System.Drawing.Color GetColor(ESheetState eSheetState)
      {
         switch (eSheetState)
         {
            case ESheetState.EMakeReady:
               return Color.FromArgb(150, 210, 255);

            case ESheetState.EOKSheet:
            case ESheetState.EProduction:
               return Color.FromArgb(0, 255, 0);

            default:
               return Color.White;

         }

      }
   }
}
