/*
 * Collection of measured patches that can be indexed, sorted with a comparer, tested for a patch
 * at an index, or cut into a sub-segment between two patch indices.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ColorBar
{
   public interface IMeasuredColorBarSegment : ICollection
    {
      /// <summary>
        /// Returns specified patch
        /// </summary>
        PatchMeasured this[Int32 iIndex] { get;}

        void Sort(IComparer comparer);
        Boolean DoesPatchMeasuredExist(Int32 index);
        MeasuredColorBarSegment GetMeasuredColorBarSegment(Int32 iFromPatch, Int32 iToPatch);
    }
}
