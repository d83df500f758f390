using System;

namespace ATSIICore
{
    /// <summary>
    /// A colour key with an attribute type; equal values compare equal, so it can key a hashtable.
    /// </summary>
    [Serializable]
    public struct TColorKeyAndEAttribute
    {
        public ColorKey ColorKey;
        public EAttributeType AttrType;

        public TColorKeyAndEAttribute(ColorKey colorKey, EAttributeType attrType)
        {
            ColorKey = colorKey;
            AttrType = attrType;
        }
    }
}
