using System.Collections;

namespace ATSIICore.Notes
{
    /// <summary>
    /// A store of job and sheet notes.
    /// </summary>
    public abstract class NotesDataSource
    {
        public abstract Note GetJobNoteByNoteText(string strNoteText);
        public abstract Note GetSheetNoteByNoteText(string strNoteText);
        public abstract ArrayList GetJobNotes();
        public abstract ArrayList GetSheetNotes();
        public abstract void RemoveNote(Note note);
        public abstract int StoreNote(Note note);
    }
}
