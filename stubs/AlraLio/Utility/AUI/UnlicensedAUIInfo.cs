// Part of the stand-in for the maker's licence library AlraLio.Utility.AUI: the one answer it
// gives, no licence.
namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// An installation without a licence: no licence status, the unlicensed level, no trial days.
    /// The setters and Register change nothing, so no key or value makes it licensed.
    /// </summary>
    internal class UnlicensedAUIInfo : IAUIInfo
    {
        public ELicenseStatus LicenseStatus
        {
            get
            {
                return ELicenseStatus.Unavailable;
            }
            set
            {
            }
        }

        public string RemainingDays
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public int AppLevel
        {
            get
            {
                return AUIUtility.UNLICENSED_APPLICATION_LEVEL;
            }
            set
            {
            }
        }

        public void Register(string strLicenseKey)
        {
        }
    }
}
