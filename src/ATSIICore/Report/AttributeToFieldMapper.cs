/*
 * Maps each measurement attribute type to the five database column names for its actual value, OK
 * target, target, action tolerance and control tolerance. The table is built once in the
 * constructor and only read afterwards. The single-name getters each pick one slot of the stored
 * array. The public GetAllFieldNames returns names for a select clause, where the gray balance
 * actual column is wrapped in a CASE expression. CreateFieldOrdinalHash turns the plain names of a
 * set of attributes into a column-name-to-ordinal table for a SqlDataReader.
 */
using System.Collections;
using System.Data.SqlClient;
using AlraLio.Collections;

namespace ATSIICore.Report
{
    public class AttributeToFieldMapper
    {
        /// <summary>
        /// Keyed by EAttributeType; each value is a string[5] in the order actual, OK target,
        /// target, action tolerance, control tolerance, which the getters rely on through indexes 0
        /// to 4.
        /// </summary>
        private Hashtable m_attrToFieldHash;

        private const int ACTUAL_FIELD_NAME_INDEX = 0;

        public AttributeToFieldMapper()
        {
            CreateAttrToFieldHash();
        }

        private void CreateAttrToFieldHash()
        {
            // Hashtable.Add throws ArgumentException on a repeated key, so each attribute type may
            // be listed only once.
            m_attrToFieldHash = new Hashtable();

            m_attrToFieldHash.Add(EAttributeType.ATTRIBUTE_DENSITY,
                new[] {"zaDensity",                 "okTargetDensity",                 "ttTargetDensity",                 "ttActionToleranceDensity",                 "ttControlToleranceDensity" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_DOT_GAIN,
                new[] {"zaDotGain",                 "okTargetDotGain",                 "ttTargetDotGain",                 "ttActionToleranceDotGain",                 "ttControlToleranceDotGain" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_TRAPPING,
                new[] {"zaTrapping",                 "okTargetTrapping",                 "ttTargetTrapping",                 "ttActionToleranceTrapping",                 "ttControlToleranceTrapping" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_PRINT_CONTRAST,
                new[] {"zaPrintContrast",                 "okTargetPrintContrast",                 "ttTargetPrintContrast",                 "ttActionTolerancePrintContrast",                 "ttControlTolerancePrintContrast" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_HUE_ERROR,
                new[] {"zaHueError",                 "okTargetHueError",                 "ttTargetHueError",                 "ttActionToleranceHueError",                 "ttControlToleranceHueError" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_GRAY_BALANCE,
                new[] {"zaGrayBalance",                 "okTargetGrayBalance",                 "ttTargetGrayBalance",                 "ttActionToleranceGrayBalance",                 "ttControlToleranceGrayBalance" });
            // The delta E attributes have no actual or OK target column, so slots 0 and 1 are null
            // and GetActualFieldName and GetOkTargetFieldName return null for them.
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_DELTAE_LAB,
                new[] {null,                 null,                 "ttTargetDeltaELAB",                 "ttActionToleranceDeltaELAB",                 "ttControlToleranceDeltaELAB" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_DELTAE_CMC,
                new[] {null,                 null,                 "ttTargetDeltaECMC",                 "ttActionToleranceDeltaECMC",                 "ttControlToleranceDeltaECMC" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_DELTAE_CIE94,
                new[] {null,                 null,                 "ttTargetDeltaECIE94",                 "ttActionToleranceDeltaECIE94",                 "ttControlToleranceDeltaECIE94" });
            m_attrToFieldHash.Add (EAttributeType.ATTRIBUTE_DELTAE_CIE2000,
                new[] {null,                 null,                 "ttTargetDeltaECIE2000",                 "ttActionToleranceDeltaECIE2000",                 "ttControlToleranceDeltaECIE2000" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_GRAYNESS,
                new[] {"zaGrayness",                 "okTargetGrayness",                 "ttTargetGrayness",                 "ttActionToleranceGrayness",                 "ttControlToleranceGrayness" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_BRIGHTNESS,
                new[] {"zaBrightness",                 "okTargetBrightness",                 "ttTargetBrightness",                 "ttActionToleranceBrightness",                 "ttControlToleranceBrightness" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_L,
                new[] {"zaL",                 "okTargetL",                 "ttTargetL",                 "ttActionToleranceL",                 "ttControlToleranceL" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_A,
                new[] {"zaA",                 "okTargetA",                 "ttTargetA",                 "ttActionToleranceA",                 "ttControlToleranceA" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_B,
                new[] {"zaB",                 "okTargetB",                 "ttTargetB",                 "ttActionToleranceB",                 "ttControlToleranceB" });



            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY,
                new[] { "zaG7NeutralDensity",   "okTargetG7NeutralDensity",  "ttTargetG7NeutralDensity",  "ttActionToleranceG7NeutralDensity",  "ttControlToleranceG7NeutralDensity" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_G7_DELTAE_AB,
                new[] { "zaG7DeltaEAB",         "okTargetG7DeltaEAB",        "ttTargetG7DeltaEAB",        "ttActionToleranceG7DeltaEAB",        "ttControlToleranceG7DeltaEAB" });
            m_attrToFieldHash.Add( EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY,
                new[] { "zaG7NeutralTintDensity",   "okTargetG7NeutralTintDensity",  "ttTargetG7NeutralTintDensity",  "ttActionToleranceG7NeutralTintDensity",  "ttControlToleranceG7NeutralTintDensity" });
        }


        public virtual string GetActualFieldName(EAttributeType attributeType)
        {
            // Passes false, so it gets the plain stored name and never the CASE expression used
            // for gray balance.
            return GetAllFieldNames(attributeType, false)[ACTUAL_FIELD_NAME_INDEX];
        }


        public virtual string GetOkTargetFieldName(EAttributeType attributeType)
        {
            return GetAllFieldNames(attributeType, false)[1];
        }

        public virtual string GetTargetFieldName(EAttributeType attributeType)
        {
            return GetAllFieldNames(attributeType, false)[2];
        }

        public virtual string GetActionToleranceFieldName(EAttributeType attributeType)
        {
            return GetAllFieldNames(attributeType, false)[3];
        }

        public virtual string GetControlToleranceFieldName(EAttributeType attributeType)
        {
            return GetAllFieldNames(attributeType, false)[4];
        }

        public virtual string[] GetAllFieldNames(EAttributeType attributeType)
        {
            return GetAllFieldNames(attributeType, true);
        }

        /// <summary>
        /// isForSelectClause only changes the result for ATTRIBUTE_GRAY_BALANCE; every other type
        /// returns the stored array itself.
        /// </summary>
        private string[] GetAllFieldNames(EAttributeType attributeType, bool isForSelectClause)
        {
            if (isForSelectClause && attributeType == EAttributeType.ATTRIBUTE_GRAY_BALANCE)
            {
                // The call with false returns the stored array; cloning it keeps the CASE text out
                // of the table, so later plain lookups still see "zaGrayBalance".
                string[] fieldNames = (string[])GetAllFieldNames(attributeType, false).Clone();
                // For gray balance, slot 0 becomes "CASE WHEN shState = 1 AND zaGrayBalance IS NOT
                // NULL THEN 0 ELSE zaGrayBalance END AS zaGrayBalance": rows with shState 1 read
                // 0, and other rows keep their value. The alias repeats the column name, so a
                // reader over that select still finds the column by its plain name.
                var minus100GrayBalanceFix = "CASE WHEN shState = 1 AND " + fieldNames[ACTUAL_FIELD_NAME_INDEX]
                    + " IS NOT NULL THEN 0 ELSE " + fieldNames[ACTUAL_FIELD_NAME_INDEX] + " END AS " + fieldNames[ACTUAL_FIELD_NAME_INDEX];
                fieldNames[ACTUAL_FIELD_NAME_INDEX] = minus100GrayBalanceFix;
                return fieldNames;
            }
            // Returns the shared array, not a copy, and null for a type with no entry.
            return (string[])m_attrToFieldHash[attributeType];
        }

        /// <returns> hashtable with key being a string representing field name of the measurement view and value being the ordinal of that field</returns>
        public Hashtable CreateFieldOrdinalHash(Set setEAttrs, SqlDataReader reader)
        {
            Hashtable attrNameToOrdinalHash = new Hashtable();
            // fill the hash with sql data reader field ordinal of actual attribute columns
            foreach (EAttributeType attrType in setEAttrs)
            {
                // get db field names in measurement view
                string[] dbFieldNames = (string[])m_attrToFieldHash[attrType];
                // The length comes from the same stored array as dbFieldNames, so all five slots
                // are visited. A type with no entry throws NullReferenceException here.
                for (int i = 0, length = GetAllFieldNames(attrType, false).Length; i < length; i++)
                {

                    // get one field name
                    string strFieldName = dbFieldNames[i];
                    // Null slots, such as the delta E actual and OK target, are skipped, so those
                    // attributes add three entries.
                    if (strFieldName != null)
                    {
                        // SqlDataReader.GetOrdinal throws IndexOutOfRangeException if the column
                        // is missing, and Hashtable.Add throws ArgumentException if the same
                        // attribute type appears twice in the set.
                        attrNameToOrdinalHash.Add(strFieldName, reader.GetOrdinal(strFieldName));
                    }
                }
            }
            return attrNameToOrdinalHash;
        }
    }
}
