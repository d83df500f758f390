using System;
using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// The measured patches of one colour bar tier in one ink zone, in the order they were added
    /// until sorted.
    /// </summary>
    [Serializable]
    public class MeasuredColorBarSegment : IMeasuredColorBarSegment
    {
        private ArrayList m_alPatches = new ArrayList();

        public PatchMeasured this[int iIndex]
        {
            get { return (PatchMeasured)m_alPatches[iIndex]; }
        }

        public int Count
        {
            get { return m_alPatches.Count; }
        }

        /// <summary>
        /// The segment is not synchronized; callers that share it across threads lock SyncRoot
        /// themselves.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return m_alPatches.SyncRoot; }
        }

        public void AddPatchMeasured(PatchMeasured patch)
        {
            m_alPatches.Add(patch);
        }

        public void AddRange(MeasuredColorBarSegment segment)
        {
            // The same patch objects end up in both segments; none are copied.
            m_alPatches.AddRange(segment.m_alPatches);
        }

        public void Remove(PatchMeasured patch)
        {
            m_alPatches.Remove(patch);
        }

        public void Clear()
        {
            m_alPatches.Clear();
        }

        public void Sort(IComparer comparer)
        {
            // This reorders the patches in place. ArrayList.Sort is not stable, so patches that
            // compare equal may swap.
            m_alPatches.Sort(comparer);
        }

        public bool DoesPatchMeasuredExist(int index)
        {
            // Out-of-range indexes and null entries give false instead of throwing.
            return index >= 0 && index < m_alPatches.Count && m_alPatches[index] != null;
        }

        /// <summary>
        /// A new segment with the patches at positions iFromPatch to iToPatch, both included.
        /// </summary>
        public MeasuredColorBarSegment GetMeasuredColorBarSegment(int iFromPatch, int iToPatch)
        {
            MeasuredColorBarSegment segment = new MeasuredColorBarSegment();
            // An end past the last patch is clipped: with 5 patches, 3 to 10 gives patches 3 and
            // 4. A start after the end gives an empty segment, and a negative start throws.
            for (int i = iFromPatch; i <= iToPatch && i < m_alPatches.Count; i++)
            {
                segment.AddPatchMeasured(this[i]);
            }
            return segment;
        }

        public void CopyTo(Array array, int index)
        {
            m_alPatches.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return m_alPatches.GetEnumerator();
        }
    }
}
