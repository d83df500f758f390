/*
 * Builds an XML sheet report for one side of one sheet of a job. The report has header elements
 * with localized labels, then one Color element per color. Each Color holds, for every reported
 * attribute, a Computation element listing per-zone target, actual, difference and tolerance
 * values. Generate drives the work: it loads the job's delta E settings, queries the printed zone
 * range, then streams the sheet query's rows, buffering ZoneData per attribute until the color
 * name changes and flushing them through CreateColorElement and the two PublishZoneInformation
 * overloads. Every element is created from the one XmlDocument given to the constructor, and every
 * query runs on the one open connection, one reader at a time.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using ATSIICore.Report;
using ATSIICore.Sheets;
using ATSIICore.TargetTolerance;
using ATSIICore.Util;
using AlraLio.Collections;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.Localization;
using AlraLio.Utility.Calculators;
using AlraLio.Utility.DB;

namespace ATSIICore.Report {
    /// <summary>
    /// Generates XmlDocument of sheet data.
    /// </summary>
    public class DBSheetReportDataSource {
        /// <summary>
        /// Owner document for every element created here; Generate returns its tree without
        /// appending it to this document.
        /// </summary>
        private readonly XmlDocument xmlDocument;
        /// <summary>
        /// Must already be open; each query opens one reader on it and closes that reader before
        /// the next query starts.
        /// </summary>
        private readonly SqlConnection connection;
        protected RetargetContext retargetContext;
        private readonly ReportDBHelper reportDBHelper; 
        private readonly DBJobInformationDataSource dbJobInformationDataSource;
        /// <summary>
        /// Delta E settings of the current job, replaced on every Generate call and used both to
        /// choose which delta E attribute is reported and to compute its values.
        /// </summary>
        private IDeltaEParameters deParams;
        private readonly ColorCalculator colorCalculator;
        private readonly ToleranceStatusEvaluator toleranceStatusEvaluator;
        /// <summary>
        /// Supplies the translated text for the *_text label elements.
        /// </summary>
        private readonly IResourceBundle resources;

        /// <summary>
        /// Immutable value for one attribute in one zone of the current color: the zone number, the
        /// actual (a delta E value for the delta E attribute), its target and both tolerances.
        /// </summary>
        class ZoneData {
            private readonly int m_iZoneRow;
            private readonly double m_dActualRow;
            private readonly double m_dTarget;
            private readonly double m_dControlTolerance;
            private readonly double m_dActionTolerance;

            public int ZoneRow
            {
                get { return m_iZoneRow; }
            }

            public double ActualRow
            {
                get { return m_dActualRow; }
            }

            public double Target
            {
                get { return m_dTarget; }
            }

            public double ControlTolerance
            {
                get { return m_dControlTolerance; }
            }

            public double ActionTolerance
            {
                get { return m_dActionTolerance; }
            }

            public ZoneData(int iZoneRow, double dActualRow, double dTarget, double dControlTolerance, double dActionTolerance) {
                m_iZoneRow = iZoneRow;
                m_dActualRow = dActualRow;
                m_dTarget = dTarget;
                m_dControlTolerance = dControlTolerance;
                m_dActionTolerance = dActionTolerance;
            }
        }

        /// <summary>
        /// Rejects a null connection, document or retarget context, and a connection that is not
        /// open; the retarget context goes to the ReportDBHelper that reads targets.
        /// </summary>
        public DBSheetReportDataSource(SqlConnection connection, XmlDocument xmlDocument, RetargetContext retargetContext, IResourceBundle resources) {
            if(connection == null)
                throw new ArgumentNullException("connection");

            if(xmlDocument == null)
                throw new ArgumentNullException("xmlDocument");

            if(retargetContext == null)
                throw new ArgumentNullException("retargetContext");

            if(connection.State != ConnectionState.Open)
                throw new ArgumentException("A connection must be opened first before using the database.");

            this.connection = connection;
            this.xmlDocument = xmlDocument;
            this.retargetContext = retargetContext;
            this.resources = resources;
            this.dbJobInformationDataSource = new DBJobInformationDataSource(connection);
            colorCalculator = new ColorCalculator();
            toleranceStatusEvaluator = new ToleranceStatusEvaluator();
            reportDBHelper = new ReportDBHelper(retargetContext);
        }

        /// <summary>
        /// Leaves every field unset; the base Generate and its helpers dereference them, so the
        /// base Generate cannot run on an instance built this way.
        /// </summary>
        protected DBSheetReportDataSource() { }

        /// <summary>
        /// Returns the SheetReport element for the given job side and sheet, with one Computation
        /// per selected attribute except L, a, b and the delta E types other than the job's default
        /// one; bActualMode is only written out as a flag.
        /// </summary>
        public virtual XmlElement Generate(int iJobID, bool bIsFront, int iSheetNumber, Set setAttTypes, bool bActualMode) {
            SqlDataReader dataReader = null;
            // Read before the sheet query so that deParams is set when delta E values are computed
            // below.
            IJobInformationRow jobInformation = dbJobInformationDataSource.ReadJobInformationRow(iJobID, bIsFront);
            deParams = jobInformation.IDEParams;

            XmlElement xmlRoot = CreateAndPopulateRootElement(bIsFront, jobInformation.IsPolarized,
                                                              iSheetNumber, setAttTypes);

            int iMinPrintedZone;
            int iMaxPrintedZone;
            // Runs and closes its own reader before GetDataFromDatabase opens the main reader on
            // the same connection.
            GetMinMaxPrintedZones(iJobID, bIsFront, iSheetNumber, out iMinPrintedZone, out iMaxPrintedZone);

            try {
                // The same mapper builds the query's column list and later resolves field names to
                // ordinals, which keeps the names and the columns in step.
                AttributeToFieldMapper attributeToFieldMapper = new AttributeToFieldMapper();
                dataReader = GetDataFromDatabase(iJobID, bIsFront, iSheetNumber, setAttTypes, attributeToFieldMapper);
                
                // Grouping relies on consecutive rows sharing a coName, so a color whose rows are
                // not adjacent yields more than one Color element.
                string strLastColor = "";
                string strLastColorGroupName = "";
                bool bIsFirstRecord = true;
                XmlElement xmlColorsRoot = null;

                int iColumnIndexForColorName = dataReader.GetOrdinal("coName");
                int iColumnIndexForColorGroupName = dataReader.GetOrdinal("cogrName");
                int iColumnIndexForZoneNumber = dataReader.GetOrdinal("zoNumber");
                int iColumnIndexForColorType = dataReader.GetOrdinal("cotType");
                int iColumnIndexForIWIsSelectedForMakeOK = dataReader.GetOrdinal("iwIsSelectedForMakeOK");

                // Keys are the mapper's field names, not attribute types; every name looked up
                // below must be present, because unboxing a missing entry as int throws.
                Hashtable hashAttTypeToFieldOrdinal = attributeToFieldMapper.CreateFieldOrdinalHash(setAttTypes, dataReader);
                // Buffers the current color's ZoneData lists per attribute; cleared after each
                // flush.
                Hashtable hashEAttributeTypeToZoneData = new Hashtable();
                // Only this delta E attribute, derived from the job's default delta E calculation,
                // is reported; other delta E types in the set are skipped.
                EAttributeType lastAttributeTypeForDeltaECalculation = AttributeTracker.GetAttributeTypeForDeltaECalculation(deParams.GetDefaultDeltaECalculation());
                // False until the first row's color is recorded, so the first change of color name
                // stores the color instead of flushing an empty one.
                bool needToSetLastColor = false;

                // The do/while below handles the current row before calling Read, so this call has
                // to leave the reader on the first row; its message covers a sheet with no rows.
                AlraLio.Utility.DB.SqlDataReaderHelper.AttemptToReadData(dataReader, ResourceBundleATSIICore.GetResourceBundle().GetString("Cannot generate report because the selected sheet does not exist or has no scan data."));

                do {
                    if(bIsFirstRecord) {
                        // Job, project and sheet header values are taken from the first row only,
                        // and the Colors element is created at that point.
                        xmlColorsRoot = ExtractSheetReportInformationAndColorsRoot(xmlRoot, dataReader, bActualMode,
                                                                                   iMinPrintedZone, iMaxPrintedZone);
                        bIsFirstRecord = false;
                    }

                    string strColor = dataReader.GetString(iColumnIndexForColorName);
                    string strColorGroupName = dataReader.GetString(iColumnIndexForColorGroupName);

                    if(strLastColor != strColor) {
                        //first color
                        if(!needToSetLastColor) {
                            needToSetLastColor = true;
                            strLastColor = strColor;
                            strLastColorGroupName = strColorGroupName;

                        } else { //New color
                            // Flushes the previous color's buffered zones before switching; the
                            // final color is flushed after the loop.
                            CreateColorElement(strLastColor, strLastColorGroupName, xmlColorsRoot, hashEAttributeTypeToZoneData, iMinPrintedZone);
                            hashEAttributeTypeToZoneData.Clear();
                            strLastColor = strColor;
                            strLastColorGroupName = strColorGroupName;
                        }
                    }
                    foreach(EAttributeType eAttType in setAttTypes) {
                        switch(eAttType) {
                            //Data for Computation results are derived from L,a,b data - not processed here
                            case EAttributeType.ATTRIBUTE_L:
                            case EAttributeType.ATTRIBUTE_A:
                            case EAttributeType.ATTRIBUTE_B:
                                // L, a and b columns are read only as inputs to the delta E
                                // calculation below and are never reported on their own.
                                continue;
                            default:
                                if(AttributeTracker.IsDeltaEAttributeType(eAttType) && (eAttType != lastAttributeTypeForDeltaECalculation))
                                    continue; // ignore delta e attribute data not required for Delta E Calculation
                                // Any other attribute is recorded only when its actual column
                                // holds a value; for the delta E attribute the L column is checked
                                // instead.
                                if((eAttType == lastAttributeTypeForDeltaECalculation) || (dataReader.GetValue((int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(eAttType)]) != DBNull.Value)) {
                                    double[] dActuals;
                                    double[] dTargets;
                                    if(eAttType == lastAttributeTypeForDeltaECalculation) {
                                        // Such a zone still appears later with its number only
                                        // whenever a higher zone of this color has delta E data,
                                        // because CreateColorElement fills gaps.
                                        if(dataReader.GetValue((int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(EAttributeType.ATTRIBUTE_L)]) == DBNull.Value)
                                            continue; // no delta e attribute data available possibly because of fluted paper setting
                                        dActuals = new double[] {
					                            Convert.ToDouble(dataReader.GetValue((int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(EAttributeType.ATTRIBUTE_L)])), 
					                            Convert.ToDouble(dataReader.GetValue((int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(EAttributeType.ATTRIBUTE_A)])), 
					                            Convert.ToDouble(dataReader.GetValue((int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(EAttributeType.ATTRIBUTE_B)]))};
                                        // GetTarget receives both the OK-target and target columns
                                        // together with the color type and make-OK flag columns,
                                        // and returns the single target used.
                                        dTargets = new double[] {
					                            reportDBHelper.GetTarget(dataReader, (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetOkTargetFieldName(EAttributeType.ATTRIBUTE_L)], (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetTargetFieldName(EAttributeType.ATTRIBUTE_L)], iColumnIndexForColorType, iColumnIndexForIWIsSelectedForMakeOK),
					                            reportDBHelper.GetTarget(dataReader, (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetOkTargetFieldName(EAttributeType.ATTRIBUTE_A)], (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetTargetFieldName(EAttributeType.ATTRIBUTE_A)], iColumnIndexForColorType, iColumnIndexForIWIsSelectedForMakeOK),
					                            reportDBHelper.GetTarget(dataReader, (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetOkTargetFieldName(EAttributeType.ATTRIBUTE_B)], (int)hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetTargetFieldName(EAttributeType.ATTRIBUTE_B)], iColumnIndexForColorType, iColumnIndexForIWIsSelectedForMakeOK)};
                                        // The actual becomes the delta E between actual and target
                                        // Lab under the job's parameters, and the target becomes
                                        // zero, so the Difference written later equals the delta
                                        // E; with a plain Euclidean formula, actual (50, 0, 0)
                                        // against target (50, 3, 4) gives 5.
                                        dActuals = new double[] {colorCalculator.GetDeltaE(new CIELABCOORD(dActuals[0], dActuals[1], dActuals[2]),
				                                                             new CIELABCOORD(dTargets[0], dTargets[1], dTargets[2]),
				                                                             deParams)};
                                        // A new double[1] holds 0, which serves as the delta E
                                        // target.
                                        dTargets = new double[1];
                                    } else {
                                        object o = dataReader.GetValue((int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActualFieldName(eAttType)]);
                                        double dActual = Double.NaN;
                                        if(!(o is DBNull))
                                            dActual = Convert.ToDouble(o);
                                        
                                        double dTarget = reportDBHelper.GetTarget(dataReader, (int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetOkTargetFieldName(eAttType)], (int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetTargetFieldName(eAttType)], iColumnIndexForColorType, iColumnIndexForIWIsSelectedForMakeOK);
                                        
                                        dActuals = new double[] {dActual};
                                        dTargets = new double[] {dTarget};
                                    }

                                    // Tolerances come from the attribute's own columns, the delta
                                    // E attribute included.
                                    double dControlTolerance = Convert.ToDouble( dataReader.GetValue((int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetControlToleranceFieldName(eAttType)]) );
                                    double dActionTolerance = Convert.ToDouble( dataReader.GetValue((int) hashAttTypeToFieldOrdinal[attributeToFieldMapper.GetActionToleranceFieldName(eAttType)]) );
                                    
                                    // Lists grow in row order, and CreateColorElement relies on
                                    // zone numbers ascending within each list.
                                    ZoneData zoneData = new ZoneData(dataReader.GetInt32(iColumnIndexForZoneNumber), dActuals[0], dTargets[0], dControlTolerance, dActionTolerance);
                                    if(!hashEAttributeTypeToZoneData.Contains(eAttType))
                                        hashEAttributeTypeToZoneData.Add(eAttType, new ArrayList());

                                    ((ArrayList) hashEAttributeTypeToZoneData[eAttType]).Add(zoneData);
                                }
                                break;
                        }
                    }

                } while(dataReader.Read());
                // Flushes the last color, whose rows were only buffered inside the loop.
                CreateColorElement(strLastColor, strLastColorGroupName, xmlColorsRoot, hashEAttributeTypeToZoneData, iMinPrintedZone);
                hashEAttributeTypeToZoneData.Clear();

            } finally {
                // Closes the main reader even when reading or XML building throws.
                CloseReader(dataReader);
            }
            return xmlRoot;
        }

        /// <summary>
        /// Leaves both values at -1 when the procedure returns no row; if it returns several rows,
        /// the last one wins.
        /// </summary>
        private void GetMinMaxPrintedZones(int iJobId, bool bIsFront, int iSheetNumber, out int iMinPrintedZone, out int iMaxPrintedZone) {
            iMinPrintedZone = -1;
            iMaxPrintedZone = -1;
            SqlDataReader reader = null;
            try {
                reader = GetMinMaxPrintedZonesReader(iJobId, bIsFront, iSheetNumber);
                while(reader.Read()) {
                    iMinPrintedZone = reader.GetInt32(reader.GetOrdinal("MinZoneNumber"));
                    iMaxPrintedZone = reader.GetInt32(reader.GetOrdinal("MaxZoneNumber"));

                }
            } finally {
                CloseReader(reader);
            }
        }

        private SqlDataReader GetMinMaxPrintedZonesReader(int iJobId, bool bIsFront, int iSheetNumber) {
            SqlCommand command = new SqlCommand("sp_ZoneSelectMinMax", connection);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@jbID", iJobId);
            // The side flag is sent as 1 or 0.
            command.Parameters.AddWithValue("@pssIsFront", Convert.ToInt32( bIsFront ));
            command.Parameters.AddWithValue("@snNumber", iSheetNumber);
            return command.ExecuteReader();
        }

        /// <summary>
        /// Accepts the null reader left behind when a query failed before returning one.
        /// </summary>
        private static void CloseReader(IDataReader reader) {
            if(reader != null)
                reader.Close();
        }

        /// <summary>
        /// Appends one Color element with name, library name and a translated key label, then one
        /// Computation per buffered attribute. Zone numbering starts at iMinPrintedZone, and every
        /// gap before a recorded zone is filled with a Zone holding only its number: with a minimum
        /// of 1 and recorded zones 2 and 5, zones 1, 3 and 4 are written empty and zones 2 and 5
        /// with data. Zones after the last recorded one are not written.
        /// </summary>
        private void CreateColorElement(string strLastColor, string strLastColorGroupName, XmlNode xmlColorsRoot ,IDictionary  hashEAttributeToZoneData, int iMinPrintedZone){
            XmlElement xmlColor = xmlDocument.CreateElement("Color");
            xmlColor.AppendChild(MakeTextElement("Name", strLastColor));
            xmlColor.AppendChild(MakeTextElement("LibraryName", strLastColorGroupName));
            xmlColor.AppendChild(CreateValueElement("Key_text", resources.GetTranslatedString("Key")));

            xmlColorsRoot.AppendChild(xmlColor);

            ArrayList keysList = new ArrayList(hashEAttributeToZoneData.Keys);
            // Sorting by enum value makes the Computation order independent of hashtable order.
            keysList.Sort();

            EAttributeType eAttType;
            for(int k = 0; k < keysList.Count; k++) {
                eAttType = (EAttributeType)keysList[k];

                XmlElement xmlComputation = xmlDocument.CreateElement("Computation");
                xmlComputation.AppendChild(MakeTextElement("AttributeName", ResourceBundleEAttributeType.GetResourceBundle().GetString(eAttType)));
                xmlColor.AppendChild(xmlComputation);
                // Starting one below the minimum makes the first gap begin at the minimum zone
                // itself.
                int iPreviousZoneRow = iMinPrintedZone - 1;
                ArrayList zoneDataListForEAttribute = (ArrayList)hashEAttributeToZoneData[eAttType];
                for(int j = 0; j < zoneDataListForEAttribute.Count; j++) {
                    ZoneData zoneData = (ZoneData) zoneDataListForEAttribute[j];

                    int iZoneRow = zoneData.ZoneRow;
                    double dTarget = zoneData.Target;
                    double dActualRow = zoneData.ActualRow;
                    double dControlTolerance = zoneData.ControlTolerance;
                    double dActionTolerance = zoneData.ActionTolerance;

                    // Runs zero times when a zone number is not above the previous one, so a
                    // repeated or lower zone writes nothing.
                    for(int i = iPreviousZoneRow + 1; i <= iZoneRow; i++) {
                        PublishZoneInformation(xmlComputation, iZoneRow, dTarget, i, dActualRow, dControlTolerance, dActionTolerance);
                    }
                    iPreviousZoneRow = iZoneRow;


                }
            }
        }
        /// <summary>
        /// Appends one Zone numbered i; only when i is the recorded zone does it receive target,
        /// actual and tolerance children.
        /// </summary>
        private void PublishZoneInformation(XmlNode xmlComputation, int iZoneRow, double dTarget, int i, double dActualRow, double dControlTolerance, double dActionTolerance) {
            XmlElement xmlZone = xmlDocument.CreateElement("Zone");
            xmlComputation.AppendChild(xmlZone);

            xmlZone.AppendChild(MakeTextElement("Number", i.ToString()));
            if(i == iZoneRow)
                PublishZoneInformation(dTarget, xmlZone, dActualRow, dControlTolerance, dActionTolerance);
        }

        /// <summary>
        /// Target and both tolerances are always written; Actual, Difference and IsOutOfTolerance
        /// are written only when the actual is a number.
        /// </summary>
        private void PublishZoneInformation(double dTarget, XmlNode xmlZone, double dActualRow, double dControlTolerance, double dActionTolerance) {
            // Add xml 
            xmlZone.AppendChild(MakeTextElement("Target", dTarget.ToString()));
            if(!double.IsNaN(dActualRow)) {
                xmlZone.AppendChild(MakeTextElement("Actual", String.Format("{0:f2}", dActualRow)));
                // The tolerance check uses this rounded value; for example, actual 1.456 and
                // target 1.2 give a difference of 0.26.
                double dDifference = MathEx.Round(dActualRow - dTarget, 2);
                xmlZone.AppendChild(MakeTextElement("Difference", String.Format("{0:f2}", dDifference)));
                xmlZone.AppendChild(MakeTextElement("IsOutOfTolerance", toleranceStatusEvaluator.IsStatusControlExceeded(dDifference, dControlTolerance).ToString()));
            }
            xmlZone.AppendChild(MakeTextElement("ControlTolerance", dControlTolerance.ToString()));
            xmlZone.AppendChild(MakeTextElement("ActionTolerance", dActionTolerance.ToString()));
        }

        private static string GetSheetTypeString(IDataRecord dataReader) {
            // Casts shState to ESheetState and uses the enum member name as the resource key.
            return ResourceBundleATSIICore.GetResourceBundle().GetString( ((ESheetState)(dataReader.GetInt32(dataReader.GetOrdinal("shState")))).ToString());
        }

        private static string GetSheetMemo(IDataRecord dataReader) {
            // A null memo becomes an empty string.
            int i = dataReader.GetOrdinal("shMemo");
            if(!dataReader.IsDBNull(i))
                return dataReader.GetString(i);
            return String.Empty;
        }

        /// <summary>
        /// Appends job, project, printed zone range, scan time, sheet state, memo and display
        /// labels to the root, then the empty Colors element that CreateColorElement fills; called
        /// once, on the first row.
        /// </summary>
        private XmlElement ExtractSheetReportInformationAndColorsRoot(XmlNode xmlRoot, IDataRecord dataReader, bool bActualMode, int iMinPrintedZone, int iMaxPrintedZone) {

            xmlRoot.AppendChild(CreateValueElement("JobName_text", resources.GetTranslatedString("JobName")));
            xmlRoot.AppendChild(MakeTextElement("JobName", dataReader.GetString(dataReader.GetOrdinal("jbName"))));

            xmlRoot.AppendChild(CreateValueElement("ProjectName_text", resources.GetTranslatedString("ProjectName")));
            xmlRoot.AppendChild(MakeTextElement("Project", dataReader.GetString(dataReader.GetOrdinal("pjName"))));

            xmlRoot.AppendChild(MakeTextElement("MinPrintedZone", iMinPrintedZone.ToString()));
            xmlRoot.AppendChild(MakeTextElement("MaxPrintedZone", iMaxPrintedZone.ToString()));

            xmlRoot.AppendChild(CreateValueElement("SheetDateTime_text", resources.GetTranslatedString("SheetDateTime")));
            xmlRoot.AppendChild(MakeTextElement("DateTime", dataReader.GetDateTime(dataReader.GetOrdinal("shScanningDateTime")).ToString()));

            xmlRoot.AppendChild(CreateValueElement("SheetState_text", resources.GetTranslatedString("SheetState")));
            xmlRoot.AppendChild(MakeTextElement("State", GetSheetTypeString(dataReader)));

            xmlRoot.AppendChild(CreateValueElement("SheetMemo_text", resources.GetTranslatedString("SheetMemo")));
            xmlRoot.AppendChild(MakeTextElement("Memo", GetSheetMemo(dataReader)));

            xmlRoot.AppendChild(CreateValueElement("DataDisplayed_text", resources.GetTranslatedString("DataDisplayed")));
            xmlRoot.AppendChild(CreateValueElement("Actual_text", resources.GetTranslatedString("Actual")));
            xmlRoot.AppendChild(CreateValueElement("Difference_text", resources.GetTranslatedString("Difference")));

            xmlRoot.AppendChild(MakeTextElement("ActualMode", bActualMode.ToString()));

            XmlElement xmlColorsRoot = xmlDocument.CreateElement("Colors");
            xmlRoot.AppendChild(xmlColorsRoot);
            return xmlColorsRoot;
        }

        /// <summary>
        /// Builds the root from values known before any sheet row is read: side, polarization,
        /// sheet number and the list of selected attributes.
        /// </summary>
        private XmlElement CreateAndPopulateRootElement(bool bIsFront, bool bIsPolarized, int iSheetNumber, ICollection setAttTypes) {
            XmlElement xmlRoot = xmlDocument.CreateElement("SheetReport");

            xmlRoot.AppendChild(CreateValueElement("SheetReport_text", resources.GetTranslatedString("SheetReport")));
            xmlRoot.AppendChild(CreateValueElement("SheetSummaryReport_text", resources.GetTranslatedString("SheetSummaryReport")));

            xmlRoot.AppendChild(CreateValueElement("JobSide_text", resources.GetTranslatedString("JobSide")));
            xmlRoot.AppendChild(MakeTextElement("IsFront", GetJobSideString(bIsFront)));
            xmlRoot.AppendChild(CreateValueElement("PolarizedDensity_text", resources.GetTranslatedString("PolarizedDensity")));
            xmlRoot.AppendChild(MakeTextElement("PolarizationStatus", GetPolarizedString(bIsPolarized)));
            xmlRoot.AppendChild(CreateValueElement("SheetNumber_text", resources.GetTranslatedString("SheetNumber")));
            xmlRoot.AppendChild(MakeTextElement("SheetNumber", iSheetNumber.ToString()));
            xmlRoot.AppendChild(MakeTextElement("Computation", GetComputation(setAttTypes)));
            return xmlRoot;
        }

        private static string GetPolarizedString(bool bIsPolarized) {
            return bIsPolarized ? ResourceBundleATSIICore.GetResourceBundle().GetString("Yes") : ResourceBundleATSIICore.GetResourceBundle().GetString("No");
        }

        private static string GetJobSideString(bool bIsFront) {
            return bIsFront ? ResourceBundleATSIICore.GetResourceBundle().GetString("Top") : ResourceBundleATSIICore.GetResourceBundle().GetString("Bottom");
        }

        /// <summary>
        /// Joins the localized names of all selected attributes with ", " and uses the count to
        /// avoid a trailing separator, so three types give "X, Y, Z"; L, a and b are listed here
        /// even though they get no Computation.
        /// </summary>
        private static string GetComputation(ICollection setAttTypes) {
            IEnumerator enumerator = setAttTypes.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while(enumerator.MoveNext()) {
                sb.Append(ResourceBundleEAttributeType.GetResourceBundle().GetString((EAttributeType)enumerator.Current));
                if(i + 1 < setAttTypes.Count)
                    sb.Append(", ");
                i++;
            }
            return sb.ToString();
        }

        private XmlElement MakeTextElement(string strElementName, string strElementValue) {
            XmlElement xmlElement = xmlDocument.CreateElement(strElementName);
            xmlElement.AppendChild(xmlDocument.CreateTextNode(strElementValue));
            return xmlElement;
        }

        /// <summary>
        /// Runs the sheet report procedure with column and filter fragments built from the selected
        /// attributes; Generate later resolves ordinals with this same mapper. The timeout is 600
        /// seconds.
        /// </summary>
        private SqlDataReader GetDataFromDatabase(int ijbID, bool bIsFront, int iSheetNumber, Set setAttTypes, AttributeToFieldMapper attributeToFieldMapper) {
            SqlCommand command = new SqlCommand("sp_SheetReport", connection);
            command.CommandType = CommandType.StoredProcedure;

            command.CommandTimeout = 600;

            command.Parameters.Add("@jbID", SqlDbType.Int).Value = ijbID;
            // Sent as a bit here, while GetMinMaxPrintedZonesReader sends the same flag as an int.
            command.Parameters.Add("@pssISFront", SqlDbType.Bit).Value = (bIsFront ? 1 : 0);
            command.Parameters.Add("@snNumber", SqlDbType.Int).Value = iSheetNumber;

            ReportHelper reportHelper = new ReportHelper(attributeToFieldMapper);
            String strSelectAttributes = reportHelper.GetSelectQueryByAttributeType(setAttTypes);
            command.Parameters.Add("@strSelectAttributes", SqlDbType.NVarChar).Value = strSelectAttributes;

            String strWhereAttributes = reportHelper.GetWhereQueryByAttributeType(setAttTypes);
            command.Parameters.Add("@strWhereAttributes", SqlDbType.NVarChar).Value = strWhereAttributes;

            return command.ExecuteReader();
        }

        /// <summary>
        /// Same as MakeTextElement; used for the translated label elements.
        /// </summary>
        private XmlElement CreateValueElement(string elementName, string value) {
            XmlElement valueElement = xmlDocument.CreateElement(elementName);
            valueElement.AppendChild(xmlDocument.CreateTextNode(value));
            return valueElement;
        }
    }
}
