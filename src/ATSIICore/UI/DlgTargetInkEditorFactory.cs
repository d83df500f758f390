namespace ATSIICore.UI
{
	/// <summary>
	/// Creates the ink target editor dialog for TargetShower.
	/// </summary>
	public class DlgTargetInkEditorFactory
	{
		public virtual ITargetInkEditorView CreateDlgTargetInkEditor(TargetShower owner)
		{
			return new DlgTargetInkEditor();
		}
	}
}
