using System;

namespace ATSIICore
{
    /// <summary>
    /// Set on the entry assembly to say which edition it is; ApplicationTypeModel reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ApplicationTypeAttribute : Attribute
    {
        private readonly EApplicationType m_applicationType;

        public ApplicationTypeAttribute(EApplicationType applicationType)
        {
            m_applicationType = applicationType;
        }

        public EApplicationType ApplicationType
        {
            get { return m_applicationType; }
        }
    }
}
