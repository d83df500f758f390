using AlraLio.Utility.Application;
using AlraLio.Utility.AUI;

namespace ATSIICore
{
    /// <summary>
    /// Copyrite controller
    /// </summary>
    public class CopyriteController
    {
        // members
        private IAbout m_AboutView;
        
        /// <summary>
        /// Constructor, needs the about view.
        /// </summary>
        /// <param name="aboutView">the about dialog.</param>
        public CopyriteController(IAbout aboutView)
        {
            m_AboutView = aboutView;
            
            ShowAlralioCopyright();
        }

        private void ShowAlralioCopyright()
        {
			ApplicationLevel appLevel = new BelreroApplicationLevel();

            m_AboutView.ShowCopyright(!new AUIUtility(appLevel, ApplicationOptions.ApplicationType).IsBelreroApplication());
       }
    }
}
