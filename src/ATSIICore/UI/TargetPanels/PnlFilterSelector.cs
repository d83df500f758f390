using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.ColorEnumerations;
using AlraLio.UI.Scalable.Control;

namespace ATSIICore.UI.TargetPanels
{
	/// <summary>
	/// Lets the user choose the density response (filter) of a target.
	/// </summary>
	public class PnlFilterSelector : ScalablePanel
	{
		public delegate void DensityResponseSelected(EDensityResponse response);

		/// <summary>
		/// Fired when the user chose another density response.
		/// </summary>
		public event DensityResponseSelected eDensityResponseSelectedEvent;

		private readonly ComboBox m_cboResponse;
		private bool m_bLoading;
		private Image m_imgSelected;
		private Image m_imgUnSelected;

		public PnlFilterSelector()
		{
			Size = new Size(160, 28);
			// DropDownList allows only the listed responses, so SelectedItem is always an
			// EDensityResponse or null.
			m_cboResponse = new ComboBox { Name = "m_cboResponse", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(0, 2), Width = 156 };
			List<EDensityResponse> responses = new List<EDensityResponse>();
			// Enum.GetValues gives one entry per member name, so members sharing a value would
			// repeat; this check lists each value once.
			foreach (EDensityResponse response in Enum.GetValues(typeof(EDensityResponse)))
			{
				if (!responses.Contains(response))
				{
					responses.Add(response);
					m_cboResponse.Items.Add(response);
				}
			}
			m_cboResponse.SelectedIndexChanged += OnSelectedIndexChanged;
			Controls.Add(m_cboResponse);
		}

		public Image BackGroundImageSelected { set { m_imgSelected = value; } }
		public Image BackGroundImageUnSelected { set { m_imgUnSelected = value; BackgroundImage = value; } }
		/// <summary>
		/// An image that has not been set leaves no background.
		/// </summary>
		public bool Selected { set { BackgroundImage = value ? m_imgSelected : m_imgUnSelected; } }

		public void SetEditable(bool bEditable)
		{
			m_cboResponse.Enabled = bEditable;
		}

		public void SetSelectedDensityResponse(EDensityResponse response)
		{
			// This suppresses eDensityResponseSelectedEvent so that only user choices are
			// reported.
			m_bLoading = true;
			m_cboResponse.SelectedItem = response;
			m_bLoading = false;
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			DensityResponseSelected handler = eDensityResponseSelectedEvent;
			if (!m_bLoading && handler != null && m_cboResponse.SelectedItem != null)
			{
				handler((EDensityResponse)m_cboResponse.SelectedItem);
			}
		}
	}
}
