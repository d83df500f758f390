using System;
using System.ComponentModel;
using System.Windows.Forms;
using ATSIICore;
using ATSIICore.UI;
using ATSIICore.Util;
using AlraLio.UI.Scalable.Form;
using AlraLio.Utility;
using GenericGUI;

namespace Handheld
{
	/// <summary>
	/// Hands the handheld's readings to a target editor dialog while it is open. It gives the handheld
	/// device manager the instrument options and adds the dialog's listener, then initializes the
	/// manager (which connects the handheld at its first use), and asks for D65 reflectances when the
	/// dialog needs them. When the device announces the start of a measurement (SpectroEye) and
	/// ATSII.ini does not turn it off, a message over the dialog holds the measurement until the user
	/// has read it.
	/// </summary>
	public class HandheldEventHelper : IHandheldEventHelper
	{
		private readonly IHandheldDeviceManager m_manager;
		private GenericEventHandler m_measurementStartListener;

		public HandheldEventHelper()
			: this(new HandheldDeviceManagerInstanceGetter().GetInstance())
		{
		}

		public HandheldEventHelper(IHandheldDeviceManager manager)
		{
			m_manager = manager;
		}

		public void ConfigureHandheldListener(Boolean bD65ReflMeasurementRequired, HandheldDelegate handheldListener, IWin32Window handheldStartMessageParentDialog, IKeyCallThrough keyCallThrough, InstrumentOptions instrumentOptions, ATS2IniFile ats2INIFile)
		{
			m_manager.SetInstrumentOptions(instrumentOptions);
			m_manager.AddHandheldListener(handheldListener);
			m_manager.Initialize();
			m_manager.SetMeasureD65FilterRefls(bD65ReflMeasurementRequired);
			// Ctrl+T in the dialog replays a reflectance file on the VIRTUAL port.
			new VirtualHandheldHelperFactory().CreateVirtualHandheldHelper(m_manager, keyCallThrough, bD65ReflMeasurementRequired);

			if (m_manager.HandheldMeasurementStartNotificationSupported && ats2INIFile.ShowHandheldMeasurementStartMessage())
			{
				m_measurementStartListener = delegate
				{
					SynchronizedInvokeHelper.ExecuteOnCreateThread(handheldStartMessageParentDialog as ISynchronizeInvoke,
						delegate
						{
							new Shower(handheldStartMessageParentDialog).PopupMessageBox(ResourceBundleATSIICore.GetResourceBundle().GetString(
								"Keep the handheld on the patch and press OK to finish the measurement."));
						});
				};
				m_manager.AddHandheldMeasurementStartListener(m_measurementStartListener);
			}
		}

		public void RemoveHandheldListener(HandheldDelegate handheldDelegate)
		{
			m_manager.RemoveHandheldListener(handheldDelegate);
			if (m_measurementStartListener != null)
			{
				m_manager.RemoveHandheldMeasurementStartListener(m_measurementStartListener);
				m_measurementStartListener = null;
			}
		}
	}
}
