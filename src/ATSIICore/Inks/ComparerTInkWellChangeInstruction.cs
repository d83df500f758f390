/*
 * Orders ink-well change instructions by the numeric order of their EInkWellAction values, for
 * non-generic sorting APIs that accept an IComparer.
 */
using System;
using System.Collections.Generic;

namespace ATSIICore.Inks
{
  public class ComparerTInkWellChangeInstruction : System.Collections.IComparer
  { 
    #region IComparer Members

    public int Compare(object x, object y)
    {
      // Both arguments are cast directly, so any object that is not a TInkWellChangeInstruction
      // makes Compare throw InvalidCastException instead of returning an ordering.
      TInkWellChangeInstruction comparerOne = (TInkWellChangeInstruction)x;

      TInkWellChangeInstruction comparerTwo = (TInkWellChangeInstruction)y;

      //This is an InkWellAction
      EInkWellAction otherOne = comparerOne.InkWellAction;

      EInkWellAction otherTwo = comparerTwo.InkWellAction;

      // Enum CompareTo compares the underlying numeric values, so the order follows the enum's
      // declared values, not the action names.
      return otherOne.CompareTo(otherTwo);
    }

    #endregion
  }
}
