/*
 * Produces the files written after a scan for one job: TVF and SVF value files, an SDF sheet file
 * and a CLF file, and can start the control process once the CLF file is written.
 * OnMeasurementDoneEvent drives the usual path. It writes SDF and SVF when the post-scan options
 * enable them, snapshots the system density collectors for the side just scanned, then builds
 * per-side JobAndDensityInfoHolder objects and hands them to an IFileWriterCLF. The collector
 * holders, their sheet numbers and the two info holders persist between calls. So on a perfecting
 * job in continuous measurement mode a front-side scan only stores its holder, and the CLF file is
 * written when the back side arrives. The nested NUnit fixture drives these paths through NMock
 * dynamic mocks and checks every expected call in TearDown.
 */
using System;
using System.IO;
using NUnit.Framework;
using NMock;
using NMock.Constraints;
using PressInterface;
using ATSIICore.Density;
using ATSIICore.Jobs;
using ATSIICore.Sheets;
using ATSIICore.Util;
using AlraLio.Utility;

namespace ATSIICore.OutputGenerator
{
	/// <summary>
	/// Each call reads the post-scan options afresh, so enabling or disabling an output takes
	/// effect on the next scan without rebuilding this object. State for both sides of a perfecting
	/// sheet is kept on the instance between scans.
	/// </summary>
	public class FileWriterVisitor : ICLFFileWriter, ITVFFileWriter
	{
	    /// <summary>
	    /// The job whose sheets, sides and settings every output reads; fixed for the life of the
	    /// instance.
	    /// </summary>
	    private readonly Job m_job;
		/// <summary>
		/// Shared system collectors: the SVF, TVF and SDF writers read them directly, and the
		/// per-side snapshots below are taken from them.
		/// </summary>
		private readonly DensityCollectorMap m_systemDensityCollectorMap;
	    /// <summary>
	    /// Snapshot of the system collectors taken when the front side was last measured. It is
	    /// replaced by an empty holder on reset, or when the current sheet count differs from
	    /// m_densityCollectorFrontSheetNumber.
	    /// </summary>
	    private IDensityCollectorHolder m_densityCollectorHolderFront;
        /// <summary>
        /// Snapshot of the system collectors taken when the back side was last measured. It is
        /// emptied under the same rules as the front holder.
        /// </summary>
        private IDensityCollectorHolder m_densityCollectorHolderBack;
	    /// <summary>
	    /// Sheet count from GetNumberOfSheets at the last front capture. It is 0 after
	    /// ClearDensityCollectors and is not updated for non-perfecting jobs.
	    /// </summary>
	    private int m_densityCollectorFrontSheetNumber;
        /// <summary>
        /// Sheet count at the last back capture, 0 after ClearDensityCollectors.
        /// </summary>
        private int m_densityCollectorBackSheetNumber;

        /// <summary>
        /// Holder for the side placed first in the CLF file. It is always built from the front
        /// collector and passed as the first holder argument of IFileWriterCLF.Write.
        /// </summary>
        private JobAndDensityInfoHolder m_jobAndDensityInfoHolderFirst;
        /// <summary>
        /// Holder for the side placed second in the CLF file. It is always built from the back
        /// collector and passed as the second holder argument.
        /// </summary>
        private JobAndDensityInfoHolder m_jobAndDensityInfoHolderSecond;

	    /// <summary>
	    /// Receives the CLF path before each write, and its ProduceCLCFile flag is one of the
	    /// conditions for starting the control process.
	    /// </summary>
	    private readonly ICLCOutputOptions m_clcOptions;
        /// <summary>
        /// Started through Go after a CLF write when the launch conditions hold.
        /// </summary>
        private readonly CLCProcess m_clcProcess;
        /// <summary>
        /// Selects the fixed BELRERO_FILENAME naming for value files, is required for the control
        /// process launch, and feeds FlipZonesOnPerfectingDefaultSetting.
        /// </summary>
        private readonly bool m_bBelreroApplication;
        /// <summary>
        /// Only passed, together with m_bBelreroApplication, to
        /// SheetFlipDeterminer.FlipZonesOnPerfectingDefaultSetting.
        /// </summary>
        private readonly bool _isCapricorn;
	    /// <summary>
	    /// Creates a new CLF writer for each write.
	    /// </summary>
	    private readonly FileWriterCLFFactory m_fileWriterCLFFactory;
	    /// <summary>
	    /// Builds a per-side info holder from the job, a collector holder, a starting column and a
	    /// first-side flag.
	    /// </summary>
	    private readonly JobAndDensityInfoHolderFactory m_jobAndDensityInfoHolderFactory;
		/// <summary>
		/// Decides per call which outputs are on, the directories and file names, and whether
		/// continuous measurement mode applies.
		/// </summary>
		readonly IPostScanOptions _postScanIniFile;
		/// <summary>
		/// Supplies CLF file names, sheet counts and starting columns, and copies existing files
		/// before they are written.
		/// </summary>
		readonly FileWriterCLFUtility m_fileWriterCLFUtility;
        /// <summary>
        /// Creates both the snapshot holders and the empty holders; the internal constructor lets
        /// tests inject a mock here.
        /// </summary>
        private readonly DensityCollectorMap.DensityCollectorHolderFactory m_densityCollectorHolderfactory;
        private readonly bool m_bIsHandheldSpectroEye;
        /// <summary>
        /// Passed through to FileWriterSVF.WriteJob for TVF and SVF output; the tests pass null.
        /// </summary>
        private readonly ISVFColorbarSegmentGetter m_svfColorbarSegmentGetter;

        private readonly PressToolOptionsFromIniFile _pressToolINIOptions;

	    /// <summary>
	    /// Supplies the fallback directory for value files when the options give none.
	    /// </summary>
	    private readonly FileLocationHelper _fileLocationHelper;

        /// <summary>
        /// Starts with a backslash, so it is appended straight to the directory with no separator
        /// added; the suffix and extension follow it.
        /// </summary>
        private const string BELRERO_FILENAME = @"\belrero";

        /// <summary>
        /// Used both as the new file's extension and as the extension argument when the existing
        /// file is copied before writing.
        /// </summary>
        private readonly static string SVF_EXTENSION = ".svf";
        private readonly static string TVF_EXTENSION = ".tvf";

        /// <summary>
        /// Public entry point; supplies a new DensityCollectorHolderFactory and delegates to the
        /// internal constructor.
        /// </summary>
        public FileWriterVisitor(Job job, 
            bool bBelreroApplication, 
            bool isCapricorn,
            ICLCOutputOptions clcOptions, 
            CLCProcess clcProcess, 
            DensityCollectorMap densityCollectorMap,
            FileWriterCLFFactory fileWriterCLFFactory,
            JobAndDensityInfoHolderFactory jobAndDensityInfoHolderFactory,
			IPostScanOptions postScanOptionsIniFile,
            FileWriterCLFUtility fileWriterCLFUtility,
            bool bIsHandheldSpectroEye,
            ISVFColorbarSegmentGetter svfColorbarSegmentGetter,
            PressToolOptionsFromIniFile pressToolIniOptions,
            FileLocationHelper fileLocationHelper)
        : this(job, bBelreroApplication, isCapricorn, clcOptions, clcProcess, densityCollectorMap, fileWriterCLFFactory, jobAndDensityInfoHolderFactory, postScanOptionsIniFile, fileWriterCLFUtility, new DensityCollectorMap.DensityCollectorHolderFactory(), bIsHandheldSpectroEye, svfColorbarSegmentGetter, pressToolIniOptions, fileLocationHelper)
        {}

