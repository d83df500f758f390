using System;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;

namespace ATSIICore.Inks
{
    /// <summary>
    /// An ink in an ink well: its colour name in a colour library, the colour it prints, the
    /// density response its density is read with and the print standard it belongs to. Two inks
    /// are equal when name, library, density response and standard are.
    /// </summary>
    [Serializable]
    public class Ink
    {
        private string m_strColorName;
        private string m_strColorLibraryName;
        private EDensityResponse m_eDensityResponse;
        private ColorData m_cdInkColor;
        private EStandardType m_eStandardType;

        /// <summary>
        /// The ink of a solid target colour.
        /// </summary>
        public Ink(TargetColor tc)
            : this(tc.ColorName, tc.ColorGroupName, tc.DensityResponse, tc.ColorData, tc.StandardType)
        {
        }

        public Ink(string strColorName, string strColorLibraryName, EDensityResponse eDensityResponse,
            ColorData cdInkColor, EStandardType eStandardType)
        {
            m_strColorName = strColorName;
            m_strColorLibraryName = strColorLibraryName;
            m_eDensityResponse = eDensityResponse;
            m_cdInkColor = cdInkColor;
            m_eStandardType = eStandardType;
        }

        /// <summary>
        /// The name the ink has in its colour library; a library may carry one colour name
        /// once, so it names the ink uniquely within it.
        /// </summary>
        public string InkUniqueName
        {
            get { return m_strColorName; }
        }

        public string ColorLibraryName
        {
            get { return m_strColorLibraryName; }
        }

        public EDensityResponse DensityResponse
        {
            get { return m_eDensityResponse; }
        }

        public EStandardType StandardType
        {
            get { return m_eStandardType; }
        }

        public string GetColorName()
        {
            return m_strColorName;
        }

        public string GetColorGroupName()
        {
            return m_strColorLibraryName;
        }

        public ColorData GetInkColor()
        {
            return m_cdInkColor;
        }

        public override bool Equals(object obj)
        {
            Ink other = obj as Ink;
            return other != null
                && other.m_strColorName == m_strColorName
                && other.m_strColorLibraryName == m_strColorLibraryName
                && other.m_eDensityResponse == m_eDensityResponse
                && other.m_eStandardType == m_eStandardType;
        }

        public override int GetHashCode()
        {
            return ((m_strColorName != null ? m_strColorName.GetHashCode() : 0) * 397)
                ^ (m_strColorLibraryName != null ? m_strColorLibraryName.GetHashCode() : 0);
        }
    }
}
