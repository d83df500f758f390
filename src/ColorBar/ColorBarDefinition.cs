using System;
using ATSIICore;

namespace ColorBar
{
    /// <summary>
    /// A named colour bar: its type, comments, height and the segment that holds its patches.
    /// The parameterless constructor makes an empty normal bar that subclasses fill with AddPatch.
    /// </summary>
    [Serializable]
    public class ColorBarDefinition
    {
        private string m_strName;
        private EColorbarType m_eColorbarType;
        private string m_strComments;
        private int m_iHeight;
        private int m_iPatchWidth;
        private ColorBarSegment m_colorBarSegment;
        /// <summary>
        /// This field is not serialized, so a deserialized bar has null application options.
        /// </summary>
        [NonSerialized]
        private TestableApplicationOptions m_applicationOptions;

        /// <summary>
        /// The result has an empty name and comments, zero height and patch width, and an empty
        /// segment.
        /// </summary>
        public ColorBarDefinition()
            : this("", EColorbarType.NormalBar, "", 0, 0, new ColorBarSegment(), new TestableApplicationOptions())
        {
        }

        public ColorBarDefinition(string strName, EColorbarType eColorbarType, string strComments, int iHeight,
            int iPatchWidth, ColorBarSegment colorBarSegment, TestableApplicationOptions applicationOptions)
        {
            m_strName = strName;
            m_eColorbarType = eColorbarType;
            m_strComments = strComments;
            m_iHeight = iHeight;
            m_iPatchWidth = iPatchWidth;
            m_colorBarSegment = colorBarSegment;
            m_applicationOptions = applicationOptions;
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public string Comments
        {
            get { return m_strComments; }
            set { m_strComments = value; }
        }

        public EColorbarType ColorbarType
        {
            get { return m_eColorbarType; }
        }

        /// <summary>
        /// The stored height is a whole number widened to double.
        /// </summary>
        public double Height
        {
            get { return m_iHeight; }
        }

        public int PatchWidth
        {
            get { return m_iPatchWidth; }
        }

        public ColorBarSegment ColorBarSegment
        {
            get { return m_colorBarSegment; }
        }

        /// <summary>
        /// Patches are appended, so the call order is the bar order.
        /// </summary>
        public void AddPatch(Patch patch)
        {
            m_colorBarSegment.Patches.Add(patch);
        }

        /// <summary>
        /// The patches in bar order.
        /// </summary>
        public Patch[] GetPatches()
        {
            // Each call returns a new array, but the patches themselves are shared with the
            // segment. Any list entry that is not a Patch throws InvalidCastException.
            return (Patch[])m_colorBarSegment.Patches.ToArray(typeof(Patch));
        }
    }
}