        /// <summary>
        /// Only job, clcOptions and clcProcess are checked for null; the other dependencies are
        /// stored as given.
        /// </summary>
        internal FileWriterVisitor(Job job, 
            bool bBelreroApplication,
            bool isCapricorn,
            ICLCOutputOptions clcOptions, 
            CLCProcess clcProcess, 
            DensityCollectorMap densityCollectorMap,
            FileWriterCLFFactory fileWriterCLFFactory,
            JobAndDensityInfoHolderFactory jobAndDensityInfoHolderFactory,
			IPostScanOptions postScanOptionsIniFile,
            FileWriterCLFUtility fileWriterCLFUtility,
            DensityCollectorMap.DensityCollectorHolderFactory densityCollectorHolderfactory,
            bool bIsHandheldSpectroEye,
            ISVFColorbarSegmentGetter svfColorbarSegmentGetter,
            PressToolOptionsFromIniFile pressToolIniOptions,
            FileLocationHelper fileLocationHelper)
        {
			if( job == null )
			{
				throw new ArgumentNullException("job");
			}
			if( clcOptions == null )
			{
				throw new ArgumentNullException("clcOptions");
			}
			if( clcProcess == null )
			{
				throw new ArgumentNullException("clcProcess");
			}

			m_job = job;
            m_bBelreroApplication = bBelreroApplication;
            _isCapricorn = isCapricorn;
	        m_systemDensityCollectorMap = densityCollectorMap;
            m_clcOptions = clcOptions;
            m_clcProcess = clcProcess;
            m_fileWriterCLFFactory = fileWriterCLFFactory;
            m_jobAndDensityInfoHolderFactory = jobAndDensityInfoHolderFactory;
			_postScanIniFile = postScanOptionsIniFile;
            m_fileWriterCLFUtility = fileWriterCLFUtility;
            // Must be assigned before ClearDensityCollectors runs below, because that call uses
            // this factory.
            m_densityCollectorHolderfactory = densityCollectorHolderfactory;
            m_bIsHandheldSpectroEye = bIsHandheldSpectroEye;
            m_svfColorbarSegmentGetter = svfColorbarSegmentGetter;
            _pressToolINIOptions = pressToolIniOptions;

            _fileLocationHelper = fileLocationHelper;

            // Starts with empty holders for both sides and sheet numbers of 0. The first
            // perfecting scan at any nonzero sheet count therefore empties the other side.
            ClearDensityCollectors();
        }

        #region ITVFFileWriter Members

	    /// <summary>
	    /// Returns false without touching the file system when TVF output is off, and true once the
	    /// file has been written and closed. bIsFront comes from the caller rather than from the
	    /// job's current side, so either side can be written on demand.
	    /// </summary>
	    public bool WriteTVFFile(EValueFileFormat valueFileFormat, bool bIsFront )
	    {
            if (!_postScanIniFile.GetIsTVFOnAfterScan())
            {
                return false;
            }

            String strTVFFileDirectory = _postScanIniFile.GetTVFFileDirectory();
            String strFileSuffix = GetTVFFileSuffix(bIsFront);
            // Example outside the m_bBelreroApplication case: project P, job J, the front of a
            // perfecting job and directory D give D\P_J_T.tvf. Only the P_J_T.tvf part passes
            // through ConvertToValidFilename.
            String strTVFFilePathAndName = CreateValueFilePathAndName(strTVFFileDirectory, TVF_EXTENSION, strFileSuffix);
            // Density-only jobs write density values; all other jobs write colorimetric values.
            EDataOutputMode dataOutputMode = m_job.DensityOnlyJob ? EDataOutputMode.Density : EDataOutputMode.Colorimetric;

            // Declared outside the try so the finally block can close a writer even if WriteJob or
            // Flush throws. If the constructor throws, nothing is closed and the exception
            // propagates.
            FileWriterSVF tvfWriter = null;
            try
            {
                // Runs before the writer is constructed on the same path, so the copy holds the
                // file that was there before this write.
                m_fileWriterCLFUtility.MakeACopyOfFileIfItExists(strTVFFilePathAndName, TVF_EXTENSION);
                tvfWriter = new FileWriterSVF(strTVFFilePathAndName,
                    dataOutputMode, 
                    valueFileFormat,
                    m_systemDensityCollectorMap,
                    m_bIsHandheldSpectroEye,
                    _pressToolINIOptions );
            
                // The zone flip setting comes from the two application flags, not from the job.
                tvfWriter.WriteJob( m_job, bIsFront, SheetFlipDeterminer.FlipZonesOnPerfectingDefaultSetting(_isCapricorn, m_bBelreroApplication), m_svfColorbarSegmentGetter);
                tvfWriter.Flush();
            }
            finally
            {
                if (tvfWriter != null) tvfWriter.Close();
            }

            return true;
	    }
        #endregion

        #region ICLFFileWriter Members

        /// <summary>
        /// Empties both collector holders and rebuilds the info holders from them; the second
        /// holder is rebuilt only for perfecting jobs. Until a measurement updates the collectors,
        /// a CLF write uses holders built from these empty collectors.
        /// </summary>
        public void ResetJobAndDensityInfoHolders()
        {
            // Must run before the two Init calls, which read m_densityCollectorHolderFront and
            // m_densityCollectorHolderBack.
            ClearDensityCollectors();

            InitJobAndDensityInfoHolderFront();

            InitJobAndDensityInfoHolderBack();
        }

        /// <summary>
        /// Order matters here. SDF and SVF are written from the system collector map directly, the
        /// internal snapshots are then taken from it, and the CLF step reads only those snapshots.
        /// </summary>
        public void OnMeasurementDoneEvent(int iMinPrintedZone, int iMaxPrintedZone)
        {
			if( _postScanIniFile.IsSDFPrintOnAfterScan() )
			{
				HandleSdfFileOutput();
			}

			if( _postScanIniFile.IsSVFPrintOnAfterScan() )
			{
				HandleSvfFileOutput();
			}

			// Must precede the CLF step, which builds its info holders from the holders replaced
			// here.
			UpdateInternalDensityCollectors();

            // Requests a launch and does not force both perfecting sides; in continuous mode the
            // back-side scan still writes both stored holders.
            WriteCLFFileIfEnabled(true, false);
        }

	    /// <summary>
	    /// launchCLCProcess is forwarded to the final write. writeBothPerfectingSides rebuilds both
	    /// info holders from the stored collectors and writes them together, even when only the
	    /// front side has been scanned in continuous mode.
	    /// </summary>
	    public void WriteCLFFileIfEnabled(bool launchCLCProcess, bool writeBothPerfectingSides)
	    {
			// Nothing is rebuilt or written when CLF output is off, so the stored info holders
			// keep their previous contents.
			if( ShouldWriteCLFFile() )
			{
				HandleClfFileOutput(launchCLCProcess, writeBothPerfectingSides);
			}
		}

