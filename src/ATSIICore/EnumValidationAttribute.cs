using System;

namespace ATSIICore
{
    /// <summary>
    /// This is a custom attribute designed to validate enumerated (enums) values.  This IS NOT part of the CPP
    /// attributes.  Used in the Configuration UI text validation.
    /// </summary>
    public class EnumValidationAttribute : Attribute
    {
        /// <summary>
        /// The type of enumeration this is composed of.
        /// </summary>
        private Type m_tEnumType;

        /// <summary>
        /// The limit of the values in the enumeration.
        /// </summary>
        private object m_oLimit;

        /// <summary>
        /// The invalid value of the enumeration.
        /// </summary>
        private object m_oInvalid;

        public EnumValidationAttribute(Type type)
        {
            EnumType = type;
        }

        /// <summary>
        /// The type of enumeration the validator is validating.
        /// </summary>
        public virtual Type EnumType
        {
            get { return m_tEnumType; }
            set { m_tEnumType = value; }
        }

        /// <summary>
        /// The limit (last value) of the enumeration.
        /// </summary>
        public virtual Object Limit
        {
            get { return m_oLimit; }
            set { m_oLimit = value; }
        }

        /// <summary>
        /// The invlaid value for the enumeration
        /// </summary>
        public virtual Object Invalid
        {
            get { return m_oInvalid; }
            set { m_oInvalid = value; }
        }

        /// <summary>
        /// Validates the value passed in against the eumeration type.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValid(Object value)
        {
            if (value != null)
            {
                try
                {
                    // Enum.Parse also accepts numeric strings, so "3" parses even when no member
                    // has that value; IsDefined rejects those.
                    Object oRet = Enum.Parse(EnumType, value.ToString());
                    if (Enum.IsDefined(EnumType, oRet))
                    {
                        // Valid means a defined member other than the Invalid and Limit markers; a
                        // null Invalid or Limit matches nothing.
                        return !oRet.Equals(Invalid) && !oRet.Equals(Limit);
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            // Null input, a failed parse or an undefined value all give false.
            return false;
        }
    }
}
