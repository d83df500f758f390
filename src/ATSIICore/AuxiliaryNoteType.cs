namespace ATSIICore
{
	/// <summary>
	/// The kind of a note kept beside another record.
	/// </summary>
	public enum AuxiliaryNoteType
	{
		PROJECT_NOTE
	}
}