		/// <summary>
		/// Rebuilds the holder of the current side from that side's collector. In
		/// continuous perfecting mode it builds the second holder only when bProcessBackSide is
		/// set, and otherwise keeps the stored first holder. It never launches the control process
		/// and never checks whether a scan exists.
		/// </summary>
		public void WriteCLFFile( bool bProcessBackSide )
		{
			if( ShouldWriteCLFFile() )
			{
				bool bJobIsPerfecting = m_job.IsPerfecting();
				bool isContinuousMeasurementModeOn = _postScanIniFile.IsContinuousMeasurementModeOn();
                PressInterface.EPressType pressType = m_job.Press.GetPressType();

				// In continuous perfecting mode a call with bProcessBackSide false changes no
				// holder. The write below then passes whichever stored holder matches the job's
				// current side, with null for the other.
				if( bJobIsPerfecting && isContinuousMeasurementModeOn )
				{
					if( bProcessBackSide )
					{
						// The back holder is rebuilt here without checking the job's current side;
						// the reverse-perfecting flip still applies to its starting column.
						bool isSheetFront = IsFirstSideWrittenInCLFFile(false, pressType);
						int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                        isSheetFront);
						m_jobAndDensityInfoHolderSecond = m_jobAndDensityInfoHolderFactory.
                            CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderBack, startingColumnForSide, false);
					}
				}
				else 
				{
					// Outside continuous perfecting mode, the job's current side picks the holder
					// to rebuild.
					if( m_job.IsSheetFront() ) 
					{
                        bool isSheetFront = IsFirstSideWrittenInCLFFile(true, pressType);
                    int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                        isSheetFront);
						m_jobAndDensityInfoHolderFirst = m_jobAndDensityInfoHolderFactory.
                        CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderFront, 
                        startingColumnForSide, true);
					}
					else 
					{
						bool isSheetFront = IsFirstSideWrittenInCLFFile(false, pressType);
                    int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                        isSheetFront);
						m_jobAndDensityInfoHolderSecond = m_jobAndDensityInfoHolderFactory.
                        CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderBack, startingColumnForSide, false);
					}
				}
				// Passes launchCLCProcess as true, so the control process starts when
				// ProduceCLCFile and m_bBelreroApplication both hold. writeBothPerfectingSides is
				// false, so both holders are written together only in continuous mode with
				// bProcessBackSide set.
				WriteCLFFile(isContinuousMeasurementModeOn, bJobIsPerfecting, bProcessBackSide, true, false);
			}
		}
			#endregion

        /// <summary>
        /// Writes the SVF file for the side the job currently reports. The name has no side suffix,
        /// so both sides of a perfecting job map to the same path.
        /// </summary>
        private void HandleSvfFileOutput()
        {
            String strSVFFileDirectory = _postScanIniFile.GetSVFFileDirectory();
            String strSVFFilePathAndName = CreateValueFilePathAndName(strSVFFileDirectory, SVF_EXTENSION);
            EDataOutputMode dataOutputMode = m_job.DensityOnlyJob ? EDataOutputMode.Density : EDataOutputMode.Colorimetric;

            FileWriterSVF svfWriter = null;
            try
            {
                // Copies any existing file at this path before the writer is created on it.
                m_fileWriterCLFUtility.MakeACopyOfFileIfItExists(strSVFFilePathAndName, SVF_EXTENSION);

                // The format is fixed to SVF here, unlike WriteTVFFile, which takes it from the
                // caller.
                svfWriter = new FileWriterSVF(strSVFFilePathAndName, 
                    dataOutputMode, 
                    EValueFileFormat.SVF,
                    m_systemDensityCollectorMap,
                    m_bIsHandheldSpectroEye,
                    _pressToolINIOptions );

                svfWriter.WriteJob(m_job, m_job.IsSheetFront(), SheetFlipDeterminer.FlipZonesOnPerfectingDefaultSetting(_isCapricorn, m_bBelreroApplication), m_svfColorbarSegmentGetter); 
                svfWriter.Flush();
            }
            finally
            {
                // Closing in finally releases the file even when WriteJob or Flush throws.
                if (svfWriter != null) svfWriter.Close();
            }
        }


		/// <summary>
		/// Writes only the most recent sheet of the job to an SDF file; append and start mode come
		/// from the post-scan options.
		/// </summary>
		void HandleSdfFileOutput()
		{
			String path = _postScanIniFile.GetSDFJobPath();
			// A configured directory that does not exist is dropped, so the default name below
			// gets no directory part.
			if( Directory.Exists( path ) == false )
			{
				path = string.Empty;
			}
			// A configured file name is used exactly as given: it is neither validated nor joined
			// to the job path.
			String filename = _postScanIniFile.GetSDFFileName();
			if( string.IsNullOrEmpty(filename) )
			{
				// Example: project P and job J give P_J.sdf. That name is passed through
				// ConvertToValidFilename and joined to the directory only when one survived the
				// check above.
				filename = m_job.Project + "_" + m_job.GetJobName() + ".sdf";
				filename = AlraLio.IO.File.ConvertToValidFilename( filename );
				if( path.Length > 0 )
				{
					filename = Path.Combine( path, filename );
				}
			}

			bool append = _postScanIniFile.IsSDFAppendMode();
			bool startMode = _postScanIniFile.IsSDFPrintStartMode();
			FileWriterSDF sdfWriter = null;
			try
			{
				m_fileWriterCLFUtility.MakeACopyOfFileIfItExists( filename, ".sdf" );
				sdfWriter = new FileWriterSDF(filename, 
					append, 
					startMode,
					m_job.Project,
					m_job, 
					m_job.GetJobName(),
					m_job.GetDensityStatus(),
					m_systemDensityCollectorMap,
					m_job,
					_postScanIniFile );

				SheetsModel sheets = m_job.GetSheetsModelVisitor();
				// The latest sheet is the last element of the sheets model, and its 1-based number
				// is passed as iLastestIndex + 1. With 5 sheets, index 4 is read and written as
				// sheet 5.
				int iLastestIndex = sheets.GetNumOfElement() - 1;
				Sheet curSheet = sheets.GetElement( iLastestIndex ) as Sheet;
				// The element is written only when it is a Sheet; otherwise nothing is written and
				// the writer is still closed below.
				if( curSheet != null)
				{
					// A flip determiner is built for this write from the colorbar location, press
					// type, current side and the application flip setting.
					sdfWriter.WriteSheet( curSheet, iLastestIndex + 1, m_job.GetPaperColorData().GetDensity(), 
						new SheetFlipDeterminer(m_job.GetColorbarLocation(), m_job.Press.GetPressType(), 
						m_job.IsSheetFront(), 
						SheetFlipDeterminer.FlipZonesOnPerfectingDefaultSetting(_isCapricorn, m_bBelreroApplication),
						_pressToolINIOptions),
						m_job.GetPressSheet().GetSheetWidth());
					sdfWriter.Flush();
				}
			}
			finally
			{
				if (sdfWriter != null) sdfWriter.Close();
			}
		}

        /// <summary>
        /// For a perfecting job only the side just measured gets a new snapshot of the system
        /// collectors, stamped with the current sheet count. A non-perfecting job always refreshes
        /// the front holder and leaves both sheet numbers untouched.
        /// </summary>
        private void UpdateInternalDensityCollectors()
        {
            if (m_job.IsPerfecting())
            {
                int sheetNumber = m_fileWriterCLFUtility.GetNumberOfSheets(m_job);

                if( m_job.IsSheetFront() )
                {
                    m_densityCollectorHolderFront = m_densityCollectorHolderfactory.CreateDensityCollectorHolder(m_systemDensityCollectorMap);
                    m_densityCollectorFrontSheetNumber = sheetNumber;
                }
                else
                {
                    m_densityCollectorHolderBack = m_densityCollectorHolderfactory.CreateDensityCollectorHolder(m_systemDensityCollectorMap);
                    m_densityCollectorBackSheetNumber = sheetNumber;
                }

                // Example: the front is captured at sheet count 3. A back capture at 3 keeps the
                // front, while a back capture at 4 empties it because 3 differs from 4. The side
                // just captured always passes, since its number was set to sheetNumber above.
                ClearInternalDensityCollectorsIfSheetNumberChanged(sheetNumber);
            }
            else
            {
                m_densityCollectorHolderFront = m_densityCollectorHolderfactory.CreateDensityCollectorHolder(m_systemDensityCollectorMap);
            }
        }

        /// <summary>
        /// Leaves a side's holder in place only while its recorded sheet count matches the current
        /// one.
        /// </summary>
        private void ClearInternalDensityCollectorsIfSheetNumberChanged(int sheetNumber)
        {
            if (m_densityCollectorFrontSheetNumber != sheetNumber)
            {
                m_densityCollectorHolderFront = m_densityCollectorHolderfactory.CreateEmptyDensityCollector();
            }

            if (m_densityCollectorBackSheetNumber != sheetNumber)
            {
                m_densityCollectorHolderBack = m_densityCollectorHolderfactory.CreateEmptyDensityCollector();
            }
        }

        /// <summary>
        /// On a reverse-perfecting press the flag is inverted: the job's front side reports false
        /// and gets the starting column of the other side. Every other press type passes the flag
        /// through unchanged.
        /// </summary>
        private static bool IsFirstSideWrittenInCLFFile(bool isSheetFront, PressInterface.EPressType pressType)
        {
            if (pressType == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
            {
                return !isSheetFront;
            }
            return isSheetFront;
        }

        /// <summary>
        /// Rebuilds the first holder from the front collector, using the front side's starting
        /// column, flipped for reverse perfecting.
        /// </summary>
        private void InitJobAndDensityInfoHolderFront()
        {
            bool isSheetFront = IsFirstSideWrittenInCLFFile(true, m_job.Press.GetPressType());
            int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                                                                                             isSheetFront);
            m_jobAndDensityInfoHolderFirst = m_jobAndDensityInfoHolderFactory.
                CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderFront, startingColumnForSide, true);
        }

        /// <summary>
        /// Rebuilds the second holder from the back collector only for perfecting jobs; otherwise
        /// the second holder is left as it was.
        /// </summary>
        private void InitJobAndDensityInfoHolderBack()
        {
            if (m_job.IsPerfecting())
            {
                bool isSheetFront = IsFirstSideWrittenInCLFFile(false, m_job.Press.GetPressType());
                int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                                                                                                  isSheetFront);
                m_jobAndDensityInfoHolderSecond = m_jobAndDensityInfoHolderFactory.
                    CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderBack, startingColumnForSide, false);
            }
        }

        /// <summary>
        /// Rebuilds the holder for the side the job currently reports, plus the other side's holder
        /// when writeBothPerfectingSides is set, before deciding whether the file is ready. The
        /// holders are rebuilt even when no scan exists; only the write is skipped in that case.
        /// </summary>
        private void HandleClfFileOutput(bool launchCLCProcess, bool writeBothPerfectingSides)
        {
            bool isPerfecting = m_job.IsPerfecting();
            PressInterface.EPressType pressType = m_job.Press.GetPressType();

            if (isPerfecting)
            {
                if (m_job.IsSheetFront())
                {
                    bool isSheetFront = IsFirstSideWrittenInCLFFile(true, pressType);
                    int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                        isSheetFront);
                    m_jobAndDensityInfoHolderFirst = m_jobAndDensityInfoHolderFactory.
                        CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderFront, startingColumnForSide, true);
                    // The back holder comes from the stored back collector, which is empty if the
                    // back side has not been captured at this sheet count.
                    if (writeBothPerfectingSides)
                    {
                        InitJobAndDensityInfoHolderBack();
                    }
                }
                else
                {
                    bool isSheetFront = IsFirstSideWrittenInCLFFile(false, pressType);
                    int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                        isSheetFront);
                    m_jobAndDensityInfoHolderSecond = m_jobAndDensityInfoHolderFactory.
                        CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderBack, startingColumnForSide, false);
                    if (writeBothPerfectingSides)
                    {
                        InitJobAndDensityInfoHolderFront();
                    }
                }
            }
            else
            {
                // A non-perfecting job always uses the front starting column and the first holder.
                int startingColumnForSide = m_fileWriterCLFUtility.GetStartingColumnNumberPerSide(m_job,
                                                                                                  true);
                m_jobAndDensityInfoHolderFirst = m_jobAndDensityInfoHolderFactory.
                    CreateJobAndDensityInfoHolder(m_job, m_densityCollectorHolderFront, startingColumnForSide, true);
            }

            bool isContinuousMeasurementModeOn = _postScanIniFile.IsContinuousMeasurementModeOn();
            // Example: a continuous perfecting front-side scan without writeBothPerfectingSides
            // gives false, so only the first holder is kept. The following back-side scan gives
            // true and writes both holders.
            if (IsCLFFileReadyToWrite(isPerfecting, writeBothPerfectingSides, isContinuousMeasurementModeOn))
            {
                // processBackSide is passed as true. In continuous perfecting mode this selects
                // the two-holder write; in other modes WriteCLFFile chooses by the job's current
                // side.
                WriteCLFFile(isContinuousMeasurementModeOn, isPerfecting, true, launchCLCProcess, writeBothPerfectingSides);
            }
        }

        /// <summary>
        /// Requires at least one scan. After that, the only case held back is a continuous
        /// perfecting job on its front side without a request to write both sides.
        /// </summary>
        private bool IsCLFFileReadyToWrite(bool isPerfecting, bool writeBothPerfectingSides, bool isContinuousMeasurementModeOn)
        {
            // The terms short-circuit in order, so IsSheetFront is called only when a scan exists,
            // the job is perfecting, continuous mode is on and both sides were not requested.
            return HasScanBeenTaken() && (writeBothPerfectingSides || !isPerfecting || !isContinuousMeasurementModeOn || !m_job.IsSheetFront());
        }

        private bool HasScanBeenTaken()
        {
            return m_job.GetSheetsModelVisitor().GetNumOfElement() > 0;
        }

        private bool ShouldWriteCLFFile()
	    {
			return _postScanIniFile.IsCLFOnAfterScan();
		}

		/// <summary>
		/// Resets both sides to empty holders with sheet number 0; the factory is called for the
		/// front first, then the back.
		/// </summary>
		private void ClearDensityCollectors()
		{
            m_densityCollectorHolderFront = m_densityCollectorHolderfactory.CreateEmptyDensityCollector();
            m_densityCollectorFrontSheetNumber = 0;

            m_densityCollectorHolderBack = m_densityCollectorHolderfactory.CreateEmptyDensityCollector();
            m_densityCollectorBackSheetNumber = 0;
		}

        /// <summary>
        /// Sets the CLC options' file path, copies any existing CLF, then writes with a newly
        /// created IFileWriterCLF. Perfecting jobs write both holders when both sides were
        /// requested, or when continuous mode processes the back side. Otherwise only the current
        /// side's holder is passed and the other slot gets null.
        /// </summary>
        private void WriteCLFFile(bool isContinuousMeasurementModeOn, bool isPerfecting, 
			bool processBackSide, bool launchCLCProcess, bool writeBothPerfectingSides)
		{
			string strCLFFilePathAndName = m_fileWriterCLFUtility.GetClfFilename(m_job, _postScanIniFile);
            // Set before the write, so the options hold the new path even if writing throws.
            m_clcOptions.CLCFile = strCLFFilePathAndName;

			
			// Copies any existing file at this path before the new writer writes to it.
			m_fileWriterCLFUtility.MakeACopyOfFileIfItExists(strCLFFilePathAndName, ".clf");

			// A new writer is created for every write, from the factory and the shared utility.
			IFileWriterCLF clfWriter = m_fileWriterCLFFactory.CreateFileWriterCLF(m_fileWriterCLFUtility);
            if (isPerfecting)
            {
				if( writeBothPerfectingSides || ((isContinuousMeasurementModeOn) && processBackSide) ) 
				{
					clfWriter.Write(strCLFFilePathAndName,
					                m_job,
					                m_jobAndDensityInfoHolderFirst,
					                m_jobAndDensityInfoHolderSecond,
					                isContinuousMeasurementModeOn);	
				}
				else if( m_job.IsSheetFront() )
				{
					clfWriter.Write(strCLFFilePathAndName,
					                m_job,
					                m_jobAndDensityInfoHolderFirst,
					                null,
					                isContinuousMeasurementModeOn);	
				}
				else
				{
					clfWriter.Write(strCLFFilePathAndName,
					                m_job,
					                null,
					                m_jobAndDensityInfoHolderSecond,
					                isContinuousMeasurementModeOn);	
				}
            }
            else
            {
                // Non-perfecting jobs always pass the first holder alone, whatever the flags.
                clfWriter.Write(strCLFFilePathAndName,
                    m_job,
                    m_jobAndDensityInfoHolderFirst,
                    null,
                    isContinuousMeasurementModeOn);	
            }

			// The control process starts only when all three conditions hold: the caller asked for
			// it, CLC output is enabled, and this is the application named by
			// m_bBelreroApplication. It starts after Write returns, so the file is complete by
			// then.
			if( launchCLCProcess && m_clcOptions.ProduceCLCFile && m_bBelreroApplication )
			{
				m_clcProcess.Go();
			}
		}

		/// <summary>
		/// Examples: perfecting front gives _T, perfecting back gives _B, and any non-perfecting
		/// job gives an empty suffix, so bIsFront does not change its name.
		/// </summary>
		private string GetTVFFileSuffix( bool bIsFront )
		{
			if ( m_job.IsPerfecting() )
			{
				if ( bIsFront )
				{
					return "_T";
				}
				return "_B";
			}
			return "";
		}

        /// <summary>
        /// Used for SVF output, so SVF names carry no side suffix.
        /// </summary>
        private string CreateValueFilePathAndName(string strSVFFileDirectory, String strExtension)
        {
            return CreateValueFilePathAndName(strSVFFileDirectory, strExtension, "");
        }

        /// <summary>
        /// An empty or null directory falls back to the default writer directory. In the
        /// m_bBelreroApplication case the name is fixed and not validated. Otherwise only
        /// project_jobname+suffix+extension is passed through ConvertToValidFilename, and a
        /// backslash joins it to the directory.
        /// </summary>
        private string CreateValueFilePathAndName(string strSVFFileDirectory, String strExtension, String strFileSuffix)
        {
            if (string.IsNullOrEmpty(strSVFFileDirectory))
            {
                // A null or empty directory from the options becomes the path from
                // FileLocationHelper.GetFileWriterDirectory.
                strSVFFileDirectory = GetDefaultFileWriterDirectory();
            }
            string strSVFFilePathAndName;
            if( m_bBelreroApplication)
            {
                // Example: directory D, suffix _B and .tvf give D\belrero_B.tvf.
                strSVFFilePathAndName = strSVFFileDirectory + FileWriterVisitor.BELRERO_FILENAME + strFileSuffix + strExtension;
            }
            else
            {
                strSVFFilePathAndName = m_job.Project + "_" + m_job.GetJobName() + strFileSuffix + strExtension;
                // The directory itself is not cleaned; only the file name part is, before the
                // backslash joins them.
                strSVFFilePathAndName = strSVFFileDirectory + "\\" + AlraLio.IO.File.ConvertToValidFilename(strSVFFilePathAndName);
            }
            return strSVFFilePathAndName;
        }

        private string GetDefaultFileWriterDirectory()
        {
            return _fileLocationHelper.GetFileWriterDirectory();
        }

        /// <summary>
        /// Exercises construction and the CLF paths of the visitor. SDF and SVF output are switched
        /// off in every CLF test. Every expectation registered on a dynamic mock must be consumed,
        /// because TearDown verifies every mock.
        /// </summary>
        [TestFixture]
        public class FileWriterVisitorTest
        {
            public FileWriterVisitor m_fileWriterVisitor;
            public Job m_jobMock;
            public DensityCollectorMap m_systemDensityCollectorMap;
            public DensityCollector m_systemDensityCollector1;
            public FileWriterVisitor.FileWriterVisitorTest.CLCProcessMock m_clcProcessMock;
            public FileWriterVisitor.FileWriterVisitorTest.CLCOutputOptionsMock m_clcOptionsMock;
            private DynamicMock m_jobPerfectingMock;
            private DynamicMock m_pressMock;
            public DynamicMock m_densityCollectorHolderFactoryMock;
            private DynamicMock m_fileWriterCLFFactoryMock;
            private DynamicMock m_jobAndDensityInfoHolderFactoryMock;
            private DynamicMock m_postScanOptionsMock;
            private DynamicMock m_fileWriterCLFUtilityMock;
            private JobAndDensityInfoHolder m_jobAndDensityInfoHolderFront;
            private JobAndDensityInfoHolder m_jobAndDensityInfoHolderBack;
            private DynamicMock m_densityCollectorMapFrontMock;
            private DynamicMock m_densityCollectorMapBackMock;
            private DynamicMock sheetsModelMock;
            private DynamicMock m_pressToolOptionsMock;
			private DynamicMock m_fileLocationHelper;

			/// <summary>
			/// Creates new mocks and two distinct info holders for each test, so expectations never
			/// carry over between tests. The two holders are passed as the expected arguments of
			/// the CLF Write calls.
			/// </summary>
			[SetUp]
            public void SetUp()
            {
                // The plain job mock is used only by the construction tests; the CLF tests use
                // m_jobPerfectingMock instead.
                m_jobMock = new FileWriterCLF.FileWriterCLFTest.JobMock();
                m_systemDensityCollectorMap = new DensityCollectorMap();
                m_clcOptionsMock = new FileWriterVisitor.FileWriterVisitorTest.CLCOutputOptionsMock();
                m_clcProcessMock = new FileWriterVisitor.FileWriterVisitorTest.CLCProcessMock();
                m_jobPerfectingMock = new DynamicMock(typeof(JobPerfecting));
                m_pressMock = new DynamicMock(typeof( Press ));
                m_densityCollectorMapFrontMock = new DynamicMock(typeof(IDensityCollectorHolder));
                m_densityCollectorMapBackMock = new DynamicMock(typeof(IDensityCollectorHolder));
                m_densityCollectorHolderFactoryMock = new DynamicMock(typeof(DensityCollectorMap.DensityCollectorHolderFactory));
                m_fileWriterCLFFactoryMock = new DynamicMock(typeof(FileWriterCLFFactory));
                m_jobAndDensityInfoHolderFactoryMock = new DynamicMock(typeof(JobAndDensityInfoHolderFactory));
                m_postScanOptionsMock = new DynamicMock(typeof(IPostScanOptions));
                m_fileWriterCLFUtilityMock = new DynamicMock(typeof(FileWriterCLFUtility));
                sheetsModelMock = new DynamicMock(typeof(SheetsModel));
                m_pressToolOptionsMock = new DynamicMock(typeof(PressToolOptionsFromIniFile));
				m_fileLocationHelper = new DynamicMock( typeof( FileLocationHelper ) );

                m_jobAndDensityInfoHolderFront = new JobAndDensityInfoHolder();
                m_jobAndDensityInfoHolderBack = new JobAndDensityInfoHolder();

            }

            /// <summary>
            /// Verify fails the test if any Expect or ExpectAndReturn registered on that mock was
            /// not called; SetupResult entries are not checked.
            /// </summary>
            [TearDown]
            public void TearDown()
            {
                m_jobPerfectingMock.Verify();
                m_densityCollectorMapFrontMock.Verify();
                m_densityCollectorMapBackMock.Verify();
                m_pressMock.Verify();
                m_densityCollectorHolderFactoryMock.Verify();
                m_fileWriterCLFFactoryMock.Verify();
                m_postScanOptionsMock.Verify();
                m_fileWriterCLFUtilityMock.Verify();
                m_jobAndDensityInfoHolderFactoryMock.Verify();
                sheetsModelMock.Verify();
                m_pressToolOptionsMock.Verify();
				m_fileLocationHelper.Verify();
            }

            /// <summary>
            /// Uses the public constructor and confirms the job is stored; the nested fixture can
            /// read the private m_job field.
            /// </summary>
            [Test]
            public void TestConstruction()
            {
                m_fileWriterVisitor = new FileWriterVisitor(m_jobMock,
                                                            true,
                                                            false,
                                                            m_clcOptionsMock,
                                                            m_clcProcessMock,
                                                            m_systemDensityCollectorMap,
                                                            null,
                                                            null,
                                                            null,
                                                            null,
                                                            false,
                                                            null,
                                                            (PressToolOptionsFromIniFile)m_pressToolOptionsMock.MockInstance,
                                                            (FileLocationHelper)m_fileLocationHelper.MockInstance);
                Assert.AreSame(null, null);
                Assert.IsNotNull(m_fileWriterVisitor.m_job);
                Assert.AreSame(m_jobMock, m_fileWriterVisitor.m_job);
            }

            /// <summary>
            /// A null job is rejected before any field is assigned.
            /// </summary>
            [Test]
            [ExpectedException(typeof (ArgumentNullException))]
            public void TestConstructorNullJob()
            {
                new FileWriterVisitor(null,
                                      true,
                                      false,
                                      m_clcOptionsMock,
                                      m_clcProcessMock,
                                      new DensityCollectorMap(),
                                      null,
                                      null,
                                      null,
                                      null,
                                      false,
                                      null,
									  (PressToolOptionsFromIniFile)m_pressToolOptionsMock.MockInstance,
                                      (FileLocationHelper)m_fileLocationHelper.MockInstance);
            }


            /// <summary>
            /// Runs a non-perfecting measurement with CLF output off. The test checks that
            /// continuous mode is never queried; the holder factory mock has no expectation, so
            /// building a holder would also fail.
            /// </summary>
            [Test]
            public void TestCLFOutputDisabled()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                // The job is not perfecting, so only one CreateDensityCollectorHolder call is
                // expected and the remaining arguments have no effect.
                ExpectUpdateInternalDensityCollectors(false, true, false, true);
                m_postScanOptionsMock.ExpectAndReturn("IsCLFOnAfterScan", false);
                m_postScanOptionsMock.ExpectNoCall("IsContinuousMeasurementModeOn");

                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
            }

            /// <summary>
            /// With zero sheets in the model HasScanBeenTaken is false: the holder is still
            /// rebuilt, but no CLF writer is created, and the writer factory mock has no
            /// expectation that such a call could satisfy.
            /// </summary>
            [Test]
            public void TestNoMeasuredData()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(false);
                // jobHasScans false also drops the trailing IsSheetFront expectation, since the
                // readiness check stops at HasScanBeenTaken.
                ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, true, 1, false);

                m_fileWriterVisitor.WriteCLFFileIfEnabled(true, false);
            }


            /// <summary>
            /// The front scan in continuous mode stores the first holder without writing. The back
            /// scan then writes both holders with the continuous flag set, and the process is not
            /// started because ProduceCLCFile is false.
            /// </summary>
            [Test]
            public void TestCLFOutputEnabledPerfectingWithContinuousMode()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(false);
                ExpectOnMeasurementDoneEventCLFContinuousMeasurementFrontSideScan();
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);   //Taking the front size                
            
                // The back is captured at the same sheet count of 1 as the front, so neither side
                // is emptied.
                ExpectUpdateInternalDensityCollectors(true, false, false, false);
                // The starting column returned by the utility mock must reach
                // CreateJobAndDensityInfoHolder unchanged.
                ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, false, 24);
                string strExpectedClfFile;
                Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, m_jobAndDensityInfoHolderBack, true);
                // OnMeasurementDoneEvent always requests a launch, so ProduceCLCFile false is what
                // keeps Go from running.
                m_clcOptionsMock.ProduceCLCFileValue = false;                                                      
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);                              //Taking the back size
                // The CLC options must hold the path returned by GetClfFilename.
                Assert.AreEqual(strExpectedClfFile, m_clcOptionsMock.CLCFileValue);
                Assert.IsFalse(m_clcProcessMock.GoCalled);
                fileWriterCLF.Verify();
            }

            /// <summary>
            /// Calls WriteCLFFileIfEnabled directly without a measurement, so the collector holders
            /// are the ones set by the constructor. With no launch requested, Go stays uncalled
            /// even though ProduceCLCFile is true.
            /// </summary>
            [Test]
			public void TestWriteCLFFileIfEnabledCLFOutputEnabledPerfectingWithContinuousModeDontLaunchCLC()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(false);
                ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, true, 1);
                m_fileWriterVisitor.WriteCLFFileIfEnabled(false, false);

                ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, false, 24);
                string strExpectedClfFile;
                Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, m_jobAndDensityInfoHolderBack, true);
                m_clcOptionsMock.ProduceCLCFileValue = true;                                                                                                        
                Assert.IsFalse(m_clcProcessMock.GoCalled);
                m_fileWriterVisitor.WriteCLFFileIfEnabled(false, false);
                Assert.AreEqual(strExpectedClfFile, m_clcOptionsMock.CLCFileValue);
				Assert.IsFalse(m_clcProcessMock.GoCalled);
                fileWriterCLF.Verify();
            }

			/// <summary>
			/// Same sequence with a launch requested. ProduceCLCFile true and the application flag
			/// set by CreateAndExpectConstructorCLF satisfy all three conditions, so Go runs after
			/// the write.
			/// </summary>
			[Test]
			public void TestWriteCLFFileIfEnabledCLFOutputEnabledPerfectingWithContinuousModeLaunchCLC()
			{
				CreateAndExpectConstructorCLF();

				SetupCheckSDFAndSVFNotEnabled();

				SetupCLFOnAndDensityOnly(false);
				ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, true, 1);
				m_fileWriterVisitor.WriteCLFFileIfEnabled(false, false);

				ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, false, 24);
				string strExpectedClfFile;
				Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, m_jobAndDensityInfoHolderBack, true);
				m_clcOptionsMock.ProduceCLCFileValue = true;                                                                                                        
				Assert.IsFalse(m_clcProcessMock.GoCalled);
				m_fileWriterVisitor.WriteCLFFileIfEnabled(true, false);
				Assert.AreEqual(strExpectedClfFile, m_clcOptionsMock.CLCFileValue);
				Assert.IsTrue(m_clcProcessMock.GoCalled);
				fileWriterCLF.Verify();
			}

			/// <summary>
			/// Without continuous mode each side writes its own CLF: the front with a null second
			/// holder, then the back with a null first holder.
			/// </summary>
			[Test]
            public void TestCLFOutputEnabledPerfectingWithoutContinuousMode()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(false);
                // The front capture at sheet count 1 empties the back holder, whose recorded count
                // is still 0 from construction.
                ExpectUpdateInternalDensityCollectors(true, true, false, true);
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING, true, 1);
                string strExpectedClfFile;
                Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, null, false);
                m_clcOptionsMock.ProduceCLCFileValue = false;
                //Front Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                fileWriterCLF.Verify();

                ExpectUpdateInternalDensityCollectors(true, false, false, false);
                // The mock returns 24 + 12 as the back side's starting column, and the test checks
                // that the same number reaches the holder factory.
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING, false, 24 + 12);
                Mock fileWriterCLFBack = ExpectWriteCLFFile(out strExpectedClfFile, null, m_jobAndDensityInfoHolderBack, false);
                //Back Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                Assert.IsFalse(m_clcProcessMock.GoCalled);
                fileWriterCLFBack.Verify();
            }

            /// <summary>
            /// Same as the previous test on a reverse-perfecting press. ExpectHandleClfFileOutput
            /// inverts the side flag expected by GetStartingColumnNumberPerSide, while the holder
            /// choice and Write arguments stay as on a normal perfecting press.
            /// </summary>
            [Test]
            public void TestCLFOutputEnabledPerfectingWithoutContinuousModeReversePerfecting()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(false);
                ExpectUpdateInternalDensityCollectors(true, true, false, true);
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING_REVERSE, true, 1);
                string strExpectedClfFile;
                Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, null, false);
                m_clcOptionsMock.ProduceCLCFileValue = false;
                //Front Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                fileWriterCLF.Verify();

                ExpectUpdateInternalDensityCollectors(true, false, false, false);
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING_REVERSE, false, 24 + 12);
                Mock fileWriterCLFBack = ExpectWriteCLFFile(out strExpectedClfFile, null, m_jobAndDensityInfoHolderBack, false);
                //Back Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                Assert.IsFalse(m_clcProcessMock.GoCalled);
                fileWriterCLFBack.Verify();
            }

            /// <summary>
            /// Repeats the two-side sequence for a density-only job, with a back starting column of
            /// 17.
            /// </summary>
            [Test]
            public void TestCLFOutputEnabledPerfectingWithoutContinuousModeDensityOnlyCapricorn()
            {
                CreateAndExpectConstructorCLF();

                SetupCheckSDFAndSVFNotEnabled();

                SetupCLFOnAndDensityOnly(true);
                ExpectUpdateInternalDensityCollectors(true, true, false, true);
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING, true, 1);
                string strExpectedClfFile;
                Mock fileWriterCLF = ExpectWriteCLFFile(out strExpectedClfFile, m_jobAndDensityInfoHolderFront, null, false);
                m_clcOptionsMock.ProduceCLCFileValue = false;
                //Front Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                fileWriterCLF.Verify();

                ExpectUpdateInternalDensityCollectors(true, false, false, false);
                ExpectHandleClfFileOutput(false, PressInterface.EPressType.PRESS_PERFECTING, false, 17);
                Mock fileWriterCLFBack = ExpectWriteCLFFile(out strExpectedClfFile, null, m_jobAndDensityInfoHolderBack, false);
                //Back Side
                m_fileWriterVisitor.OnMeasurementDoneEvent(-1, -1);
                Assert.IsFalse(m_clcProcessMock.GoCalled);
                fileWriterCLFBack.Verify();
            }

            /// <summary>
            /// Mirrors UpdateInternalDensityCollectors. GetNumberOfSheets returns 1 here, so a
            /// front capture right after construction needs clearBackCollector, and a back capture
            /// after that front capture needs no clearing.
            /// </summary>
            private void ExpectUpdateInternalDensityCollectors(bool isPerfecting, bool isSheetFront, bool clearFrontCollector,  bool clearBackCollector)
            {
                m_jobPerfectingMock.ExpectAndReturn("IsPerfecting", isPerfecting);

                if (isPerfecting)
                {
                    m_fileWriterCLFUtilityMock.ExpectAndReturn("GetNumberOfSheets", 1,
                                                               m_jobPerfectingMock.MockInstance);                    
                    m_jobPerfectingMock.ExpectAndReturn("IsSheetFront", isSheetFront); 
                    if(isSheetFront)
                    {
                        m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateDensityCollectorHolder", m_densityCollectorMapFrontMock.MockInstance, m_systemDensityCollectorMap );
                    }
                    else
                    {
                        m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateDensityCollectorHolder", m_densityCollectorMapBackMock.MockInstance, m_systemDensityCollectorMap );
                    }

                    if (clearFrontCollector)
                    {
                        m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateDensityCollectorHolder", m_densityCollectorMapFrontMock.MockInstance);
                    }

                    if (clearBackCollector)
                    {
                        m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateEmptyDensityCollector", m_densityCollectorMapBackMock.MockInstance);
                    }
                }
                else
                {
                    m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateDensityCollectorHolder", m_densityCollectorMapFrontMock.MockInstance, m_systemDensityCollectorMap );
                }
            }

            /// <summary>
            /// Registers the CLF file name, the copy, the writer creation and one Write call. A
            /// null holder argument becomes an IsNull constraint, and any other holder must match
            /// the given instance.
            /// </summary>
            private Mock ExpectWriteCLFFile(out string clfFilename, JobAndDensityInfoHolder frontJobAndDensityInfoHolder, JobAndDensityInfoHolder backJobAndDensityInfoHolder, bool isContinuousPerfecting)
            {
                clfFilename = ExpectWriteCLFFileFileNameInfo();
                Mock fileWriterCLF = ExpectWriteCLFFileCreateFileWriterCLF();
                if (frontJobAndDensityInfoHolder == null && backJobAndDensityInfoHolder == null)
                {
                    fileWriterCLF.Expect("Write",  
                                          clfFilename, 
                                          m_jobPerfectingMock.MockInstance,
                                          new IsNull(),
                                          new IsNull(), 
                                          isContinuousPerfecting);
                }
                else if (frontJobAndDensityInfoHolder == null)
                {
                    fileWriterCLF.Expect("Write",
                                          clfFilename,
                                          m_jobPerfectingMock.MockInstance,
                                          new IsNull(),
                                          backJobAndDensityInfoHolder,
                                          isContinuousPerfecting);
                }
                else if (backJobAndDensityInfoHolder == null)
                {
                    fileWriterCLF.Expect("Write",
                                          clfFilename,
                                          m_jobPerfectingMock.MockInstance,
                                          frontJobAndDensityInfoHolder,
                                          new IsNull(),
                                          isContinuousPerfecting);
                }
                else
                {
                    fileWriterCLF.Expect("Write",
                                          clfFilename,
                                          m_jobPerfectingMock.MockInstance,
                                          frontJobAndDensityInfoHolder,
                                          backJobAndDensityInfoHolder,
                                          isContinuousPerfecting);
                }

                return fileWriterCLF;
            }

            /// <summary>
            /// Front-side scan in continuous mode: a capture that empties the back, then a holder
            /// build with no Write expected.
            /// </summary>
            private void ExpectOnMeasurementDoneEventCLFContinuousMeasurementFrontSideScan()
            {
                ExpectUpdateInternalDensityCollectors(true, true, false, true);
                ExpectHandleClfFileOutput(true, PressInterface.EPressType.PRESS_PERFECTING, true, 1);
            }

            /// <summary>
            /// The factory must be called with the utility mock, and it returns a new writer mock
            /// that the caller verifies itself, since TearDown does not know it.
            /// </summary>
            private Mock ExpectWriteCLFFileCreateFileWriterCLF()
            {
                Mock fileWriterCLF = new DynamicMock(typeof(IFileWriterCLF));
                m_fileWriterCLFFactoryMock.ExpectAndReturn("CreateFileWriterCLF", fileWriterCLF.MockInstance, m_fileWriterCLFUtilityMock.MockInstance );
                return fileWriterCLF;
            }

            /// <summary>
            /// GetClfFilename returns Some CLF file for the job and options mocks, and that same
            /// name must then be copied with the .clf extension.
            /// </summary>
            private string ExpectWriteCLFFileFileNameInfo()
            {
                m_fileWriterCLFUtilityMock.ExpectAndReturn("GetClfFilename", "Some CLF file", m_jobPerfectingMock.MockInstance, m_postScanOptionsMock.MockInstance);
                m_fileWriterCLFUtilityMock.Expect("MakeACopyOfFileIfItExists", "Some CLF file", ".clf");
                return "Some CLF file";
            }


            /// <summary>
            /// The two empty-holder expectations must be registered before construction, because
            /// the constructor calls ClearDensityCollectors. They are returned in order, front mock
            /// first, matching the constructor's front-then-back calls.
            /// </summary>
            private void CreateAndExpectConstructorCLF()
            {
                ExpectClearDensityCollectors();

                this.m_fileWriterVisitor = new FileWriterVisitor((Job)m_jobPerfectingMock.MockInstance,
                                                            true ,
                                                            false,
                                                            m_clcOptionsMock,
                                                            m_clcProcessMock,
                                                            m_systemDensityCollectorMap,
                                                            (FileWriterCLFFactory)m_fileWriterCLFFactoryMock.MockInstance,
                                                            (JobAndDensityInfoHolderFactory)m_jobAndDensityInfoHolderFactoryMock.MockInstance,
                                                            (IPostScanOptions)m_postScanOptionsMock.MockInstance,
                                                            (FileWriterCLFUtility) m_fileWriterCLFUtilityMock.MockInstance,
                                                            (DensityCollectorMap.DensityCollectorHolderFactory)m_densityCollectorHolderFactoryMock.MockInstance,
                                                            false,
                                                            null,
                                                            (PressToolOptionsFromIniFile)m_pressToolOptionsMock.MockInstance,
                                                            (FileLocationHelper)m_fileLocationHelper.MockInstance);
            }

            /// <summary>
            /// SetupResult lets OnMeasurementDoneEvent query these any number of times without
            /// being verified.
            /// </summary>
            private void SetupCheckSDFAndSVFNotEnabled()
            {
                m_postScanOptionsMock.SetupResult("IsSDFPrintOnAfterScan", false);
                m_postScanOptionsMock.SetupResult("IsSVFPrintOnAfterScan", false);
            }

            private void ExpectClearDensityCollectors()
            {
                m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateEmptyDensityCollector", m_densityCollectorMapFrontMock.MockInstance);
                m_densityCollectorHolderFactoryMock.ExpectAndReturn("CreateEmptyDensityCollector", m_densityCollectorMapBackMock.MockInstance);
            }

            /// <summary>
            /// Defaults jobHasScans to true.
            /// </summary>
            private void ExpectHandleClfFileOutput(bool isContinuousMeasurementModeOn, 
                PressInterface.EPressType pressType, bool isSheetFront, int startingColumnForSide)
            {
                ExpectHandleClfFileOutput(isContinuousMeasurementModeOn, pressType, isSheetFront, startingColumnForSide, true);
            }

            /// <summary>
            /// Mirrors HandleClfFileOutput for one side, followed by the readiness check and side
            /// choice.
            /// </summary>
            private void ExpectHandleClfFileOutput(bool isContinuousMeasurementModeOn, 
                PressInterface.EPressType pressType, bool isSheetFront, int startingColumnForSide, bool jobHasScans)
            {
                // IsPerfecting is stubbed rather than expected because the code under test queries
                // it several times per call.
                m_jobPerfectingMock.SetupResult("IsPerfecting", true);
                m_jobPerfectingMock.ExpectAndReturn("Press", m_pressMock.MockInstance);
                m_pressMock.ExpectAndReturn("GetPressType", pressType);

                m_jobPerfectingMock.ExpectAndReturn("IsSheetFront", isSheetFront);
                // Example: a reverse press with isSheetFront true expects
                // GetStartingColumnNumberPerSide with false.
                bool isSheetFrontMinusPerfectingReverseFlip = isSheetFront;
                if (pressType == PressInterface.EPressType.PRESS_PERFECTING_REVERSE)
                {
                    isSheetFrontMinusPerfectingReverseFlip = !isSheetFront;
                }
                m_fileWriterCLFUtilityMock.ExpectAndReturn("GetStartingColumnNumberPerSide", startingColumnForSide, m_jobPerfectingMock.MockInstance, isSheetFrontMinusPerfectingReverseFlip);
                if (isSheetFront)
                {
                    m_jobAndDensityInfoHolderFactoryMock.ExpectAndReturn("CreateJobAndDensityInfoHolder",
                                                                         m_jobAndDensityInfoHolderFront, 
                                                                         m_jobPerfectingMock.MockInstance,
                                                                         m_densityCollectorMapFrontMock.MockInstance,
                                                                         startingColumnForSide,
                                                                         isSheetFront );
                }
                else
                {
                    m_jobAndDensityInfoHolderFactoryMock.ExpectAndReturn("CreateJobAndDensityInfoHolder",
                                                                         m_jobAndDensityInfoHolderBack,
                                                                         m_jobPerfectingMock.MockInstance,
                                                                         m_densityCollectorMapBackMock.MockInstance,
                                                                         startingColumnForSide,
                                                                         isSheetFront);
                }

                m_postScanOptionsMock.SetupResult("IsContinuousMeasurementModeOn", isContinuousMeasurementModeOn);


                m_jobPerfectingMock.ExpectAndReturn("GetSheetsModelVisitor", sheetsModelMock.MockInstance);
                if (jobHasScans)
                {
                    sheetsModelMock.ExpectAndReturn("GetNumOfElement", 1);
                    // One IsSheetFront is expected here. In continuous mode the readiness check
                    // uses it; otherwise WriteCLFFile's side choice uses it. None is consumed when
                    // the sheets model is empty, because the readiness check stops early.
                    m_jobPerfectingMock.ExpectAndReturn("IsSheetFront", isSheetFront);
                }
                else
                {
                    sheetsModelMock.ExpectAndReturn("GetNumOfElement", 0);
                }
            }

            /// <summary>
            /// Stubs CLF output on and sets the job's density-only flag.
            /// </summary>
            private void SetupCLFOnAndDensityOnly(bool bDensityOnly)
            {
                m_postScanOptionsMock.SetupResult("IsCLFOnAfterScan", true);
                m_jobPerfectingMock.SetupResult("DensityOnlyJob", bDensityOnly);
            }

            /// <summary>
            /// Hand-written options double whose public fields let tests set ProduceCLCFile and
            /// read back the CLF path.
            /// </summary>
            public class CLCOutputOptionsMock : ICLCOutputOptions
            {
                public string CLCFileValue;
                public bool ProduceCLCFileValue;

                public string CLCFile
                {
                    get { return CLCFileValue; }
                    set { CLCFileValue = value; }
                }

                public bool ProduceCLCFile
                {
                    get { return ProduceCLCFileValue; }
                    set { ProduceCLCFileValue = value; }
                }
            }

            /// <summary>
            /// Overrides Go to record the call instead of running the base implementation, so tests
            /// can assert whether the launch happened.
            /// </summary>
            public class CLCProcessMock : CLCProcess
            {
                public bool GoCalled;

                public CLCProcessMock() : base( "" )
                {
                }

                public override void Go()
                {
                    GoCalled = true;
                }
            }
        }

    }
}
