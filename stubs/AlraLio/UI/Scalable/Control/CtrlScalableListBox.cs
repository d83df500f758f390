// Stand-in for the maker's UI library AlraLio.UI.Scalable.Control, which can't be had; written
// from this project's calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.UI.Enums;

namespace AlraLio.UI.Scalable.Control
{
    /// <summary>
    /// A titled list box. ListBoxItemSelected is raised when the user picks an item, not when the
    /// program selects one with SelectListBoxIndex.
    /// </summary>
    public class CtrlScalableListBox : UserControl
    {
        public delegate void ListBoxItemSelectedDelegate(object sender, EventArgs e);

        public event ListBoxItemSelectedDelegate ListBoxItemSelected;

        private readonly Label m_lblTitle = new Label();
        private readonly ListBox m_listBox = new ListBox();
        private bool m_bSelectingByProgram;
        private bool m_selected;
        private bool m_useFindButton;
        private Image m_backGroundImageSelected;
        private Image m_backGroundImageUnSelected;
        private Point m_findComponentsLocation;
        private Point m_pageComponentsLocation;

        public CtrlScalableListBox()
        {
            m_lblTitle.Dock = DockStyle.Top;
            m_listBox.Dock = DockStyle.Fill;
            m_listBox.IntegralHeight = false;
            m_listBox.SelectedIndexChanged += OnSelectedIndexChanged;
            Controls.Add(m_listBox);
            Controls.Add(m_lblTitle);
        }

        public string ListBoxTitle
        {
            get { return m_lblTitle.Text; }
            set { m_lblTitle.Text = value; }
        }

        /// <summary>
        /// Sizes the control to show this many items under the title.
        /// </summary>
        public int VisibleItems
        {
            set { Height = m_lblTitle.Height + value * m_listBox.ItemHeight + 4; }
        }

        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; UpdateBackground(); }
        }

        public Image BackGroundImageSelected
        {
            get { return m_backGroundImageSelected; }
            set { m_backGroundImageSelected = value; UpdateBackground(); }
        }

        public Image BackGroundImageUnSelected
        {
            get { return m_backGroundImageUnSelected; }
            set { m_backGroundImageUnSelected = value; UpdateBackground(); }
        }

        public bool UseFindButton
        {
            get { return m_useFindButton; }
            set { m_useFindButton = value; }
        }

        public Point FindComponentsLocation
        {
            get { return m_findComponentsLocation; }
            set { m_findComponentsLocation = value; }
        }

        public Point PageComponentsLocation
        {
            get { return m_pageComponentsLocation; }
            set { m_pageComponentsLocation = value; }
        }

        public void AddItems(string[] items, EListBoxItemType itemType)
        {
            m_listBox.Items.AddRange(items);
        }

        public void RemoveAllItems()
        {
            m_listBox.Items.Clear();
        }

        public int GetSelectedIndex()
        {
            return m_listBox.SelectedIndex;
        }

        public void SelectListBoxIndex(int index)
        {
            m_bSelectingByProgram = true;
            try
            {
                m_listBox.SelectedIndex = index;
            }
            finally
            {
                m_bSelectingByProgram = false;
            }
        }

        private void UpdateBackground()
        {
            BackgroundImage = m_selected ? m_backGroundImageSelected : m_backGroundImageUnSelected;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bSelectingByProgram && ListBoxItemSelected != null)
            {
                ListBoxItemSelected(this, e);
            }
        }
    }
}
