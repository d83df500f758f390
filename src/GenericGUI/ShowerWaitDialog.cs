using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ATSIICore;

namespace GenericGUI
{
	/// <summary>
	/// A Shower that also runs long tasks behind a wait dialog and shows message boxes with a
	/// title, a picture, or OK/Cancel and OK/Close choices.
	/// </summary>
	public class ShowerWaitDialog : Shower, IShowerWait
	{
		public ShowerWaitDialog()
		{
		}

		public ShowerWaitDialog(IWin32Window owner) : base(owner)
		{
		}

		/// <summary>
		/// Runs the task on a worker thread while a wait dialog with the caption is shown, and
		/// returns when the task ends. An exception from the task is thrown again here.
		/// </summary>
		public virtual void ShowWaitDialog(ILongTask task, object argument, string caption)
		{
			Exception taskException = null;
			using (WaitDialog dialog = new WaitDialog(caption))
			{
				dialog.Shown += delegate
				{
					Thread worker = new Thread(delegate()
					{
						try
						{
							task.DoTask(argument);
						}
						catch (Exception ex)
						{
							taskException = ex;
						}
						finally
						{
							dialog.BeginInvoke((MethodInvoker)delegate { dialog.DialogResult = DialogResult.OK; });
						}
					});
					worker.Name = "Wait dialog task";
					worker.IsBackground = true;
					worker.Start();
				};
				dialog.ShowDialog(Owner);
			}
			if (taskException != null)
			{
				ExceptionDispatchInfo.Capture(taskException).Throw();
			}
		}

		public virtual void PopupMessageBoxWithTitle(string message, string title)
		{
			MessageBox.Show(Owner, message, title);
		}

		/// <summary>
		/// True when the user presses OK, false for Close.
		/// </summary>
		public virtual bool PopupOkCloseMessageBoxWithTitle(string message, string title)
		{
			return PopupMessageDialog(message, title, null, "OK", "Close") == DialogResult.OK;
		}

		public virtual void PopupMessageBoxWithImage(string message, string title, Image image)
		{
			PopupMessageDialog(message, title, image, "OK");
		}

		/// <summary>
		/// True when the user presses OK, false for Cancel.
		/// </summary>
		public virtual bool PopupCancelMessageBoxWithImage(string message, string title, Image image)
		{
			return PopupMessageDialog(message, title, image, "OK", "Cancel") == DialogResult.OK;
		}

		/// <summary>
		/// The first button answers OK, the second Cancel.
		/// </summary>
		private DialogResult PopupMessageDialog(string message, string title, Image image, string okText, string cancelText = null)
		{
			Button ok = MessageDialog.CreateButton(ResourceBundleATSIICore.GetResourceBundle().GetString(okText), DialogResult.OK);
			Button[] buttons = cancelText == null
				? new[] { ok }
				: new[] { ok, MessageDialog.CreateButton(ResourceBundleATSIICore.GetResourceBundle().GetString(cancelText), DialogResult.Cancel) };
			using (MessageDialog dialog = new MessageDialog(message, title, image, buttons))
			{
				return dialog.ShowDialog(Owner);
			}
		}
	}
}
