/*
 * Stores and loads color bar definitions in SQL Server through stored procedures, in two variants
 * built on DBColorBarDataSource. DBCurrentColorBarDataSource works on one job's bars, fixed by the
 * job ID given at construction, and rejects every lookup, listing, rename or removal by name.
 * DBTemplateColorBarDataSource works on template bars keyed only by name and supports listing,
 * loading and guarded removal. Each variant overrides the protected hooks the base class declares:
 * the procedure type, the insert procedure names and the select reader.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using ColorBar;
using ATSIICore;

namespace ColorBarEditor
{
    /// <summary>
    /// Contains methods for storing and retrieving color bar information on the current job
    /// </summary>
    public class DBCurrentColorBarDataSource : DBColorBarDataSource
    {

        /// <summary>
        /// Set once in the constructor; it scopes both the select query and each insert to that
        /// job.
        /// </summary>
        protected int m_iJobID;

        internal DBCurrentColorBarDataSource(SqlConnection connection, int iJobID)
            : base(connection)
        {
            m_iJobID = iJobID;
        }

        protected override string GetStoredProcedureType()
        {
            return "";
        }

        public override void RemoveColorBarDefinition(string strColorBarName)
        {
            throw new NotImplementedException("This method is not implemented on the current side.");
        }

        protected override SqlDataReader CreateSelectReader(string strColorBarName, EColorBarTier eTier, bool bIsFront)
        { 
            // The name argument is not passed, so rows are chosen by job, tier and side alone. The
            // tier becomes "1" only for TOP and "0" for any other tier. For example, BOTTOM with
            // bIsFront true sends @isTop "0" and @isFront "1".
            return DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, "sp_ColorBarsSelect", new string[] { "@jbID", "@isTop", "@isFront" }, new string[] { m_iJobID.ToString(), (eTier == EColorBarTier.TOP ? "1" : "0"), (bIsFront ? "1" : "0") });
        }

        protected override string GetInsertStoredProcName()
        {
            return "sp_ColorBarInsert";
        }

        protected override void AddInsertParams(SqlCommand cmd, ColorBarDefinition cbd)
        {
            // The job ID is added first; the base method then adds the parameters taken from the
            // definition.
            cmd.Parameters.AddWithValue("@jbID", m_iJobID);
            base.AddInsertParams(cmd, cbd);
        }

        protected override string GetInsertPatchStoredProcName()
        {
            return "sp_PatchesInsert";
        }

        public override System.Collections.ArrayList ListColorBarNames()
        {
            throw new NotImplementedException("This method is not implemented on the current side.");
        }

        public override ColorBarDefinition LoadColorBarDefinition(string name)
        {
            // colorbar names are not unique per job. The app already knows which color bar (base on the DB record id) 
            // the user selected on the GUI so it should not use the DB colorbar name to look for a color bar.
            throw new ApplicationException("This way of looking up color bar definitions is not allowed.");
        }

        public override int RenameColorBarDefinition(string strCurrentColorBarName, string strNewColorBarName)
        {
            throw new NotImplementedException("This method is not implemented on the current side.");
        }

        public override bool CanRemoveColorBarDefinition(string strName)
        {
            throw new NotImplementedException("This method is not implemented on the current side.");
        }
    }

    /// <summary>
    /// Contains methods for in template editor mode to edit the color bar GUI.
    /// </summary>
    public class DBTemplateColorBarDataSource : DBColorBarDataSource
    {
        internal DBTemplateColorBarDataSource(SqlConnection connection)
            : base(connection)
        {
        }

        public override void RemoveColorBarDefinition(string strColorBarName)
        {
            // Rejects null before any database call is made.
            if (strColorBarName == null)
            {
                throw new ArgumentNullException("strColorBarName");
            }
            DBDataSourceHelper.ExecuteCommand(m_Connection, "sp_TemplateColorBarsDelete", new string[] { "@cbName" }, new string[] { strColorBarName });
        }

        protected override string GetStoredProcedureType()
        {
            return "Template";
        }

        protected override SqlDataReader CreateSelectReader(string strColorBarName, EColorBarTier eTier, bool bIsFront)
        {
            // Only the name is sent; the tier and side arguments play no part in this query.
            return DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, "sp_TemplateColorBarsSelect", new string[] { "@cbName" }, new string[] { strColorBarName });
        }

        public override ColorBarDefinition LoadColorBarDefinition(string strColorBarName)
        {
            // Fixes the tier at BOTTOM and the side at front. CreateSelectReader here uses only
            // the name, so those two values do not change which rows the template query returns.
            return LoadColorBarDefinition(strColorBarName, EColorBarTier.BOTTOM, true);
        }
            
        public override System.Collections.ArrayList ListColorBarNames()
        {
            // Names are read from the cbName column of the listing procedure's result.
            return DBDataSourceHelper.ListAllNames(m_Connection, "sp_ListTemplateColorBars", "cbName");
        }

        protected override string GetInsertStoredProcName()
        {
            return "sp_TemplateColorBarsInsert"; 
        }

        protected override string GetInsertPatchStoredProcName()
        {
            return "sp_TemplatePatchesInsert";
        }

        public override bool CanRemoveColorBarDefinition(string strName)
        {
            if (strName == null)
            {
                throw new ArgumentNullException("strName");
            }

            SqlDataReader reader = null;
            bool bResult = true;
            try
            {
                reader = DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, "sp_TemplateColorBarsLinked", new string[] { "@cbName" }, new string[] { strName });
                // A bar can be removed only when the linked query returns no rows. Any returned
                // row means it is still linked, so the method returns false.
                bResult = !reader.Read();
            }
            finally
            {
                // The finally block closes the reader even if Read throws. The initial true never
                // reaches the caller, because the try block either sets bResult or throws.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return bResult;
        }
    }
}
