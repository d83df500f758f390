/*
 * Collects measured color-bar patches into two tier slots for each of two groups, in and out,
 * chosen by the managedOut flag. It also records every added patch number so HasPatch can answer
 * membership. AddPatch routes a patch to the segment at its tier index, and
 * GetMeasuredColorBarSegment hands back the live array for one group. Clear empties the segments
 * and the number list but keeps the same segment objects.
 */
using System;
using System.Collections.Generic;

namespace ATSIICore.OutputGenerator
{
    public class PatchMeasuredCollector
    {
        private readonly ColorBar.MeasuredColorBarSegment[] _measuredIn;
        private readonly ColorBar.MeasuredColorBarSegment[] _measuredOut;
        /// <summary>
        /// Patch numbers in the order they were added; duplicates are kept, because List.Add does
        /// not check for them.
        /// </summary>
        private readonly List<int> _collectedPatchNumbers;

        public PatchMeasuredCollector()
        {
            // Both arrays have length 2, so the only valid tier indexes are 0 and 1; the loop
            // below fills every slot, and Clear walks the same length.
            _measuredIn = new ColorBar.MeasuredColorBarSegment[2];     //TICKET# 1508386
            _measuredOut = new ColorBar.MeasuredColorBarSegment[2];   //TICKET# 1508386
            _collectedPatchNumbers = new List<int>();

            for (int i = 0; i < _measuredIn.Length; ++i) //TICKET# 1508386
            {
                _measuredIn[i] = new ColorBar.MeasuredColorBarSegment();
                _measuredOut[i] = new ColorBar.MeasuredColorBarSegment();
            }
        }

        public bool HasPatch(int patchNumber)
        {
            return _collectedPatchNumbers.Contains(patchNumber);
        }

        public void Clear()
        {
            for (int i = 0; i < _measuredIn.Length; i++) //TICKET# 1508386
            {
                _measuredIn[i].Clear();
                _measuredOut[i].Clear();
            }
            _collectedPatchNumbers.Clear();
        }

        /// <summary>
        /// tier must be 0 or 1; any other value throws IndexOutOfRangeException before the patch
        /// number is recorded, so HasPatch stays unchanged.
        /// </summary>
        public virtual void AddPatch(ColorBar.PatchMeasured patch, int tier, bool managedOut)
        {
            if (managedOut)
            {
                _measuredOut[tier].AddPatchMeasured(patch); //TICKET# 1508386
            }
            else
            {
                _measuredIn[tier].AddPatchMeasured(patch); //TICKET# 1508386
            }
            _collectedPatchNumbers.Add(patch.PatchNumber);
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so the caller sees later AddPatch and
        /// Clear changes and can alter the stored segments.
        /// </summary>
        public virtual ColorBar.MeasuredColorBarSegment[] GetMeasuredColorBarSegment(bool managedOut)//TICKET# 1508386
        {
            if (managedOut)
            {
                return _measuredOut;
            }
            else
            {
                return _measuredIn;
            }
        }
    }
}
