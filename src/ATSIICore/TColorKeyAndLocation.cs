using System;

namespace ATSIICore
{
    /// <summary>
    /// A colour key with the sheet side and ink well location it was loaded for; equal values
    /// compare equal, so it can key a cache of loaded colours. The paper has no location (-1).
    /// </summary>
    public struct TColorKeyAndLocation
    {
        public ColorKey m_ColorKey;
        public bool m_bFront;
        public int m_iLocation;

        public TColorKeyAndLocation(ColorKey colorKey, bool bFront)
            : this(colorKey, bFront, -1)
        {
        }

        public TColorKeyAndLocation(ColorKey colorKey, bool bFront, int iLocation)
        {
            m_ColorKey = colorKey;
            m_bFront = bFront;
            m_iLocation = iLocation;
        }
    }
}
