/*
 * A color data source for template color libraries: it builds on DBColorDataSource, returns
 * "Template" as its stored-procedure type, and implements group and color deletion, link checks,
 * and ink loading and storing. Deletes and link checks run named stored procedures through
 * DBDataSourceHelper on the inherited _connection. LoadInkDefinition lists a group's solid colors
 * and loads each through LoadInk, which reads a target color inside its own transaction;
 * StoreInkDefinition adds the group and then each ink.
 */
#region DBTemplateColorDataSource
using System;
using System.Data.SqlClient;
using System.Collections;
using AlraLio;
using AlraLio.ColorEnumerations;
namespace ATSIICore.ColorLibrary
{
	/// <summary>
	/// Summary description for DBTemplateColorDataSource.
	/// </summary>
	public class DBTemplateColorDataSource : DBColorDataSource
	{
		#region Constructor

		internal DBTemplateColorDataSource(SqlConnection connection, 
										   EIllumObs illumObs, 
										   EDensityStatus densityStatus,
										   bool	filterPantone,
										   bool	filterIsoLibs,
										   bool filterG7Libs)
										   : base(connection, illumObs, densityStatus, filterPantone, filterIsoLibs, filterG7Libs)
		{
		}

		#endregion

		#region DBColorDataSource Overrides

		protected override string GetStoredProcedureType()
		{
			return "Template";
		}

		public override void DeleteColorGroup(string strColorGroupName)
		{
			if (strColorGroupName == null) 
			{
				throw new ArgumentNullException("strColorGroupName");
			}
			// Parameter names and values are matched by position in the two arrays; DeleteColor
			// passes group and color the same way.
			DBDataSourceHelper.ExecuteCommand(_connection,
				"sp_TemplateColorGroupsDelete",
				new string[] {"@cogrName"},
				new string[] {strColorGroupName} );
		}

		public override Inks.Ink LoadInk(string strColorGroupName, string strColorName)
		{
			Inks.Ink ink = null;

			Targets.TargetColor tc;

			// If BeginTransaction throws, trans stays null, which is why the catch checks it
			// before rolling back; any failure is rethrown unchanged.
			SqlTransaction trans = null;
			try
			{
				trans = _connection.BeginTransaction();
				tc = LoadTargetColor(-1, strColorName, strColorGroupName, true, trans);
				trans.Commit();
			}
			catch
			{
				if ( trans != null )
					trans.Rollback();
				throw;
			}
			// A null target color leaves ink null, so the method either returns an Ink or throws
			// ApplicationException naming the color and group; it never returns null.
			if (tc != null)
			{
				ink = new Inks.Ink(tc);
			}
			if (ink == null)
				throw new System.ApplicationException(string.Format("Could not load Ink for Color [{0}] ColorGroup [{1}].",
					strColorName,
					strColorGroupName));
			return ink;
		}

		public override void DeleteColor(string strColorGroupName, string strColorName)
		{
			if (strColorGroupName == null) 
			{
				throw new ArgumentNullException("strColorGroupName");
			}
			if (strColorName == null) 
			{
				throw new ArgumentNullException("strColorName");
			}
			DBDataSourceHelper.ExecuteCommand(_connection,
				"sp_TemplateColorsDelete",
				new string[] {"@cogrName", "@coName"},
				new string[] {strColorGroupName, strColorName } );
		}

		public override Inks.InkDefinition LoadInkDefinition(string name)
		{
			if (name == null) 
			{
				throw new ArgumentNullException("name");
			}
			Inks.InkDefinition ierNew = new Inks.InkDefinition(name);

			// Only SOLID patch names are loaded; an empty list gives an empty definition, and any
			// LoadInk failure aborts the whole load.
			foreach(string strColorName in ListTargetColorNames(name, ColorBar.EPatchType.SOLID))
			{
				ierNew.AddInk(LoadInk(name, strColorName));
			}

			return ierNew;
		}

		/// <summary>
		/// Stores a complete Inkdefinition in storage.
		/// </summary>
		/// <returns>The ColorGroupId in the data storage.</returns>
		public override int StoreInkDefinition(Inks.InkDefinition inkDefn)
		{
			if (inkDefn == null)
				throw new System.ArgumentNullException("inkDefn");

			string name = inkDefn.Name;
			// The group is created first because AddColor adds each ink by group name; no
			// transaction spans these calls, so a later AddColor failure leaves the group and
			// earlier inks stored.
			int colorGroupId = AddColorGroup(name);
			IDictionaryEnumerator iDict = inkDefn.GetEnumerator();
			while (iDict.MoveNext())
			{
				// Each dictionary value is cast to Inks.Ink, so a value of any other type throws
				// InvalidCastException.
				AddColor(name, (Inks.Ink) iDict.Value);
			}
			return colorGroupId;
		}

		public override bool CanDeleteColorGroup(string strColorGroupName)
		{
			if (strColorGroupName == null) 
			{
				throw new ArgumentNullException("strColorGroupName");
			}
			SqlDataReader reader = null;
			bool bRetVal = true;
			try
			{
				reader = DBDataSourceHelper.ExecuteCommandAndGetReader(_connection,
					"sp_TemplateColorGroupsLinked",
					new string[] { "@cogrName" }, 
					new string[] { strColorGroupName } );
				// Deletion is allowed only when the link procedure returns no rows; a single row
				// blocks it. The finally closes the reader even when the call throws.
				bRetVal = !reader.Read();
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			return bRetVal;
		}

		public override bool CanDeleteColor(string strColorGroupName, string strColorName)
		{
			if (strColorGroupName == null) 
			{
				throw new ArgumentNullException("strColorGroupName");
			}
			if (strColorName == null) 
			{
				throw new ArgumentNullException("strColorName");
			}
			bool bRetVal = true;

			SqlTransaction trans = _connection.BeginTransaction();
			try
			{
				int iValue = DBDataSourceHelper.ExecuteCommandAndGetReturnValue(_connection, trans,
					"sp_TemplateColorsLinked",
					new string[] { "@cogrName", "@coName" }, 
					new string[] { strColorGroupName, strColorName } );
                trans.Commit();
				// The return value is read as a flag: 0 gives true (deletable), any nonzero value
				// such as 3 gives false.
				bRetVal = !Convert.ToBoolean(iValue);
			}
			catch 
			{
				if ( trans != null )
					trans.Rollback();
				throw;
			}
			return bRetVal;
		}
		#endregion
	}
}
#endregion
