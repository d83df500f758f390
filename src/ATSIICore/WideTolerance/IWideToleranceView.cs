/*
 * View contract that takes range limits, a value and a front-or-back label string. It raises
 * ValueUpdated and exposes GetValue for reading the value back.
 */
using System;

using AlraLio.Utility;

namespace ATSIICore.WideTolerance
{
   public interface IWideToleranceView
   {
      // SET
      void SetMinValue(double d);
      void SetMaxValue(double d);
      void SetValue(double d);
      void SetWideToleranceLabelBasedOnBackAndFront(String strFrontOrBack);

      // GET
      double GetValue();

      // EVENT
      event GenericEventHandler ValueUpdated;
   }
}
