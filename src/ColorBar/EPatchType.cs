using System.Xml.Serialization;

using ATSIICore;

namespace ColorBar
{
    /// <summary>
    /// Types of ColorBar Patches
    /// </summary>
    [EnumValidation(typeof(EPatchType), Limit = EPatchType.MAX)]
    public enum EPatchType
    {
        /// <summary>
        /// Solid Patch
        /// </summary>
        SOLID,
        /// <summary>
        /// Tint Patch
        /// </summary>
        TINT,
        /// <summary>
        /// Overprint Patch
        /// </summary>
        OVERPRINT,
        /// <summary>
        /// Gray Patch
        /// </summary>
        GRAYSOLID,
        /// <summary>
        /// New members go before MAX, which EnumValidation uses as the limit.
        /// </summary>
        OVERPRINTTINT,
        PAPER,
        GRAYTINT,
        /// <summary>
        /// MAGIC and NOT_USED count as valid values since they lie below MAX.
        /// </summary>
        NOT_USED,
        MAGIC,
        /// <summary>
        /// Sentinel and limit for validation, never a real patch type.
        /// </summary>
        MAX,
    }
}
