// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System.Drawing;
using System.Windows.Forms;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// An ink well button: a swatch of the ink's colour, with the ink's name under it when
    /// ShowInkWellLabel is set. Without AllowSelection, Selected draws no frame.
    /// </summary>
    public class BtnInkWell : ScalableButton
    {
        private Color m_inkColor = Color.LightGray;
        private string m_colorName = "";
        private bool m_showInkWellLabel;
        private bool m_allowSelection = true;

        public Color InkColor
        {
            get { return m_inkColor; }
            set { m_inkColor = value; Invalidate(); }
        }

        public string ColorName
        {
            get { return m_colorName; }
            set { m_colorName = value ?? ""; Invalidate(); }
        }

        public bool ShowInkWellLabel
        {
            get { return m_showInkWellLabel; }
            set { m_showInkWellLabel = value; Invalidate(); }
        }

        public bool AllowSelection
        {
            get { return m_allowSelection; }
            set { m_allowSelection = value; Invalidate(); }
        }

        protected override bool ShowsSelection
        {
            get { return m_allowSelection && Selected; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int labelHeight = m_showInkWellLabel ? Font.Height : 0;
            Rectangle swatch = new Rectangle(4, 4, Width - 8, Height - 8 - labelHeight);
            using (Brush ink = new SolidBrush(m_inkColor))
            {
                e.Graphics.FillRectangle(ink, swatch);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            if (m_showInkWellLabel)
            {
                TextRenderer.DrawText(e.Graphics, m_colorName, Font, new Rectangle(0, Height - 4 - labelHeight, Width, labelHeight), ForeColor);
            }
        }
    }
}
