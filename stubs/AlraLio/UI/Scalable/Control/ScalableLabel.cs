// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System.Drawing;
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A Windows Forms label whose font comes from the AlraLio font type, size and style, framed
    /// in BorderColor when PaintBorder is set.
    /// </summary>
    public class ScalableLabel : Label
    {
        private EFontType m_fontType = EFontType.NORMAL;
        private EFontSize m_fontSize = EFontSize.eMedium;
        private EFontStyle m_fontStyle = EFontStyle.eRegular;
        private Color m_borderColor = Color.Black;
        private bool m_paintBorder;

        public EFontType AlraLioFontType
        {
            get { return m_fontType; }
            set { m_fontType = value; UpdateFont(); }
        }

        public EFontSize AlraLioFontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; UpdateFont(); }
        }

        public string AlraLioFontSizeString
        {
            get { return m_fontSize.ToString(); }
            set { AlraLioFontSize = ScalableFont.ParseSize(value, m_fontSize); }
        }

        public EFontStyle AlraLioFontStyle
        {
            get { return m_fontStyle; }
            set { m_fontStyle = value; UpdateFont(); }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        public bool PaintBorder
        {
            get { return m_paintBorder; }
            set { m_paintBorder = value; Invalidate(); }
        }

        private void UpdateFont()
        {
            Font = ScalableFont.Create(m_fontType, m_fontSize, m_fontStyle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_paintBorder)
            {
                using (Pen pen = new Pen(m_borderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
