using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Control;

namespace ATSIICore.UI.TargetPanels
{
	/// <summary>
	/// What the target panels' value widgets share: a row of number boxes that are read-only until
	/// opened to editing, and a background that marks the widget as selected.
	/// </summary>
	public abstract class PnlValuesWidget : ScalablePanel
	{
		private readonly TextBox[] m_txtValues;
		private bool m_bLoading;
		private Image m_imgSelected;
		private Image m_imgUnSelected;

		protected PnlValuesWidget(params string[] boxNames)
		{
			Size = new Size(240, 28);
			m_txtValues = new TextBox[boxNames.Length];
			for (int i = 0; i < boxNames.Length; i++)
			{
				m_txtValues[i] = new TextBox { Name = boxNames[i], Location = new Point(i * 80, 2), Width = 76, ReadOnly = true };
				m_txtValues[i].TextChanged += OnTextChanged;
				Controls.Add(m_txtValues[i]);
			}
		}

		public Image BackGroundImageSelected { set { m_imgSelected = value; } }
		public Image BackGroundImageUnSelected { set { m_imgUnSelected = value; BackgroundImage = value; } }
		public bool Selected { set { BackgroundImage = value ? m_imgSelected : m_imgUnSelected; } }

		/// <summary>
		/// Called with the box's index and value when the user typed a number into a box.
		/// </summary>
		protected abstract void OnValueChanged(int iBox, double dValue);

		protected void SetEditable(int iBox, bool bEditable)
		{
			m_txtValues[iBox].ReadOnly = !bEditable;
		}

		protected void SetPaintBorder(int iBox, bool bPaint)
		{
			m_txtValues[iBox].BorderStyle = bPaint ? BorderStyle.FixedSingle : BorderStyle.None;
		}

		protected void SetBorderColor(int iBox, Color color)
		{
			m_txtValues[iBox].ForeColor = color;
		}

		/// <summary>
		/// Shows the values without taking them for edits.
		/// </summary>
		protected void ShowValues(params double[] values)
		{
			m_bLoading = true;
			for (int i = 0; i < values.Length; i++)
			{
				m_txtValues[i].Text = values[i].ToString("N", CultureInfo.CurrentCulture);
			}
			m_bLoading = false;
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			double dValue;
			if (!m_bLoading && double.TryParse(((TextBox)sender).Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out dValue))
			{
				OnValueChanged(Array.IndexOf(m_txtValues, sender), dValue);
			}
		}
	}
}
