using System.Drawing;
using System.Windows.Forms;

namespace GenericGUI
{
	/// <summary>
	/// A message box that may show a picture beside its message and has the buttons it is given;
	/// ShowDialog returns the result of the button pressed.
	/// </summary>
	internal class MessageDialog : Form
	{
		public MessageDialog(string message, string caption, Image image, params Button[] buttons)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			FlowLayoutPanel content = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
			FlowLayoutPanel body = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
			if (image != null)
			{
				body.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize });
			}
			// The text wraps at 480 pixels, and a height of 0 leaves it unbounded.
			body.Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(8) });
			content.Controls.Add(body);

			FlowLayoutPanel buttonRow = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Anchor = AnchorStyles.Right };
			// Buttons are added last-first to a right-to-left flow, so they read left to right in
			// the given order.
			for (int i = buttons.Length - 1; i >= 0; i--)
			{
				buttonRow.Controls.Add(buttons[i]);
			}
			content.Controls.Add(buttonRow);
			Controls.Add(content);

			// The first button answers Enter and the last answers Escape; a single button does
			// both. At least one button is required.
			AcceptButton = buttons[0];
			CancelButton = buttons[buttons.Length - 1];
		}

		public static Button CreateButton(string text, DialogResult result)
		{
			return new Button { Text = text, DialogResult = result, AutoSize = true };
		}
	}
}
