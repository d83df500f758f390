using System;
using System.Collections.Generic;
using AlraLio.Collections;

namespace ATSIICore.Report
{
    /// <summary>
    /// Builds the text that sp_SheetReport puts into its query: the columns of the chosen
    /// attributes, and the condition that a row has an actual value for at least one of them.
    /// </summary>
    public class ReportHelper
    {
        private readonly AttributeToFieldMapper m_attributeToFieldMapper;

        public ReportHelper(AttributeToFieldMapper attributeToFieldMapper)
        {
            m_attributeToFieldMapper = attributeToFieldMapper;
        }

        /// <summary>
        /// The attributes' columns, comma separated, e.g. "zaDensity, okTargetDensity, ...".
        /// </summary>
        public string GetSelectQueryByAttributeType(Set setAttTypes)
        {
            List<string> fields = new List<string>();
            foreach (EAttributeType eAttType in setAttTypes)
            {
                foreach (string strField in m_attributeToFieldMapper.GetAllFieldNames(eAttType))
                {
                    if (strField != null)
                    {
                        fields.Add(strField);
                    }
                }
            }
            return String.Join(", ", fields.ToArray());
        }

        /// <summary>
        /// E.g. "(zaDensity IS NOT NULL OR zaDotGain IS NOT NULL)"; attributes without an actual
        /// column (delta E) add nothing.
        /// </summary>
        public string GetWhereQueryByAttributeType(Set setAttTypes)
        {
            List<string> conditions = new List<string>();
            foreach (EAttributeType eAttType in setAttTypes)
            {
                string strField = m_attributeToFieldMapper.GetActualFieldName(eAttType);
                if (strField != null)
                {
                    conditions.Add(strField + " IS NOT NULL");
                }
            }
            return "(" + String.Join(" OR ", conditions.ToArray()) + ")";
        }
    }
}
