using System;
using System.Collections;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// The sheets of a job, one list per side (front, back). Index i of both lists is sheet number
    /// i + 1 of the press run; a side that has no sheet at that index holds null there.
    /// </summary>
    [Serializable]
    public class SidedSheetArrayList
    {
        private readonly ArrayList m_front = new ArrayList();
        private readonly ArrayList m_back = new ArrayList();

        private ArrayList GetSide(bool bFront)
        {
            return bFront ? m_front : m_back;
        }

        /// <summary>
        /// Appends to the given side.
        /// </summary>
        public void Add(object element, bool bFront)
        {
            GetSide(bFront).Add(element);
        }

        /// <summary>
        /// Puts the element at the given index of the side, filling any gap before it with null.
        /// </summary>
        public void Add(object element, bool bFront, int iIndex)
        {
            ArrayList side = GetSide(bFront);
            while (side.Count < iIndex)
            {
                side.Add(null);
            }
            if (iIndex < side.Count)
            {
                side[iIndex] = element;
            }
            else
            {
                side.Add(element);
            }
        }

        /// <summary>
        /// The element of the side at the index, null when the side has none there.
        /// </summary>
        public object Get(int iIndex, bool bFront)
        {
            ArrayList side = GetSide(bFront);
            return (iIndex >= 0 && iIndex < side.Count) ? side[iIndex] : null;
        }

        /// <summary>
        /// The elements of both sides at the index (front first, missing ones left out); null for
        /// an invalid index.
        /// </summary>
        public object[] Get(int iIndex)
        {
            if (!IsValidIndex(iIndex))
            {
                return null;
            }
            ArrayList elements = new ArrayList();
            foreach (bool bFront in new[] { true, false })
            {
                object element = Get(iIndex, bFront);
                if (element != null)
                {
                    elements.Add(element);
                }
            }
            return elements.ToArray();
        }

        public void Delete(int iIndex, bool bFront)
        {
            ArrayList side = GetSide(bFront);
            if (iIndex >= 0 && iIndex < side.Count)
            {
                side.RemoveAt(iIndex);
            }
        }

        public bool ReplaceAt(int iIndex, bool bFront, object element)
        {
            ArrayList side = GetSide(bFront);
            if (iIndex < 0 || iIndex >= side.Count)
            {
                return false;
            }
            side[iIndex] = element;
            return true;
        }

        public ArrayList GetElementsArray(bool bFront)
        {
            return new ArrayList(GetSide(bFront));
        }

        /// <summary>
        /// The number of sheets of the longer side.
        /// </summary>
        public int GetNumberElements()
        {
            return Math.Max(m_front.Count, m_back.Count);
        }

        /// <summary>
        /// Whether the last sheet row holds an element on the given side.
        /// </summary>
        public bool HasValidLastObject(bool bFront)
        {
            return Get(GetNumberElements() - 1, bFront) != null;
        }

        public bool IsValidIndex(int iIndex)
        {
            return iIndex >= 0 && iIndex < GetNumberElements();
        }

        public bool IsEmptySide(bool bFront)
        {
            return GetSide(bFront).Count == 0;
        }

        public bool IsEmptyAnySide()
        {
            return IsEmptySide(true) || IsEmptySide(false);
        }
    }
}
