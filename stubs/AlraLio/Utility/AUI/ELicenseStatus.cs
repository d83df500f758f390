// Stand-in for ELicenseStatus of the maker's licence library AlraLio.Utility.AUI, which can't be
// had; written from this project's calls.
namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// What the licence lookup found: no licence status to be had, or a valid licence.
    /// </summary>
    public enum ELicenseStatus
    {
        Unavailable,
        Licensed
    }
}
