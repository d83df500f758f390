/*
 * Reads, adds and removes job and sheet notes through stored procedures on one SQL connection.
 * Every command is built by CreateCommand, which adds the job ID parameter. A source made with -1
 * therefore sends DBNull and works on the template notes rather than on one job's notes.
 * SelectNotes serves all four reads: the list methods pass no text, and the text lookups take the
 * first row that comes back, or null when there is none.
 */
using System;
using System.Collections;
using System.Data.SqlClient;

namespace ATSIICore.Notes
{
	/// <summary>
	/// Job and sheet notes in the database: the template notes (no job), or one job's notes.
	/// </summary>
	public class DBNotesDataSource : NotesDataSource
	{
		private SqlConnection m_Connection;
		private object m_jobID;

		/// <summary>
		/// iJobID -1: the template notes.
		/// </summary>
		internal DBNotesDataSource(SqlConnection connection, int iJobID)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			m_Connection = connection;
			// A job ID of -1 becomes DBNull, so the procedures get a SQL NULL job ID. Any other
			// value, including other negative numbers, is sent as it is.
			m_jobID = iJobID == -1 ? (object)DBNull.Value : iJobID;
		}

		private SqlCommand CreateCommand(string strProcedure)
		{
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(m_Connection, strProcedure);
			cmd.Parameters.AddWithValue("@jbID", m_jobID);
			return cmd;
		}

		private ArrayList SelectNotes(ENoteType eNoteType, string strNoteText)
		{
			SqlCommand cmd = CreateCommand("sp_NotesSelect");
			cmd.Parameters.AddWithValue("@ntType", (int)eNoteType);
			// A null text is sent as DBNull. GetJobNotes and GetSheetNotes send it this way when
			// they ask for every note of a type.
			cmd.Parameters.AddWithValue("@ntText", (object)strNoteText ?? DBNull.Value);
			ArrayList notes = new ArrayList();
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					notes.Add(new Note(reader.GetString(reader.GetOrdinal("ntText")), reader.GetInt32(reader.GetOrdinal("ntID")), eNoteType));
				}
			}
			return notes;
		}

		/// <summary>
		/// The note with this text, or null.
		/// </summary>
		public override Note GetJobNoteByNoteText(string strNoteText)
		{
			ArrayList notes = SelectNotes(ENoteType.JobNote, strNoteText);
			return notes.Count > 0 ? (Note)notes[0] : null;
		}

		public override Note GetSheetNoteByNoteText(string strNoteText)
		{
			ArrayList notes = SelectNotes(ENoteType.SheetNote, strNoteText);
			return notes.Count > 0 ? (Note)notes[0] : null;
		}

		public override ArrayList GetJobNotes()
		{
			return SelectNotes(ENoteType.JobNote, null);
		}

		public override ArrayList GetSheetNotes()
		{
			return SelectNotes(ENoteType.SheetNote, null);
		}

		public override void RemoveNote(Note note)
		{
			SqlCommand cmd = CreateCommand("sp_NotesDelete");
			cmd.Parameters.AddWithValue("@ntID", note.ID);
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Stores the note (once per text and type) and gives back its id.
		/// </summary>
		public override int StoreNote(Note note)
		{
			SqlCommand cmd = CreateCommand("sp_NotesInsert");
			cmd.Parameters.AddWithValue("@ntType", (int)note.NoteType);
			cmd.Parameters.AddWithValue("@ntText", note.Text);
			DBDataSourceHelper.AddRetValParamToCommand(cmd);
			cmd.ExecuteNonQuery();
			// The id comes back in the @RetVal parameter that AddRetValParamToCommand adds. The
			// cast needs the procedure to have set it to an int.
			return (int)cmd.Parameters["@RetVal"].Value;
		}
	}
}
