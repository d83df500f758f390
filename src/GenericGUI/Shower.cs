using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ATSIICore;

namespace GenericGUI
{
	/// <summary>
	/// Shows the program's message boxes and dialogs over one owner window. The members are
	/// virtual, so a presenter's test can answer them in place of the user.
	/// </summary>
	public class Shower
	{
		private readonly IWin32Window m_owner;

		/// <summary>
		/// A shower with no owner: its boxes open in the middle of the screen.
		/// </summary>
		public Shower()
		{
		}

		public Shower(IWin32Window owner)
		{
			m_owner = owner;
		}

		/// <summary>
		/// The window the boxes and dialogs are shown over; null for none.
		/// </summary>
		protected IWin32Window Owner
		{
			get { return m_owner; }
		}

		/// <summary>
		/// Shows the wait cursor over the owner (and the whole program) while true.
		/// </summary>
		public virtual bool HourglassVisible
		{
			set
			{
				Control control = m_owner as Control;
				if (control != null)
				{
					control.UseWaitCursor = value;
				}
				Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
			}
		}

		/// <summary>
		/// Shows the form modally over the owner and returns how it was closed.
		/// </summary>
		public virtual DialogResult PopupDialogAndBlock(Form form)
		{
			return form.ShowDialog(m_owner);
		}

		public virtual void PopupMessageBox(string message)
		{
			MessageBox.Show(m_owner, message, Application.ProductName);
		}

		/// <summary>
		/// Shows the exception's message; a database error's once, though Mono's SqlException.Message gives its errors'
		/// text twice (the message made of them, then each again).
		/// </summary>
		public virtual void PopupErrorMessageBox(Exception ex)
		{
			SqlException sqlEx = ex as SqlException;
			string message = sqlEx == null ? ex.Message : string.Join(Environment.NewLine, sqlEx.Errors.Cast<SqlError>().Select(error => error.Message));
			PopupErrorMessageBox(message, ResourceBundleATSIICore.GetResourceBundle().GetString("Error"));
		}

		public virtual void PopupErrorMessageBox(string message, string caption)
		{
			MessageBox.Show(m_owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// True when the user answers Yes.
		/// </summary>
		public virtual bool PopupYesNoMessageBox(string message, string caption)
		{
			return MessageBox.Show(m_owner, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// The file the user picks, or null when the dialog is cancelled. A null filter lists
		/// all files.
		/// </summary>
		public virtual string PopupOpenFileDialog(string title, string filter)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = title;
				if (filter != null)
				{
					dialog.Filter = filter;
				}
				return dialog.ShowDialog(m_owner) == DialogResult.OK ? dialog.FileName : null;
			}
		}
	}
}
