// Stands in for the maker's AlraLio.Collections.Set: a collection that holds each element once, in
// the order added (the sheet report's set of attribute types).
using System;
using System.Collections;

namespace AlraLio.Collections
{
    [Serializable]
    public class Set : ICollection
    {
        private readonly ArrayList m_elements = new ArrayList();

        public Set()
        {
        }

        public Set(ICollection elements)
        {
            foreach (object element in elements)
            {
                Add(element);
            }
        }

        /// <summary>
        /// Adds the element unless the set holds it already; true when it was added.
        /// </summary>
        public bool Add(object element)
        {
            if (m_elements.Contains(element))
            {
                return false;
            }
            m_elements.Add(element);
            return true;
        }

        public bool Contains(object element)
        {
            return m_elements.Contains(element);
        }

        public int Count
        {
            get { return m_elements.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return m_elements.SyncRoot; }
        }

        public void CopyTo(Array array, int index)
        {
            m_elements.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return m_elements.GetEnumerator();
        }
    }
}
