/*
 * A job-scoped color data source that reuses the query and insert machinery of DBColorDataSource
 * and adds the job ID given at construction as "@jbID" to the select, insert and target-name-list
 * parameter sets. The illuminant/observer, density status and the three library filter flags go
 * unchanged to the base constructor. Listing, renaming, ink, ink-definition and group or color
 * add, delete and can-delete calls all throw NotImplementedException here, so callers holding this
 * source must not use them.
 */
#region DBCurrentColorDataSource 
using System;
using System.Data.SqlClient;
using System.Collections;
using AlraLio;
using AlraLio.ColorEnumerations;
namespace ATSIICore.ColorLibrary
{
	/// <summary>
	/// Summary description for DBCurrentColorDataSource.
	/// </summary>
	public class DBCurrentColorDataSource : DBColorDataSource
	{
		/// <summary>
		/// Job ID appended to each parameter set this class extends; it holds 0 only until the
		/// constructor stores the caller's value, and nothing here changes it afterwards.
		/// </summary>
		protected int m_iJobID = 0;
		#region Constructor

		/// <summary>
		/// Internal, so instances are created from inside this assembly; every argument except
		/// iJobID is passed straight to the base constructor.
		/// </summary>
		internal DBCurrentColorDataSource(SqlConnection connection, 
										  EIllumObs illumObs, 
										  EDensityStatus densityStatus,
										  bool	filterPantone,
										  bool	filterIsoLibs,
										  bool	filterG7Libs,
										  int iJobID)
										  : base(connection, illumObs, densityStatus, filterPantone, filterIsoLibs, filterG7Libs)
		{
			this.m_iJobID = iJobID;
		}
		#endregion

		#region DBColorDataSource Overrides

		/// <summary>
		/// The template source returns "Template" from this hook; this one returns an empty string
		/// for the base class to use.
		/// </summary>
		protected override string GetStoredProcedureType()
		{
			return "";
		}

		protected override void AddSelectColorParameters(SqlParameterCollection parameters,
														 string strColorName,
														 string strColorGroupName)
		{
			// The base parameters are added first and the job ID after them, so a select through
			// this source carries the base filters plus "@jbID"; the name must match the stored
			// procedure's parameter.
			base.AddSelectColorParameters(parameters, strColorName, strColorGroupName);
			parameters.AddWithValue("@jbID", m_iJobID);
		}

		/// <summary>
		/// Throws for any input, including a null or open transaction; no database work is
		/// attempted.
		/// </summary>
		public override ArrayList ListColorGroupNames(SqlTransaction trans)
		{
			throw new NotImplementedException("ListColorGroupNames is not implemented in the current database.");
		}

		public override ArrayList ListTargetColorNames(string  strColorGroupName, ColorBar.EPatchType ePatchType, SqlTransaction trans)
		{
			throw new NotImplementedException("ListTargetColorNames is not implemented in the current database.");
		}

		public override int RenameTargetColor(string strColorGroupName, string strColorName, string strNewColorName, SqlTransaction trans)
		{
			throw new NotImplementedException("RenameTargetColor is not implemented in the current database.");
		}

		public override int RenameColorGroup(string strCurrentName, string strNewName)
		{
			throw new NotImplementedException("RenameColorGroup is not implemented in the current database.");
		}

		protected override void AddInsertColorParameters(SqlParameterCollection parameters,
														 string strColorName,
														 string strColorGroupName,
														 ColorBar.EPatchType ePatchType,
														 Targets.EStandardType standardType,
														 EDensityResponse eDensityResponse)
		{
			// Same pattern for inserts: whatever the base adds for name, group, patch type,
			// standard type and density response, then m_iJobID as "@jbID".
			base.AddInsertColorParameters(parameters, strColorName, strColorGroupName, ePatchType, standardType, eDensityResponse);
			parameters.AddWithValue("@jbID", m_iJobID);
		}

		protected override void AddListTargetColorNamesParams(SqlParameterCollection parameters, string strColorGroupName, ColorBar.EPatchType ePatchType)
		{
			// Adds the job ID after the base listing parameters, matching the select and insert
			// overrides.
			base.AddListTargetColorNamesParams(parameters, strColorGroupName, ePatchType);
			parameters.AddWithValue("@jbID", m_iJobID);
		}

        public override int AddColorGroup(string strColorGroupName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override void DeleteColor(string strColorGroupName, string strColorName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override ATSIICore.Inks.Ink LoadInk(string strColorGroupName, string strColorName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override ATSIICore.Inks.InkDefinition LoadInkDefinition(string name)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override int StoreInkDefinition(ATSIICore.Inks.InkDefinition inkDefn)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override void UpdateInk(string strColorGroupName, ATSIICore.Inks.Ink ink, string strInkOldName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");

        }

        public override void DeleteColorGroup(string strColorGroupName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override bool CanDeleteColorGroup(string strColorGroupName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

        public override bool CanDeleteColor(string strColorGroupName, string strColorName)
        {
            throw new NotImplementedException("This call is not implemented for the Current Database.");
        }

		#endregion
	}
}
#endregion
