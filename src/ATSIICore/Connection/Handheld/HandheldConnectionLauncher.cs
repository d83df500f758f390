using System;
using System.Windows.Forms;
using GenericGUI;
using System.Diagnostics.CodeAnalysis;

namespace ATSIICore.Connection.Handheld
{
    /// <summary>
    /// Creates/launches a dialog for connecting to handheld devices.
    /// </summary>
    public class HandheldConnectionLauncher : IHandheldConnectionLauncher
    {
        /// <summary>
        /// Parameterless constructor leaves the fields null and is only for subclassing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HandheldConnectionLauncher()
        { }

        /// <summary>
        /// Constructor takes arguments and constructs the MVP view.
        /// </summary>
        /// <param name="hhConnectionConstructor">IHandheldConnectionConstructor.</param>
        /// <param name="shower">IShowerWait.</param>
        /// The presenter is passed the neccessary handheld connection classes needed to build
        /// it. The constructor verifies that the presenter was passed and saves it locally.
        public HandheldConnectionLauncher(HandheldConnectionConstructor hhConnectionConstructor, Shower shower)
        {
            if (hhConnectionConstructor == null)
            {
                throw new ArgumentNullException("hhConnectionConstructor");
            }
            if (shower == null)
            {
                throw new ArgumentNullException("shower");
            }

            m_hhConnectionConstructor = hhConnectionConstructor;
            m_shower = shower;
        }

        /// <summary>
        /// Launches the dialog for connecting a handheld device.
        /// </summary>
        /// <param name="owner">A Win32Window that owns this dialog.</param>
        /// This function creates the view using the presenter. It then shows the view, centered
        /// on the owner window.
        public virtual void Launch(IWin32Window owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            IHandheldConnectionView view;
            // The hourglass covers only view and presenter construction, which can be slow; the
            // finally clears it even when construction throws, so it never stays on.
            try
            {
                m_shower.HourglassVisible = true;

                view = m_hhConnectionConstructor.CreateIHandheldConnectionView();
                m_hhConnectionConstructor.CreateHandheldConnectionPresenter(view);
            }
            finally
            {
                m_shower.HourglassVisible = false;
            }

            // The dialog is shown after the hourglass is cleared, so the wait cursor does not stay
            // up for the whole modal session.
            view.ShowDialog(owner);
        }

        /// <summary>
        /// Determines if the application is using the Capricorn DllPackageIIIHandheldAldaTec dll.
        /// </summary>
        /// <returns>True if using the Capricorn dll, false if not.</returns>
        public bool IsCapricorn()
        {
            // This launcher always reports the non-Capricorn variant.
            return false;
        }

        private HandheldConnectionConstructor m_hhConnectionConstructor;
        private Shower m_shower;
    }
}
