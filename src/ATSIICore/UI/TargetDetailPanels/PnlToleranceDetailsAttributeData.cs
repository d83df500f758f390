using System.Drawing;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Control;

namespace ATSIICore.UI.TargetDetailPanels
{
	/// <summary>
	/// One row of the tolerances table of a detail panel: the attribute name and up to four
	/// "action / control" tolerance pairs.
	/// </summary>
	public class PnlToleranceDetailsAttributeData : ScalablePanel
	{
		private readonly ScalableLabel m_lblAttribute;
		private readonly ScalableLabel[] m_lblTols = new ScalableLabel[4];

		public PnlToleranceDetailsAttributeData()
		{
			Size = new Size(500, 24);
			m_lblAttribute = new ScalableLabel { Location = new Point(0, 0), Size = new Size(120, 24) };
			Controls.Add(m_lblAttribute);
			for (int i = 0; i < m_lblTols.Length; i++)
			{
				// The columns start at 120, 215, 310 and 405, and the last one ends at 500, the
				// row's width.
				m_lblTols[i] = new ScalableLabel { Location = new Point(120 + i * 95, 0), Size = new Size(95, 24) };
				Controls.Add(m_lblTols[i]);
			}
		}

		public string AttributeName
		{
			set { m_lblAttribute.Text = value; }
		}

		public string Tol1 { set { m_lblTols[0].Text = value; } }
		public string Tol2 { set { m_lblTols[1].Text = value; } }
		public string Tol3 { set { m_lblTols[2].Text = value; } }
		public string Tol4 { set { m_lblTols[3].Text = value; } }

		public void SetTol1(double action, double control) { Tol1 = FormatTol(action, control); }
		public void SetTol2(double action, double control) { Tol2 = FormatTol(action, control); }
		public void SetTol3(double action, double control) { Tol3 = FormatTol(action, control); }
		public void SetTol4(double action, double control) { Tol4 = FormatTol(action, control); }

		/// <summary>
		/// Empties the row.
		/// </summary>
		public void Clear()
		{
			AttributeName = "";
			foreach (ScalableLabel lbl in m_lblTols)
			{
				lbl.Text = "";
			}
		}

		private static string FormatTol(double action, double control)
		{
			// "N" uses the culture's default number of decimals, while "N2" always uses two. In
			// en-US, 0.1 and 0.25 give "0.10 / 0.25", and 1234 gives "1,234.00".
			return action.ToString("N") + " / " + control.ToString("N2");
		}
	}
}
