// Stand-in for AUIInfoFactory of the maker's licence library AlraLio.Utility.AUI, which can't be
// had; written from this project's calls. It always refuses: no licence can be had here.
using AlraLio.ATSIICore.Installer;

namespace AlraLio.Utility.AUI
{
    /// <summary>
    /// Looks up the licence of an installation.
    /// </summary>
    public class AUIInfoFactory
    {
        /// <summary>
        /// Every installation gets no licence status and the unlicensed level, so
        /// ConfigurationSettingsFactory configures that level and nothing of the install's own.
        /// </summary>
        public IAUIInfo GetAUIInfo(InstallInfo installInfo, AUIUtility utility)
        {
            return new UnlicensedAUIInfo();
        }
    }
}
