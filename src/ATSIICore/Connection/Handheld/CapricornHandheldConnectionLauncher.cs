using System.Windows.Forms;
using ATSIICore.Connection.Instrument;

namespace ATSIICore.Connection.Handheld
{
    /// <summary>
    /// Creates/launches a dialog for connecting to handheld devices.
    /// </summary>
    public class CapricornHandheldConnectionLauncher : IHandheldConnectionLauncher
    {
        /// <summary>
        /// Constructor takes arguments and constructs the MVP view.
        /// </summary>
        /// <param name="factory">Factory for constructing the view and presenter</param>
        /// The constructor that takes the arguments, the factory, and other objects for creating
        /// the view.
        public CapricornHandheldConnectionLauncher(IntelliTraxConnectionConstructor factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// Launches the dialog for connecting a handheld device.
        /// </summary>
        /// <param name="owner">A Win32Window that owns this dialog.</param>
        public void Launch(IWin32Window owner)
        {
            // The presenter returned by the factory is not stored here; it stays alive through the
            // handlers it registers on the view, so this call must come before ShowDialog.
            IIntelliTraxConnectionView view = m_factory.CreateIntelliTraxConnectionView();
            m_factory.CreateHandheldConnectionPresenter(view);
            view.ShowDialog(owner);
        }

        /// <summary>
        /// Determines if the application is using the Capricorn DllPackageIIIHandheldAldaTec dll.
        /// </summary>
        /// <returns>True if using the Capricorn dll, false if not.</returns>
        public bool IsCapricorn()
        {
            // This launcher always reports the Capricorn variant, which lets callers choose
            // behaviour without checking the concrete launcher type.
            return true;
        }

        /// <summary>
        /// Set once in the constructor and never checked for null, so a null factory only fails at
        /// the first Launch.
        /// </summary>
        private readonly IntelliTraxConnectionConstructor m_factory;
    }
}
