/*
 * Builds the connection dialog and its controller. The dialog type is chosen once in the
 * constructor from ApplicationOptions.IsCapricorn: the Capricorn dialog or the IntelliTrax one.
 * CreateIntelliTraxConnectionView returns the object created by the culture-specific factory, and
 * CreateHandheldConnectionPresenter wires a given view to the model, dialogs, report generator,
 * help shower, LED controller and measurement mode held here.
 */
using System;
using System.Windows.Forms;
using ATSIICore.Connection.Capricorn;
using ATSIICore.Connection.Instrument;
using ATSIICore.Connection.UI;
using GenericGUI;
using AlraLio.Help.UI;
using AlraLio.Utility;

namespace ATSIICore.Connection
{
	/// <summary>
	/// Constructs the pieces for the intellitrax measurement view
	/// </summary>
	public class IntelliTraxConnectionConstructor
	{
		private readonly ShowerWaitDialog m_shower;
		private readonly IIntelliTraxConnectionModel m_model;
		private readonly CalibrationCheckReportGenerator m_calibrationCheckReportGenerator;
		private readonly HelpShower m_helpShower;
		private readonly ILEDController _ledController;
		private readonly ICapricornMeasurementMode _measurementMode;

		// UI
		private readonly TypeConstructorFactoryCultureSpecific m_constructorFactory;

		/// <summary>
		/// model, shower, calibrationCheckReportGenerator and helpShower must be non-null;
		/// ledController and measurementMode are passed through unchecked.
		/// </summary>
		public IntelliTraxConnectionConstructor(IIntelliTraxConnectionModel model, ShowerWaitDialog shower, CalibrationCheckReportGenerator calibrationCheckReportGenerator, HelpShower helpShower,
			ILEDController ledController, ICapricornMeasurementMode measurementMode)
		{
			if (model == null)
				throw new ArgumentNullException("model");
			if (shower == null)
				throw new ArgumentNullException("shower");
			if (calibrationCheckReportGenerator == null)
				throw new ArgumentNullException("calibrationCheckReportGenerator");
			if (helpShower == null)
				throw new ArgumentNullException("helpShower");
			m_model = model;
			m_shower = shower;
			m_calibrationCheckReportGenerator = calibrationCheckReportGenerator;
			m_helpShower = helpShower;
			_ledController = ledController;
			_measurementMode = measurementMode;

			//which dialog to create?
			m_constructorFactory = ApplicationOptions.IsCapricorn()? new TypeConstructorFactoryCultureSpecific(typeof(DlgCapricornConnection)) : 
			                                                         new TypeConstructorFactoryCultureSpecific(typeof(DlgIntelliTraxConnection));
			// Initialize is called before the factory is asked for GetCreatedType.
			m_constructorFactory.Initialize();
		}

		/// <summary>
		/// Leaves every field at its default value.
		/// </summary>
		protected IntelliTraxConnectionConstructor()
		{
		}

		// Construction

		/// <summary>
		/// Creates the IntelliTrax Connection View
		/// </summary>
		public virtual IIntelliTraxConnectionView CreateIntelliTraxConnectionView()
		{
			// The cast throws InvalidCastException if the created object does not implement
			// IIntelliTraxConnectionView.
			return (IIntelliTraxConnectionView)m_constructorFactory.GetCreatedType();
		}

		/// <summary>
		/// Creates + Initalizes the Handheld Connection Presenter.
		/// </summary>
		public virtual IntelliTraxConnectionController CreateHandheldConnectionPresenter(IIntelliTraxConnectionView view)
		{
			if (view == null)
				throw new ArgumentNullException("view");

            // Each call builds a new controller with its own TestableApplicationOptions instance.
            return new IntelliTraxConnectionController(m_model, view, m_shower, m_calibrationCheckReportGenerator, m_helpShower, new TestableApplicationOptions(), _ledController, _measurementMode);
		}
	}
}
