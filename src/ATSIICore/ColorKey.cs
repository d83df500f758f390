using System;

namespace ATSIICore
{
    /// <summary>
    /// Names a colour: its name within its group (colour library). Used as a key in hashtables,
    /// so two keys with the same names are equal.
    /// </summary>
    [Serializable]
    public class ColorKey
    {
        private readonly string m_strColorName;
        private readonly string m_strGroupName;

        public ColorKey(string strColorName, string strGroupName)
        {
            m_strColorName = strColorName;
            m_strGroupName = strGroupName;
        }

        public string ColorName
        {
            get { return m_strColorName; }
        }

        public string GroupName
        {
            get { return m_strGroupName; }
        }

        public override bool Equals(object obj)
        {
            ColorKey ck = obj as ColorKey;
            return ck != null && m_strColorName == ck.m_strColorName && m_strGroupName == ck.m_strGroupName;
        }

        public override int GetHashCode()
        {
            return ((m_strColorName != null ? m_strColorName.GetHashCode() : 0) * 397)
                ^ (m_strGroupName != null ? m_strGroupName.GetHashCode() : 0);
        }

        public override string ToString()
        {
            return m_strColorName + " (" + m_strGroupName + ")";
        }
    }
}
