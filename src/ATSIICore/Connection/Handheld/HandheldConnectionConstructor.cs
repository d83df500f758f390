using System;
using GenericGUI;
using Handheld;
using System.Diagnostics.CodeAnalysis;
using AlraLio.Utility;
using ATSIICore.Connection.Handheld.UI;

namespace ATSIICore.Connection.Handheld
{
    /// <summary>
    /// Construct the MVP view and presenter for the IHandheldConnectionView
    /// </summary>
    public class HandheldConnectionConstructor : IDisposable
    {
        /// <summary>
        /// Parameterless constructor leaves every field null; it exists only for subclasses that
        /// override the virtual Create methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HandheldConnectionConstructor()
        {
        }

        /// <summary>
        /// Constructor that takes a model, a shower, and stores them.
        /// </summary>
        /// <param name="model">IHandheldConnectionModel.</param>
        /// <param name="calibrateModel">IHandheldCalibrate.</param>
        /// <param name="shower">IShowerWait.</param>
        /// The constructor to build the view, presenter, model, and save misc info. It
        /// stores the passed in items and creates the constructor factory for creating the
        /// view.
        public HandheldConnectionConstructor(IHandheldConnectionModel model, IHandheldCalibrate calibrateModel, IShowerWait shower)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            if (calibrateModel == null)
            {
                throw new ArgumentNullException("calibrateModel");
            }
            if (shower == null)
            {
                throw new ArgumentNullException("shower");
            }

            m_model = model;
            m_calibrateModel = calibrateModel;
            m_shower = shower;
            // The view type is resolved through a culture-specific factory, so the concrete dialog
            // can differ per UI culture while callers still get a DlgHandheldConnection.
            m_constructorFactory = new TypeConstructorFactoryCultureSpecific(typeof(DlgHandheldConnection));
            // Initialize must run before GetCreatedType is used in CreateIHandheldConnectionView.
            m_constructorFactory.Initialize();
        }

        /// <summary>
        /// Performs customized cleanup, freeing or resetting resources.
        /// </summary>
        /// Cleans up the TypeConstructorFactory used to create the view.
        public void Dispose()
        {
            // Only the type factory is disposed; the model, calibration model and shower are
            // supplied from outside and are left to their owner.
            m_constructorFactory.Dispose();
        }

        /// <summary>
        /// Creates a IHandheldConnectionView.
        /// </summary>
        /// <returns>IHandheldConnectionView.</returns>
        /// The constructor calls the TypeConstructorFactory for the view (which it will have
        /// created in the constructor). The constructor will have the knowledge about what
        /// IHandheldConnectionView implementing class to instantiate.
        public virtual IHandheldConnectionView CreateIHandheldConnectionView()
        {
            // The cast throws InvalidCastException if the factory yields any type other than
            // DlgHandheldConnection.
            return (DlgHandheldConnection)m_constructorFactory.GetCreatedType();
        }

        /// <summary>
        /// Creates a HandheldConnectionPresenter.
        /// </summary>
        /// <param name="view">IHandheldConnectionView.</param>
        /// <returns>HandheldConnectionPresenter.</returns>
        /// This function constructs the presenter for the view. It is passed in the view.
        /// The actual constructor is called by this function.
        public virtual HandheldConnectionPresenter CreateHandheldConnectionPresenter(IHandheldConnectionView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // Every call builds a new presenter around the same shared model, so state such as the
            // selected port carries over between dialogs.
            return new HandheldConnectionPresenter(view, m_model, m_calibrateModel, m_shower);
        }

        private IShowerWait m_shower;
        private IHandheldConnectionModel m_model;
        private IHandheldCalibrate m_calibrateModel;
        private TypeConstructorFactoryCultureSpecific m_constructorFactory;
    }
}
