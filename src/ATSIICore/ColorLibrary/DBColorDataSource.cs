using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.ColorLibrary
{
	/// <summary>
	/// A colour library in the database. The procedure names are "sp_" + GetStoredProcedureType() + the table
	/// and action ("Template" for the template library, "" for a job's colours). A colour row keeps its patch
	/// type, standard type, density response, tint percents, the ids of the colours it is made of (a tint's
	/// solid, an overprint's inks) and its colour data (L*a*b* or the 31 reflectances).
	/// </summary>
	public abstract class DBColorDataSource : ColorDataSource
	{
		/// <summary>
		/// Used for every command here; it must be open, as BeginTransaction on a closed connection
		/// throws.
		/// </summary>
		protected SqlConnection _connection;
		private EIllumObs m_eIllumObs;
		private EDensityStatus m_eDensityStatus;
		/// <summary>
		/// These hide groups whose names start with Pantone, ISO or G7, in any case, from
		/// ListColorGroupNames only.
		/// </summary>
		private bool m_bFilterPantone;
		private bool m_bFilterIso;
		private bool m_bFilterG7;

		protected DBColorDataSource(SqlConnection connection, EIllumObs eIllumObs, EDensityStatus eDensityStatus,
			bool bFilterPantone, bool bFilterIso, bool bFilterG7)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			_connection = connection;
			m_eIllumObs = eIllumObs;
			m_eDensityStatus = eDensityStatus;
			m_bFilterPantone = bFilterPantone;
			m_bFilterIso = bFilterIso;
			m_bFilterG7 = bFilterG7;
		}

		protected abstract string GetStoredProcedureType();

		private string ProcName(string strRest)
		{
			// For example "ColorsSelect" gives "sp_TemplateColorsSelect" for the template library
			// and "sp_ColorsSelect" for a job's colours.
			return "sp_" + GetStoredProcedureType() + strRest;
		}

		#region Parameters
		protected virtual void AddSelectColorParameters(SqlParameterCollection parameters, string strColorName, string strColorGroupName)
		{
			// A null name or group goes as DBNull, which is how a component is looked up by id
			// alone.
			parameters.AddWithValue("@coName", (object)strColorName ?? DBNull.Value);
			parameters.AddWithValue("@cogrName", (object)strColorGroupName ?? DBNull.Value);
		}

		protected virtual void AddInsertColorParameters(SqlParameterCollection parameters, string strColorName, string strColorGroupName,
			EPatchType ePatchType, EStandardType eStandardType, EDensityResponse eDensityResponse)
		{
			parameters.AddWithValue("@coName", strColorName);
			parameters.AddWithValue("@cogrName", strColorGroupName);
			parameters.AddWithValue("@cotType", (int)ePatchType);
			parameters.AddWithValue("@coStandardType", (int)eStandardType);
			parameters.AddWithValue("@coDensityResponse", (int)eDensityResponse);
		}

		protected virtual void AddListTargetColorNamesParams(SqlParameterCollection parameters, string strColorGroupName, EPatchType ePatchType)
		{
			parameters.AddWithValue("@cogrName", strColorGroupName);
			parameters.AddWithValue("@cotType", (int)ePatchType);
		}
		#endregion

		#region Groups
		public override int AddColorGroup(string strColorGroupName)
		{
			// Only this group call checks its argument; a null name throws before the database is
			// reached.
			if (strColorGroupName == null)
				throw new ArgumentNullException("strColorGroupName");
			return DBDataSourceHelper.ExecuteCommandAndGetReturnValue(_connection, null, ProcName("ColorGroupsInsert"),
				new string[] { "@cogrName" }, new string[] { strColorGroupName });
		}

		public override int RenameColorGroup(string strCurrentName, string strNewName)
		{
			return DBDataSourceHelper.ExecuteCommandAndGetReturnValue(_connection, null, ProcName("ColorGroupsRename"),
				new string[] { "@cogrName", "@cogrNewName" }, new string[] { strCurrentName, strNewName });
		}

		public override ArrayList ListColorGroupNames()
		{
			return InTransaction(delegate(SqlTransaction trans) { return ListColorGroupNames(trans); });
		}

		/// <summary>
		/// The group names, without the special ink (Pantone), ISO and G7 libraries that the licence filters out.
		/// </summary>
		public virtual ArrayList ListColorGroupNames(SqlTransaction trans)
		{
			// ReadNames trims, so the prefix test and the returned names both see trimmed names.
			ArrayList names = ReadNames(DBDataSourceHelper.CreateAndGetCommandInATransaction(_connection, ProcName("ColorGroupsSelectAll"), trans), "cogrName");
			ArrayList result = new ArrayList();
			foreach (string strName in names)
			{
				// Prefix test in any case: with the ISO filter on, "ISO Coated" and "iso
				// newspaper" are both hidden, as is any other name starting with those letters.
				string strUpper = strName.ToUpperInvariant();
				if ((m_bFilterPantone && strUpper.StartsWith("PANTONE")) || (m_bFilterIso && strUpper.StartsWith("ISO"))
					|| (m_bFilterG7 && strUpper.StartsWith("G7")))
					continue;
				result.Add(strName);
			}
			return result;
		}
		#endregion

		#region Colours
		public override ArrayList ListTargetColorNames(string strColorGroupName, EPatchType ePatchType)
		{
			return InTransaction(delegate(SqlTransaction trans) { return ListTargetColorNames(strColorGroupName, ePatchType, trans); });
		}

		public virtual ArrayList ListTargetColorNames(string strColorGroupName, EPatchType ePatchType, SqlTransaction trans)
		{
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(_connection, ProcName("ColorsSelectNames"), trans);
			AddListTargetColorNamesParams(cmd.Parameters, strColorGroupName, ePatchType);
			return ReadNames(cmd, "coName");
		}

		public override ArrayList ListInkNames(string strColorGroupName)
		{
			// A group's inks are its solid colours.
			return ListTargetColorNames(strColorGroupName, EPatchType.SOLID);
		}

		public override bool HasTargetColor(string strColorName, string strColorGroupName)
		{
			// Loads the whole colour and its components only to test that it exists.
			return LoadTargetColor(strColorName, strColorGroupName) != null;
		}

		/// <summary>
		/// The colour, or null when the group has no colour of that name.
		/// </summary>
		public override TargetColor LoadTargetColor(string strColorName, string strColorGroupName)
		{
			TargetColor tc = null;
			// InTransaction wants an ArrayList back, so the body returns null and hands the colour
			// out through tc; AddColor and RenameTargetColor do the same.
			InTransaction(delegate(SqlTransaction trans) { tc = LoadTargetColor(strColorName, strColorGroupName, trans); return null; });
			return tc;
		}

		public TargetColor LoadTargetColor(string strColorName, string strColorGroupName, SqlTransaction trans)
		{
			return LoadTargetColor(-1, strColorName, strColorGroupName, true, trans);
		}

		/// <summary>
		/// Loads a colour by its id, or by name and group when the id is -1; with bLoadComponents the colours it is
		/// made of are loaded too (by id). Null when there is no such colour.
		/// </summary>
		public TargetColor LoadTargetColor(int iColorID, string strColorName, string strColorGroupName, bool bLoadComponents, SqlTransaction trans)
		{
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(_connection, ProcName("ColorsSelect"), trans);
			cmd.Parameters.AddWithValue("@coID", iColorID);
			AddSelectColorParameters(cmd.Parameters, strColorName, strColorGroupName);
			string strName, strGroup;
			EPatchType eType;
			EStandardType eStandard;
			EDensityResponse eResponse;
			// One slot per column pair coPercentN and coColorNID, N from 1 to 3.
			int[] iarrPercents = new int[3];
			int[] iarrComponents = new int[3];
			ColorData colorData;
			// The reader is closed before any component is loaded, as by default a connection
			// cannot run another command while a reader is open on it.
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				if (!reader.Read())
					return null;
				strName = reader.GetString(reader.GetOrdinal("coName"));
				strGroup = reader.GetString(reader.GetOrdinal("cogrName"));
				eType = (EPatchType)reader.GetInt32(reader.GetOrdinal("cotType"));
				eStandard = (EStandardType)reader.GetInt32(reader.GetOrdinal("coStandardType"));
				eResponse = (EDensityResponse)reader.GetInt32(reader.GetOrdinal("coDensityResponse"));
				for (int i = 0; i < 3; i++)
				{
					iarrPercents[i] = reader.GetInt32(reader.GetOrdinal("coPercent" + (i + 1)));
					iarrComponents[i] = reader.GetInt32(reader.GetOrdinal("coColor" + (i + 1) + "ID"));
				}
				// Only solid and paper rows carry colour data; the others take theirs from their
				// components.
				colorData = (eType == EPatchType.SOLID || eType == EPatchType.PAPER) ? ColorDataSourceUtility.ExtractColorData(reader, m_eIllumObs, m_eDensityStatus) : null;
			}
			TargetColor[] components = new TargetColor[3];
			// Components are loaded with bLoadComponents false, so only one level is read and a
			// row naming itself cannot recurse.
			for (int i = 0; i < 3 && bLoadComponents; i++)
			{
				// An id of 0 or less marks an empty slot; its entry stays null.
				if (iarrComponents[i] > 0)
					components[i] = LoadTargetColor(iarrComponents[i], null, null, false, trans);
			}
			switch (eType)
			{
				case EPatchType.SOLID:
					return TargetColor.CreateSolid(strName, strGroup, colorData, eResponse, eStandard);
				case EPatchType.PAPER:
					return TargetColor.CreatePaper(strName, strGroup, colorData, eResponse, eStandard);
				// Tint, overprint and gray types read their components, so they need
				// bLoadComponents true and stored component ids. A tint takes its name and group
				// from its solid, not from its own row.
				case EPatchType.TINT:
					return TargetColor.CreateTint(components[0].ColorName, components[0].ColorGroupName, components[0].ColorData,
						iarrPercents[0], components[0].DensityResponse, components[0].StandardType);
				case EPatchType.OVERPRINT:
					// Overprints keep the row's group and density response; names and colour data
					// come from the components.
					return TargetColor.CreateOverprint(strGroup, eResponse,
						components[0].ColorName, components[0].ColorGroupName, components[0].ColorData, components[0].DensityResponse,
						components[1].ColorName, components[1].ColorGroupName, components[1].ColorData, components[1].DensityResponse);
				case EPatchType.GRAYSOLID:
					return TargetColor.Create3ColorOverprint(strGroup, eResponse,
						components[0].ColorName, components[0].ColorGroupName, components[0].ColorData, components[0].DensityResponse,
						components[1].ColorName, components[1].ColorGroupName, components[1].ColorData, components[1].DensityResponse,
						components[2].ColorName, components[2].ColorGroupName, components[2].ColorData, components[2].DensityResponse);
				case EPatchType.GRAYTINT:
					return TargetColor.CreateGrayBalance(strGroup, eResponse,
						components[0].ColorName, components[0].ColorGroupName, components[0].ColorData, iarrPercents[0], components[0].DensityResponse,
						components[1].ColorName, components[1].ColorGroupName, components[1].ColorData, iarrPercents[1], components[1].DensityResponse,
						components[2].ColorName, components[2].ColorGroupName, components[2].ColorData, iarrPercents[2], components[2].DensityResponse);
				default:
					throw new InvalidColorTypeException("invalid colour type [" + eType + "]");
			}
		}

		public override int AddColor(string strColorGroupName, Ink ink)
		{
			if (ink == null)
				throw new ArgumentNullException("ink");
			// An ink is stored as a solid of its name in the given group.
			TargetColor tc = TargetColor.CreateSolid(ink.GetColorName(), strColorGroupName, ink.GetInkColor(), ink.DensityResponse, ink.StandardType);
			int iID = 0;
			InTransaction(delegate(SqlTransaction trans) { iID = StoreTargetColor(tc, trans); return null; });
			return iID;
		}

		/// <summary>
		/// Stores the colour (replacing one of the same name and group) after the colours it is made of, and gives
		/// back its id.
		/// </summary>
		public int StoreTargetColor(TargetColor tc, SqlTransaction trans)
		{
			if (tc == null)
				throw new ArgumentNullException("tc");
			int[] iarrComponents = new int[3];
			// -1 marks a percent the colour type does not support.
			int[] iarrPercents = new int[] { tc.SupportsTintPercent1 ? tc.TintPercent1 : -1, tc.SupportsTintPercent2 ? tc.TintPercent2 : -1, tc.SupportsTintPercent3 ? tc.TintPercent3 : -1 };
			TargetColor[] components = new TargetColor[] { tc.SupportsColor1 ? tc.Color1 : null, tc.SupportsColor2 ? tc.Color2 : null, tc.SupportsColor3 ? tc.Color3 : null };
			for (int i = 0; i < 3; i++)
			{
				// Components are stored first, in the same transaction, so their ids can go into
				// this row; a colour naming itself (same reference) gets 0.
				iarrComponents[i] = (components[i] != null && components[i] != tc) ? StoreTargetColor(components[i], trans) : 0;
			}
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(_connection, ProcName("ColorsInsert"), trans);
			AddInsertColorParameters(cmd.Parameters, tc.ColorName, tc.ColorGroupName, tc.ColorType, tc.StandardType, tc.DensityResponse);
			for (int i = 0; i < 3; i++)
			{
				cmd.Parameters.AddWithValue("@coPercent" + (i + 1), iarrPercents[i]);
				cmd.Parameters.AddWithValue("@coColor" + (i + 1) + "ID", iarrComponents[i]);
			}
			// Only a solid and a paper have colour data of their own; the others are made of their colours.
			ColorData cd = (tc.ColorType == EPatchType.SOLID || tc.ColorType == EPatchType.PAPER) ? tc.ColorData : null;
			bool bLab = cd != null && cd.IsLabAvailable();
			CIELABCOORD lab = bLab ? cd.GetLab() : new CIELABCOORD();
			// Without L*a*b* the three columns are DBNull.
			cmd.Parameters.AddWithValue("@codL", bLab ? (object)lab.L : DBNull.Value);
			cmd.Parameters.AddWithValue("@codA", bLab ? (object)lab.a : DBNull.Value);
			cmd.Parameters.AddWithValue("@codB", bLab ? (object)lab.b : DBNull.Value);
			// With no colour data of its own the row takes this source's illuminant/observer and
			// density status.
			cmd.Parameters.AddWithValue("@codIllumObs", cd != null ? (int)cd.GetIllumOBS() : (int)m_eIllumObs);
			cmd.Parameters.AddWithValue("@codDensityStatus", cd != null ? (int)cd.GetDensityStatus() : (int)m_eDensityStatus);
			// Every reflectance parameter is added first, then filled from the colour or set to
			// DBNull.
			DBDataSourceHelper.InitReflsParamsToParams(cmd.Parameters);
			double[] dRefls = (cd != null && cd.IsReflsAvailable()) ? cd.GetRefls() : null;
			if (dRefls != null)
				DBDataSourceHelper.UpdateReflsParamToParams(cmd.Parameters, dRefls);
			else
				foreach (SqlParameter p in cmd.Parameters)
					if (p.ParameterName.StartsWith("@codRefls"))
						p.Value = DBNull.Value;
			DBDataSourceHelper.AddRetValParamToParams(cmd.Parameters);
			cmd.ExecuteNonQuery();
			// The procedure's return, handed back as this colour's id.
			return (int)cmd.Parameters["@RetVal"].Value;
		}

		public override int RenameTargetColor(string strColorGroupName, string strColorName, string strNewColorName)
		{
			int iRet = 0;
			InTransaction(delegate(SqlTransaction trans) { iRet = RenameTargetColor(strColorGroupName, strColorName, strNewColorName, trans); return null; });
			return iRet;
		}

		public virtual int RenameTargetColor(string strColorGroupName, string strColorName, string strNewColorName, SqlTransaction trans)
		{
			return DBDataSourceHelper.ExecuteCommandAndGetReturnValue(_connection, trans, ProcName("ColorsRename"),
				new string[] { "@cogrName", "@coName", "@coNewName" }, new string[] { strColorGroupName, strColorName, strNewColorName });
		}

		/// <summary>
		/// Replaces the ink stored under its old name in the group.
		/// </summary>
		public virtual void UpdateInk(string strColorGroupName, Ink ink, string strInkOldName)
		{
			// Ordinal comparison, so a change of case alone counts as a rename. The rename and
			// AddColor run in separate transactions, so a failed AddColor keeps the rename.
			if (strInkOldName != ink.GetColorName())
				RenameTargetColor(strColorGroupName, strInkOldName, ink.GetColorName());
			AddColor(strColorGroupName, ink);
		}
		#endregion

		#region Helpers
		private delegate ArrayList TransactionBody(SqlTransaction trans);

		private ArrayList InTransaction(TransactionBody body)
		{
			// Every command in the body must be given trans; the transaction is committed only if
			// the body returns.
			SqlTransaction trans = _connection.BeginTransaction();
			try
			{
				ArrayList result = body(trans);
				trans.Commit();
				return result;
			}
			catch
			{
				trans.Rollback();
				throw;
			}
		}

		private static ArrayList ReadNames(SqlCommand cmd, string strColumn)
		{
			ArrayList names = new ArrayList();
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
					names.Add(reader.GetString(reader.GetOrdinal(strColumn)).Trim());
			}
			return names;
		}
		#endregion
	}
}
