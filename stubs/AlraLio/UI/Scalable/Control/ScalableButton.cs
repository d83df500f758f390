// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System.Drawing;
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// The touch-screen button that the scalable buttons share: a Windows Forms button whose font
    /// comes from the AlraLio font type, size and style, with an icon drawn at IconLocation, a
    /// thick frame when Selected, and greyed when InActive (it still takes clicks).
    /// </summary>
    public class ScalableButton : Button
    {
        private EFontType m_fontType = EFontType.NORMAL;
        private EFontSize m_fontSize = EFontSize.eMedium;
        private EFontStyle m_fontStyle = EFontStyle.eRegular;
        private Image m_icon;
        private Point m_iconLocation;
        private Size m_iconSize;
        private bool m_inActive;
        private bool m_selected;
        private bool m_textCentered = true;
        private int m_textXOffset;
        private Color m_transparentColor = Color.Empty;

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

        public Image Icon
        {
            get { return m_icon; }
            set { m_icon = value; Invalidate(); }
        }

        public Point IconLocation
        {
            get { return m_iconLocation; }
            set { m_iconLocation = value; Invalidate(); }
        }

        public Size IconSize
        {
            get { return m_iconSize; }
            set { m_iconSize = value; Invalidate(); }
        }

        public bool InActive
        {
            get { return m_inActive; }
            set { m_inActive = value; Invalidate(); }
        }

        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; Invalidate(); }
        }

        public bool TextCentered
        {
            get { return m_textCentered; }
            set { m_textCentered = value; UpdateTextPlace(); }
        }

        public int TextXOffset
        {
            get { return m_textXOffset; }
            set { m_textXOffset = value; UpdateTextPlace(); }
        }

        /// <summary>
        /// The colour of the icon that is drawn as see-through.
        /// </summary>
        public Color TransparentColor
        {
            get { return m_transparentColor; }
            set { m_transparentColor = value; Invalidate(); }
        }

        private void UpdateFont()
        {
            Font = ScalableFont.Create(m_fontType, m_fontSize, m_fontStyle);
        }

        private void UpdateTextPlace()
        {
            TextAlign = m_textCentered ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            Padding = new Padding(m_textCentered ? 0 : m_textXOffset, 0, 0, 0);
        }

        /// <summary>
        /// Whether the Selected frame is drawn.
        /// </summary>
        protected virtual bool ShowsSelection
        {
            get { return m_selected; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_icon != null)
            {
                Size size = m_iconSize.IsEmpty ? m_icon.Size : m_iconSize;
                Bitmap icon = new Bitmap(m_icon, size);
                if (!m_transparentColor.IsEmpty)
                {
                    icon.MakeTransparent(m_transparentColor);
                }
                e.Graphics.DrawImage(icon, m_iconLocation);
                icon.Dispose();
            }
            if (ShowsSelection)
            {
                using (Pen pen = new Pen(SystemColors.Highlight, 3))
                {
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                }
            }
            if (m_inActive)
            {
                using (Brush veil = new SolidBrush(Color.FromArgb(128, SystemColors.Control)))
                {
                    e.Graphics.FillRectangle(veil, ClientRectangle);
                }
            }
        }
    }
}
