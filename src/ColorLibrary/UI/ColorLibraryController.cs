using System;

namespace ColorLibrary.UI
{
	/// <summary>
	/// Shows the colour library of the model in the user control: the libraries, the colours of the
	/// one selected, and, when a colour is picked, fires it loaded from the library.
	/// </summary>
	public class ColorLibraryController
	{
		private readonly ColorLibraryUserControl m_userControl;
		private readonly ColorLibraryModel m_model;

		public ColorLibraryController(ColorLibraryUserControl userControl, ColorLibraryModel model)
		{
			m_userControl = userControl;
			m_model = model;
			m_userControl.LibraryList.Items.AddRange(m_model.ListColorGroupNames().ToArray());
			m_userControl.LibraryList.SelectedIndexChanged += new EventHandler(LibrarySelected);
			m_userControl.ColorList.SelectedIndexChanged += new EventHandler(ColorSelected);
			if (m_userControl.LibraryList.Items.Count > 0)
			{
				m_userControl.SelectLibrary(0);
			}
		}

		private void LibrarySelected(object sender, EventArgs e)
		{
			m_userControl.ColorList.Items.Clear();
			if (m_userControl.LibraryList.SelectedItem != null)
			{
				m_userControl.ColorList.Items.AddRange(m_model.ListColorNames((string)m_userControl.LibraryList.SelectedItem).ToArray());
			}
		}

		/// <summary>
		/// Fires the colour picked and clears the pick, so that the same colour can be picked again
		/// for the next well.
		/// </summary>
		private void ColorSelected(object sender, EventArgs e)
		{
			if (m_userControl.ColorList.SelectedItem == null)
			{
				return;
			}
			string strColorName = (string)m_userControl.ColorList.SelectedItem;
			m_userControl.ColorList.ClearSelected();
			m_userControl.FireTargetColorSelectedEvent(m_model.LoadTargetColor(strColorName, (string)m_userControl.LibraryList.SelectedItem));
		}
	}
}
