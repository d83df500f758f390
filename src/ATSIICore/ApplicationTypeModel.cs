/*
 * Works out once, at construction, whether the running program is EasyTrax or IntelliTrax, then
 * answers every query from that cached value. ReadApplicationType first asks GetDebugAppLevel,
 * which here always returns NOT_SET. The type therefore comes from the ApplicationTypeAttribute on
 * the entry assembly.
 */
using System;
using System.Reflection;
using System.Diagnostics;

namespace ATSIICore
{
    public class ApplicationTypeModel : IApplicationTypeModel
    {
        private EApplicationType _applicationType;
        private const string DebugAppLevelFilename = @"C:\ST\IntelliTrax\Setup\DeveloperEnvironmentResources\DebugConfig";

        public ApplicationTypeModel()
        {
            ReadApplicationType();
        }

        public EApplicationType ApplicationType
        {
            get { return _applicationType; }
        }

        public bool IsEasyTraxApplication()
        {
            return ApplicationType == EApplicationType.EASYTRAX; 
        }
        
        public bool IsIntelliTraxApplication()
        {
            return ApplicationType == EApplicationType.INTELLITRAX;
        }

        private void ReadApplicationType()
        {
            _applicationType = GetDebugAppLevel();
            if (_applicationType == EApplicationType.NOT_SET)
            {
                var assembly = Assembly.GetEntryAssembly();
                _applicationType = GetApplicationTypeFromAssembly(assembly);
            }
        }

        /// <summary>
        /// With no entry assembly the type defaults to INTELLITRAX. An entry assembly without the
        /// attribute throws ApplicationException, and when several attributes are present the first
        /// one is used.
        /// </summary>
        private static EApplicationType GetApplicationTypeFromAssembly(Assembly assembly)
        {
            const EApplicationType defaultType = EApplicationType.INTELLITRAX;
            if (assembly == null)
            {
                return defaultType;
            }
            var customAttrs = assembly.GetCustomAttributes(typeof (ApplicationTypeAttribute),false);
            if (customAttrs.Length == 0)
            {
                throw new ApplicationException("Invalid application type detected");   
            }
            return ((ApplicationTypeAttribute) customAttrs[0]).ApplicationType;
        }

        /// <summary>
        /// Marked Conditional("DEBUG"), so calls to it are dropped from callers compiled without
        /// DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public void ResetAppLevel()
        {
            ReadApplicationType();
        }

        private static EApplicationType GetDebugAppLevel()
        {
            return EApplicationType.NOT_SET;
        }

    }
}
