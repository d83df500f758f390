using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Control;
using AlraLio.Utility;
using ATSIICore.TargetTolerance;

namespace ATSIICore.UI.TargetDetailPanels
{
	/// <summary>
	/// Lets the user type a new target for a target/tolerance value shown in a label.
	/// </summary>
	public static class TarTolTargetUpdater
	{
		/// <summary>
		/// Asks for a new target for ttd. When the user confirms a number, it becomes the target,
		/// the label shows it and modified is fired.
		/// </summary>
		public static void UpdateTarTolTarget(TarTolData ttd, ScalableLabel label, GenericEventHandler modified)
		{
			if (ttd == null)
			{
				return;
			}
			using (Form dlg = new Form())
			{
				TextBox txtValue = new TextBox { Name = "m_txtValue", Location = new Point(8, 8), Width = 120, Text = ttd.Target.ToString(CultureInfo.CurrentCulture) };
				Button btnOK = new Button { Name = "m_btnOK", Text = ResourceBundleATSIICore.GetResourceBundle().GetString("OK"), Location = new Point(136, 6), DialogResult = DialogResult.OK };
				dlg.Controls.AddRange(new Control[] { txtValue, btnOK });
				dlg.AcceptButton = btnOK;
				dlg.ClientSize = new Size(220, 40);
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.Text = label.Text;

				double dValue;
				if (dlg.ShowDialog(label) == DialogResult.OK
					&& double.TryParse(txtValue.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
				{
					ttd.Target = dValue;
					label.Text = dValue.ToString("N");
					if (modified != null)
					{
						modified();
					}
				}
			}
		}
	}
}
