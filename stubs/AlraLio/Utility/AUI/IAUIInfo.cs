// Stand-in for IAUIInfo of the maker's licence library AlraLio.Utility.AUI, which can't be had;
// written from this project's calls.
namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// The licence of an installation: its status, the application level it grants, the days a
    /// trial has left, and registration with a licence key.
    /// </summary>
    public interface IAUIInfo
    {
        ELicenseStatus LicenseStatus { get; set; }

        string RemainingDays { get; set; }

        int AppLevel { get; set; }

        void Register(string strLicenseKey);
    }
}
