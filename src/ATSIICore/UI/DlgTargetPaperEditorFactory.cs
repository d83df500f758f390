namespace ATSIICore.UI
{
	/// <summary>
	/// Creates the paper target editor dialog for TargetShower.
	/// </summary>
	public class DlgTargetPaperEditorFactory
	{
		public virtual ITargetPaperEditorView CreateDlgTargetPaperEditor()
		{
			return new DlgTargetPaperEditor();
		}
	}
}
