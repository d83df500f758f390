/*
 * Loads, stores, removes and lists template targets through stored procedures and two helper data
 * sources, all on one SQL connection that must already be open. Loading reads the target's color
 * first and switches on its patch type to build the matching Target subclass. It then fills each
 * tolerance slot with a separate lookup keyed by color name, group name and attribute type. Solid
 * inks also read their tint rows and load tolerances for each tint percent. Storing writes solid
 * colors before all other colors, and for each color it deletes the old tolerances before writing
 * the current ones. The overloads without a transaction open one on the shared connection, commit
 * on success, and roll back and rethrow on any exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using ATSIICore.ColorLibrary;
using ATSIICore.Curves;
using ATSIICore.DB;
using ATSIICore.TargetTolerance;
using NUnit.Framework;
using AlraLio.ColorEnumerations;

namespace ATSIICore.Targets
{
	/// <summary>
	/// A database data source for Target objects under template targets.
	/// </summary>
	public class DBTemplateTargetDataSource : ITargetDataSource
	{
		/// <summary>
		/// Every command in this class runs on this connection, and the overloads without a
		/// transaction call BeginTransaction on it.
		/// </summary>
		private readonly SqlConnection m_Connection;
		private readonly DBColorDataSource m_colorDS;
		private readonly DBTarTolDataSource m_tarTolDS;
		/// <summary>
		/// Picks which delta E attribute type is read as each target's delta E tolerance, through
		/// AttributeTracker. It is also passed to every Target factory call.
		/// </summary>
		private readonly EDeltaECalculation m_eDeltaECalculation;
		/// <summary>
		/// Given to each TargetInk, and used again in LoadTargetInk to decide which tints get a
		/// print contrast tolerance.
		/// </summary>
		private readonly IValidPrintContrast m_validPrintContrast;

		/// <summary>
		/// The enum argument is a value type, so it is the only argument that is not null-checked.
		/// The open-state check runs after the fields are assigned, so a closed connection fails
		/// here with ArgumentException rather than on the first command.
		/// </summary>
		internal DBTemplateTargetDataSource(SqlConnection connection, DBColorDataSource colorDS, DBTarTolDataSource tarTolDS, EDeltaECalculation eDeltaECalculation, IValidPrintContrast validPrintContrast)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}
			if (colorDS == null)
			{
				throw new ArgumentNullException("colorDS");
			}
			if (tarTolDS == null)
			{
				throw new ArgumentNullException("tarTolDS");
			}
			if (validPrintContrast == null)
			{
				throw new ArgumentNullException("validPrintContrast");
			}
			m_Connection = connection;
			m_colorDS = colorDS;
			m_tarTolDS = tarTolDS;
			m_eDeltaECalculation = eDeltaECalculation;
			m_validPrintContrast = validPrintContrast;
			if (m_Connection.State != ConnectionState.Open)
			{
				throw new ArgumentException("A connection must be opened first before using the database.");
			}
		}

		#region ITargetDataSource Members

		/// <summary>
		/// The caller owns the transaction, and every color and tolerance read joins it. Patch
		/// types other than the five handled here throw InvalidColorTypeException, and that
		/// includes TINT, because tints are loaded only through their solid in LoadTargetInk.
		/// </summary>
		public Target LoadTarget(string strTargetName, string strTargetLibraryName, SqlTransaction sqlTrans)
		{
			TargetColor targetColor;
			targetColor = m_colorDS.LoadTargetColor(strTargetName, strTargetLibraryName, sqlTrans);
			switch (targetColor.ColorType)
			{
				case ColorBar.EPatchType.SOLID:
					// Solids need their tint rows as well as their own tolerances, so they go
					// through a separate path.
					return LoadTargetInk(targetColor, sqlTrans);
				case ColorBar.EPatchType.PAPER:
				{
					TargetPaper targetPaper = Target.CreateTargetPaper(targetColor, m_eDeltaECalculation);
					targetPaper.PaperDensityTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_DENSITY, sqlTrans);
					targetPaper.PaperBrightnessTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_BRIGHTNESS, sqlTrans);
					// The attribute type depends on m_eDeltaECalculation, so the same target
					// loaded with a different calculation reads a different tolerance row.
					targetPaper.PaperDeltaETarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						AttributeTracker.GetAttributeTypeForDeltaECalculation(m_eDeltaECalculation), sqlTrans);

					targetPaper.PaperLTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_L, sqlTrans);
					targetPaper.PaperATarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_A, sqlTrans);
					targetPaper.PaperBTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_B, sqlTrans);
					return targetPaper;
				}
				case ColorBar.EPatchType.OVERPRINT:
				{
					TargetOverprint targetOverprint = Target.CreateTargetOverprint(targetColor, m_eDeltaECalculation);
					targetOverprint.OverprintDeltaETarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName,targetColor.ColorGroupName, AttributeTracker.GetAttributeTypeForDeltaECalculation(m_eDeltaECalculation), sqlTrans);
					targetOverprint.OverprintDensityTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_DENSITY,
																			 sqlTrans);
					targetOverprint.OverprintGraynessTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAYNESS,
																			 sqlTrans);
					targetOverprint.OverprintHueErrorTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_HUE_ERROR,
																			 sqlTrans);
					targetOverprint.OverprintTrapTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_TRAPPING,
																			 sqlTrans);
					targetOverprint.OverprintLTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_L, sqlTrans);
					targetOverprint.OverprintATarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_A, sqlTrans);
					targetOverprint.OverprintBTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_B, sqlTrans);
					return targetOverprint;
				}
				case ColorBar.EPatchType.GRAYSOLID:
				{
					// GRAYSOLID patches become three-color overprint targets and get the same set
					// of tolerances as two-color overprints, except trapping.
					Target3ColorOverprint target3ColorOverprint = Target.CreateTarget3ColorOverprint(targetColor, m_eDeltaECalculation);
					target3ColorOverprint.ThreeColorOverprintDeltaETarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, AttributeTracker.GetAttributeTypeForDeltaECalculation(m_eDeltaECalculation), sqlTrans);
					target3ColorOverprint.ThreeColorOverprintDensityTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_DENSITY,
																			 sqlTrans);
					target3ColorOverprint.ThreeColorOverprintGraynessTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAYNESS,
																			 sqlTrans);
					target3ColorOverprint.ThreeColorOverprintHueErrorTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_HUE_ERROR, sqlTrans);
					target3ColorOverprint.ThreeColorOverprintLTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_L,
																			 sqlTrans);
					target3ColorOverprint.ThreeColorOverprintATarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_A,
																			 sqlTrans);
					target3ColorOverprint.ThreeColorOverprintBTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_B,
																			 sqlTrans);
					return target3ColorOverprint;
				}
				case ColorBar.EPatchType.GRAYTINT:
				{
					// GRAYTINT patches become gray balance targets: three separate density
					// tolerances, a gray balance tolerance, L/a/b, and the two G7 tolerances.
					TargetGrayBalance targetGrayBalance = Target.CreateTargetGrayBalance(targetColor, m_eDeltaECalculation);
					targetGrayBalance.GrayBalanceDeltaETarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, AttributeTracker.GetAttributeTypeForDeltaECalculation(m_eDeltaECalculation), sqlTrans);
					targetGrayBalance.GrayBalanceDensity1TarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1, sqlTrans);
					targetGrayBalance.GrayBalanceDensity2TarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2, sqlTrans);
					targetGrayBalance.GrayBalanceDensity3TarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3, sqlTrans);
					targetGrayBalance.GrayBalanceGrayBalanceTarTol =
						m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_GRAY_BALANCE,
																			 sqlTrans);
					targetGrayBalance.GrayBalanceLTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_L, sqlTrans);
					targetGrayBalance.GrayBalanceATarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_A, sqlTrans);
					targetGrayBalance.GrayBalanceBTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName, targetColor.ColorGroupName,
						EAttributeType.ATTRIBUTE_B, sqlTrans);
					targetGrayBalance.GrayBalanceNeutralDensityTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, sqlTrans);
					targetGrayBalance.GrayBalanceDeltaEabTarTol = m_tarTolDS.LoadTarTolData(targetColor.ColorName,
						targetColor.ColorGroupName, EAttributeType.ATTRIBUTE_G7_DELTAE_AB, sqlTrans);
					return targetGrayBalance;
				}
				default:
					throw new InvalidColorTypeException("invalid Target type [" + targetColor.ColorType + "]");
			}
		}

		/// <summary>
		/// A convenience overload that wraps a single load in its own transaction. The bare
		/// "throw;" keeps the original stack trace after the rollback.
		/// </summary>
		public Target LoadTarget(string strTargetName, string strTargetLibraryName)
		{
			SqlTransaction sqlTrans = m_Connection.BeginTransaction();
			try
			{
				Target retVal = LoadTarget(strTargetName, strTargetLibraryName, sqlTrans);
				sqlTrans.Commit();
				return retVal;
			}
			catch (Exception)
			{
				sqlTrans.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Works in two phases. First it collects every tint row of the solid, then it creates the
		/// TargetInk and loads its tolerances. The reader is closed in the finally block before any
		/// tolerance query runs, because a SqlConnection cannot run another command while a reader
		/// is open, unless multiple active result sets are enabled.
		/// </summary>
		private Target LoadTargetInk(TargetColor tc, SqlTransaction trans)
		{
			// These three lists run in parallel: index i in each one describes the same tint row.
			ArrayList tintColorNames = new ArrayList();
			ArrayList tintColorGroupNames = new ArrayList();
			ArrayList tintPercents = new ArrayList();
			
			SqlDataReader dr = null;
			try
			{
				// The helper takes all parameter values as strings, so the TINT patch type is
				// passed as its integer code in text form.
				dr =
					DBDataSourceHelper.ExecuteCommandAndGetReaderInATransaction(m_Connection, trans, "sp_TemplateColorsSelectTintsForSolid",
																			new String[] { "@coName", "@cogrName", "@tintCotType" },
																			new String[] { tc.ColorName, tc.ColorGroupName, ((int)ColorBar.EPatchType.TINT).ToString() });

				while (dr.Read())
				{
					//get the tint's row and store it
					tintColorNames.Add(dr.GetValue(dr.GetOrdinal("coName")));
					tintColorGroupNames.Add(dr.GetValue(dr.GetOrdinal("cogrName")));
					// GetInt32 requires the coPercent1 column to hold a non-null integer in every
					// tint row.
					tintPercents.Add(dr.GetInt32(dr.GetOrdinal("coPercent1")));
				}
			}
			finally
			{
				if (dr != null)
					dr.Close();
			}

			// The tint percents go into an int[] in reader order. For example, rows of 25, 50 and
			// 75 give {25, 50, 75}. The ink is created with these percents before any per-tint
			// tolerance is set by percent.
			TargetInk ti = Target.CreateTargetInk(tc, (int[]) tintPercents.ToArray(typeof(int)),m_eDeltaECalculation,m_validPrintContrast);

			ti.SolidDeltaETarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, AttributeTracker.GetAttributeTypeForDeltaECalculation(m_eDeltaECalculation), trans);
			ti.SolidDensityTarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_DENSITY, trans);
			ti.SolidGraynessTarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_GRAYNESS, trans);
			ti.SolidHueErrorTarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_HUE_ERROR, trans);
			ti.SolidLTarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_L, trans);
			ti.SolidATarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_A, trans);
			ti.SolidBTarTol = m_tarTolDS.LoadTarTolData(tc.ColorName, tc.ColorGroupName, EAttributeType.ATTRIBUTE_B, trans);

			// For each tint, density and dot gain are always loaded, print contrast only for valid
			// percents, and neutral tint density only when it exists. If the solid has no tint
			// rows, the loop does nothing.
			for (int i = 0; i < tintColorNames.Count; i++)
			{
				int iPercent = ((int) tintPercents[i]);

				ti.SetTintDensityTarTol(iPercent, m_tarTolDS.LoadTarTolData((string) tintColorNames[i], (string) tintColorGroupNames[i], EAttributeType.ATTRIBUTE_DENSITY, trans));
				ti.SetTintDotGainTarTol(iPercent, m_tarTolDS.LoadTarTolData((string) tintColorNames[i], (string) tintColorGroupNames[i], EAttributeType.ATTRIBUTE_DOT_GAIN, trans));

				// For example, with a validator that accepts only 75, the tints 25, 50 and 75 get
				// a print contrast tolerance only at 75.
				if (m_validPrintContrast.IsValidPrintContrast(iPercent))
				{
					ti.SetTintPrintContrastTarTol(
						iPercent,
						m_tarTolDS.LoadTarTolData((string) tintColorNames[i], (string) tintColorGroupNames[i],
												  EAttributeType.ATTRIBUTE_PRINT_CONTRAST, trans));
				}

				//NOTE: optional in case there are no G7 tolerances available for a tint - this is used to be backward compatible with older libraries
				//NOTE: This tint density value will be Null if and only if the G7 tolerance was not found, it should always find it unless we are
				//opening an old library that doesn't have any G7 tolerance
				TarTolData G7TolData = m_tarTolDS.LoadTarTolData((string) tintColorNames[i], (string) tintColorGroupNames[i],
																 EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY, trans, true);
				// The trailing true lets the lookup return null instead of failing. In that case
				// the neutral density setter is skipped for this tint.
				if (G7TolData != null)
					ti.SetTintNeutralDensityTarTol(iPercent, G7TolData);
			}
			return ti;
		}

		/// <summary>
		/// Wraps a store in its own transaction on the shared connection, so a failure partway
		/// through rolls back every color and tolerance already written.
		/// </summary>
		public void StoreTarget(Target target)
		{
			SqlTransaction sqlTrans = m_Connection.BeginTransaction();
			try
			{
				StoreTarget(target, sqlTrans);
				sqlTrans.Commit();
			}
			catch (Exception)
			{
				sqlTrans.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Colors are split into SOLID and everything else. Within each group they keep the order
		/// returned by GetTargetColors.
		/// </summary>
		public void StoreTarget(Target target, SqlTransaction sqlTrans)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			ArrayList alTargetInkColors = new ArrayList();
			ArrayList alTargetColors = new ArrayList();
			foreach (TargetColor targetColor in target.GetTargetColors())
			{
				if (targetColor.ColorType == ColorBar.EPatchType.SOLID)
					alTargetInkColors.Add(targetColor);
				else
					alTargetColors.Add(targetColor);
			}

			// Solid colors are written first, and all remaining colors after them.
			StoreTargetsTargetColorsAndTarTols(target, alTargetInkColors, sqlTrans);//tints are stored for ink only please
			StoreTargetsTargetColorsAndTarTols(target, alTargetColors, sqlTrans);
		}

		/// <summary>
		/// For each color, the color row is stored, all its existing tolerances are removed, and
		/// then one tolerance is stored for each attribute type the target reports. Because of the
		/// removal, attribute types the target no longer reports are deleted rather than left
		/// behind. An empty list makes no database calls.
		/// </summary>
		private void StoreTargetsTargetColorsAndTarTols(Target target, ArrayList alTargetColors, SqlTransaction sqlTrans)
		{
			foreach (TargetColor targetColor in alTargetColors)
			{
				//identify target color
				m_colorDS.StoreTargetColor(targetColor, sqlTrans);
				//remove its tar tols
				m_tarTolDS.RemoveTarTolData(targetColor.ColorName, targetColor.ColorGroupName, sqlTrans);
				//get attribute types
				foreach (EAttributeType eAttributeType in target.GetAttributeTypes(targetColor))
				{
					//get tartol data
					TarTolData ttd = target.GetTarTolData(targetColor, eAttributeType);
					//store tartol data
					m_tarTolDS.StoreTarTolData(ttd, targetColor.ColorName, targetColor.ColorGroupName, eAttributeType, sqlTrans);
				}
			}
		}

		/// <summary>
		/// Runs one stored procedure with the target name, library name and TINT type code. It
		/// takes no transaction, so it runs outside any transaction begun through this class.
		/// </summary>
		public void RemoveTarget(string strTargetName, string strTargetLibraryName)
		{
			if (strTargetName == null)
			{
				throw new ArgumentNullException("strTargetName");
			}

			if (strTargetLibraryName == null)
			{
				throw new ArgumentNullException("strTargetLibraryName");
			}

			DBDataSourceHelper.ExecuteCommand(m_Connection, "sp_TemplateTargetsRemove",
											new String[] { "@coName", "@cogrName", "@tintCotType" },
											new String[] { strTargetName, strTargetLibraryName, ((int)ColorBar.EPatchType.TINT).ToString() });
		}

		/// <summary>
		/// Returns the coName values of the rows the procedure selects for the SOLID type code. It
		/// returns an empty list when there are no rows. Values are taken with GetValue, so they
		/// are boxed objects rather than typed strings.
		/// </summary>
		public ArrayList ListInkTargetNames(string strTargetLibraryName)
		{
			if (strTargetLibraryName == null)
			{
				throw new ArgumentNullException("strTargetLibraryName");
			}

			ArrayList alRetVal = new ArrayList();

			SqlDataReader sdr = null;
			try
			{
				sdr = DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, "sp_ListTemplateInkTargets",
																	  new String[] { "@cogrName", "@solidCoType" },
																	  new String[] { strTargetLibraryName, ((int)ColorBar.EPatchType.SOLID).ToString() });

				//list the names
				while (sdr.Read())
					alRetVal.Add(sdr.GetValue(sdr.GetOrdinal("coName")));
			}
			finally
			{
				if (sdr != null)
					sdr.Close();
			}
			return alRetVal;
		}

		public ArrayList ListTargetNames(string strTargetLibraryName)
		{
			if (strTargetLibraryName == null)
			{
				throw new ArgumentNullException("strTargetLibraryName");
			}

			ArrayList alRetVal = new ArrayList();

			SqlDataReader sdr = null;
			try
			{
				sdr = DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, "sp_ListTemplateTargets",
																		 new String[] { "@cogrName", "@tintCoType" },
																		 new String[] { strTargetLibraryName, ((int)ColorBar.EPatchType.TINT).ToString() });

				//list the names
				while (sdr.Read())
					alRetVal.Add(sdr.GetValue(sdr.GetOrdinal("coName")));
			}
			finally
			{
				if (sdr != null)
					sdr.Close();
			}
			return alRetVal;
		}

		/// <summary>
		/// Library names are the color group names held by the color data source.
		/// </summary>
		public ArrayList ListTargetLibraryNames()
		{
			return m_colorDS.ListColorGroupNames();
		}

		#endregion
	}
}
