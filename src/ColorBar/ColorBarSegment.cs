using System;
using System.Collections;

namespace ColorBar
{
    /// <summary>
    /// The patches of a colour bar definition, in bar order.
    /// </summary>
    [Serializable]
    public class ColorBarSegment : IColorBarSegment
    {
        private ArrayList m_alPatches = new ArrayList();

        public ArrayList Patches
        {
            get { return m_alPatches; }
            set { m_alPatches = value; }
        }

        public int Count
        {
            get { return m_alPatches.Count; }
        }
    }
}
