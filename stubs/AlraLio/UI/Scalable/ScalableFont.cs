// Stand-in for the maker's UI library AlraLio.UI.Scalable, which can't be had; written from this
// project's calls.
using System;
using System.Drawing;
using System.Globalization;

namespace AlraLio.UI.Scalable
{
    /// <summary>
    /// The font that a scalable control's font type, size and style stand for: the bold face is
    /// bold whatever the style says.
    /// </summary>
    public static class ScalableFont
    {
        public static Font Create(EFontType type, EFontSize size, EFontStyle style)
        {
            FontStyle fontStyle = (type == EFontType.BOLD || style == EFontStyle.eBold) ? FontStyle.Bold : FontStyle.Regular;
            return new Font(FontFamily.GenericSansSerif, (float)size, fontStyle);
        }

        /// <summary>
        /// Reads a size written as a member name ("SIZE_6") or as a number of points ("6");
        /// gives the fallback for an empty or unknown text.
        /// </summary>
        public static EFontSize ParseSize(string text, EFontSize fallback)
        {
            if (String.IsNullOrEmpty(text))
            {
                return fallback;
            }
            EFontSize size;
            if (Enum.TryParse(text.Trim(), out size))
            {
                return size;
            }
            float points;
            if (Single.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out points))
            {
                return (EFontSize)(int)Math.Round(points);
            }
            return fallback;
        }
    }
}
