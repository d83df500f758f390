/// <filetype>Source File</filetype>
using System;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Job validator validates a job after its loaded into memory to verify that the illum/observer
	/// and density status used for the colordatas is correct for the job.
	/// If there are problems, the validator will allow the user to proceed if they wish by overriding
	/// all the data to match the job.
    /// </summary>
    public class JobValidator
    {
		/// <summary>
		/// the shower
		/// </summary>
        private GenericGUI.Shower m_shower;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shower">shower</param>
        public JobValidator( GenericGUI.Shower shower )
        {
			// A null shower is rejected here because ValidateColorData relies on it for the
			// override prompt; only the protected mock constructor leaves it unset.
			if ( shower == null ) { throw new ArgumentNullException( "shower" ); }
            m_shower = shower;
        }

        /// <summary>
        /// Protected default constructor for mocks
        /// </summary>
        protected JobValidator()
        {
        }

		/// <summary>
		/// Called to validate a job.  After this function returns the colordatas in the job
		/// will have their illum/observer and density status set appropriately for the job.
		/// This function throws if there was some error. 
		/// </summary>
		/// <param name="job">job</param>
		public void Validate( Job job )
		{
			if (job == null)
			{
				throw new ArgumentNullException( "job" );
			}

			// The job's own settings are the reference values. Every colour data that differs from
			// them is either overwritten with them or makes the load fail.
			AlraLio.ColorEnumerations.EIllumObs eIllumObsExpected = job.GetIllumOBS();
			AlraLio.ColorEnumerations.EDensityStatus eDensityStatusExpected = job.GetDensityStatus();

			// validate ink wells
			if ( job is JobPerfecting )
			{
				// A perfecting job has two sheet sides, so both ink well sets are validated: true
				// gives one side and false the other.
				ValidateInkWells( ( job as JobPerfecting ).GetInkWellsInterface( true  ), eIllumObsExpected, eDensityStatusExpected );
				ValidateInkWells( ( job as JobPerfecting ).GetInkWellsInterface( false ), eIllumObsExpected, eDensityStatusExpected );
			}
			else
			{
				ValidateInkWells( job.GetInkWellsInterface(), eIllumObsExpected, eDensityStatusExpected );
			}

			// validate paper
			if ( job is JobPerfecting )
			{
				// The sheet-side marker is stripped from the paper name so the prompt shows the
				// name without it. Each side is still validated and prompted for separately.
				ValidateColorData( ( job as JobPerfecting ).GetPaper( true  ).ColorData,
					AlraLio.Utility.TargetColorNamer.RemoveSheetSideFromPaperName( ( job as JobPerfecting ).GetPaper( true  ).ColorName ),
					( job as JobPerfecting ).GetPaper( true  ).ColorGroupName, eIllumObsExpected, eDensityStatusExpected );
				ValidateColorData( ( job as JobPerfecting ).GetPaper( false ).ColorData,
					AlraLio.Utility.TargetColorNamer.RemoveSheetSideFromPaperName( ( job as JobPerfecting ).GetPaper( false ).ColorName ),
					( job as JobPerfecting ).GetPaper( false ).ColorGroupName, eIllumObsExpected, eDensityStatusExpected );
			}
			else
			{
				ValidateColorData( job.GetPaperFront().ColorData,
					AlraLio.Utility.TargetColorNamer.RemoveSheetSideFromPaperName( job.GetPaperFront().ColorName ),
					job.GetPaperFront().ColorGroupName, eIllumObsExpected, eDensityStatusExpected );
			}
		}

		/// <summary>
		/// Validates some set of inkwells.
		/// </summary>
		public void ValidateInkWells( ATSIICore.Inks.InkWellsInterface inkWells, AlraLio.ColorEnumerations.EIllumObs eIllumObsExpected, AlraLio.ColorEnumerations.EDensityStatus eDensityStatusExpected )
		{
			if ( inkWells == null ) { throw new ArgumentNullException( "inkWells" ); }

			int nStartLocation = inkWells.StartLocation;
			ATSIICore.Inks.Ink ink = null;
			// This always visits exactly 16 wells starting at StartLocation. For example, a start
			// of 1 checks wells 1 to 16, and empty wells return null and are skipped.
			for ( int i = nStartLocation; i < 16 + nStartLocation; i++ )
			{
				ink = inkWells.GetInk( i );
				if ( ink != null )
				{
					// The first mismatch the user declines throws. Wells and paper checked before
					// that point have already been overwritten.
					ValidateColorData( ink.GetInkColor(), AlraLio.Utility.TargetColorNamer.RemoveSheetSideInkWellStringFromColorName( ink.GetColorName() ), ink.GetColorGroupName(), eIllumObsExpected, eDensityStatusExpected );
				}
			}
		}

		/// <summary>
		/// Validates some ColorDataData
		/// </summary>
		public void ValidateColorData( ColorData cd, string strColorName, string strColorGroupName, AlraLio.ColorEnumerations.EIllumObs eIllumObsExpected, AlraLio.ColorEnumerations.EDensityStatus eDensityStatusExpected )
		{
			// All three arguments are required because the name and group name are formatted into
			// the prompt.
			if ( cd == null ) { throw new ArgumentNullException("cd"); }
			if ( strColorName == null ) { throw new ArgumentNullException("strColorName"); }
			if ( strColorGroupName == null ) { throw new ArgumentNullException("strColorGroupName"); }

			// validate the illuminant/observer
			bool bIsInvalidIllumObs = false;
			// The two settings are checked independently so the message can name one, the other,
			// or both.
			if ( cd.GetIllumOBS() != eIllumObsExpected ) { bIsInvalidIllumObs = true; }

			// validate the density status
			bool bIsInvalidDensityStatus = false;
			if ( cd.GetDensityStatus() != eDensityStatusExpected ) { bIsInvalidDensityStatus = true; }

			// construct error message if we hit a problem validating the data
			string strMessage = string.Format( ResourceBundleATSIICore.GetResourceBundle().GetString( "[{0}] found in library [{1}]"), strColorName, strColorGroupName )+ " "; // put a space because you don't want to end this line with a period...you need another sentence
			// This starts as true and is cleared only when both settings match.
			bool bIsInvalid = true;
			if ( bIsInvalidIllumObs && bIsInvalidDensityStatus )
			{
				strMessage += string.Format( ResourceBundleATSIICore.GetResourceBundle().GetString( "has invalid illuminant observer [{0}] and an invalid density status [{1}]." ), cd.GetIllumOBS().ToString(), ResourceBundleEDensityStatus.GetResourceBundle().GetString( cd.GetDensityStatus() ) );
			}
			else if ( bIsInvalidIllumObs )
			{
				strMessage += string.Format( ResourceBundleATSIICore.GetResourceBundle().GetString( "has invalid illuminant observer [{0}]." ), cd.GetIllumOBS().ToString() );
			}
			else if ( bIsInvalidDensityStatus ) 
			{
				strMessage += string.Format( ResourceBundleATSIICore.GetResourceBundle().GetString( "has invalid density status [{0}]." ), ResourceBundleEDensityStatus.GetResourceBundle().GetString( cd.GetDensityStatus() ) );
			}
			else
			{
				bIsInvalid = false;
			}
			// Every message ends with the job's expected values and the override question,
			// whichever case applied above.
			strMessage += string.Format( ResourceBundleATSIICore.GetResourceBundle().GetString( "The current job's illuminant observer and density status are {0} and {1}" ), eIllumObsExpected.ToString(), ResourceBundleEDensityStatus.GetResourceBundle().GetString( eDensityStatusExpected ) ) + "\r\n\r\n" + ResourceBundleATSIICore.GetResourceBundle().GetString( "Loading this job could lead to inconsistent data.  Would you like to override your settings with the settings found in the job and continue to load?" );

			// If we found a problem with the colordata, ask the user, override your preferences or abort loading of the job.
			if ( bIsInvalid )
			{
				// Yes overwrites both settings on this colour data, even if only one of them
				// differed. No aborts the whole Validate call with ExceptionJobValidation.
				if ( m_shower.PopupYesNoMessageBox( strMessage, ResourceBundleATSIICore.GetResourceBundle().GetString( "Job Validation Error" ) ) )
				{
					cd.SetIllumOBS( eIllumObsExpected );
					cd.SetDensityStatus( eDensityStatusExpected );
				}
				else
				{
					throw new Exceptions.ExceptionJobValidation( "Could not validate job." );
				}
			}
		}
    }
}
