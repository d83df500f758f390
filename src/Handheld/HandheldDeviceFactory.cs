using System;
using ATSIICore;
using AlraLio.ColorEnumerations;
using AlraLio.XdsIII;

namespace Handheld
{
	/// <summary>
	/// Creates the handheld devices.
	/// </summary>
	public class HandheldDeviceFactory
	{
		/// <summary>
		/// Static, so every factory shares it. It is set from outside, and the same instance is
		/// returned on each call.
		/// </summary>
		private static HandheldDeviceCapricorn s_hhDeviceCapricorn;

		protected virtual IHandheldDevice CreateHandheldDevice(InstrumentHandheld instrument, string strPort)
		{
			return new HandheldDevice(instrument, strPort);
		}

        protected virtual IHandheldDevice CreateHandheldDeviceSpectroEye(InstrumentConnection instrumentConnection, string port)
		{
			return new HandheldDeviceSpectroEye(new HandheldDeviceStartHelper(),new SpectroEyeDriverConnectionManager(instrumentConnection), port);
		}

		public static void SetHandheldDeviceCapricorn(HandheldDeviceCapricorn device)
		{
			s_hhDeviceCapricorn = device;
		}

		/// <summary>
		/// returns an instantiated object of the correct type that is derived
		/// from HandheldDeviceBase that it creates based on the port.
		/// </summary>
		/// <param name="strPort"></param>
		/// <param name="bIsSerial"></param>
		/// <returns></returns>
		public virtual IHandheldDevice CreateHandheldDevice(string strPort, bool bIsSerial)
		{
			// In Capricorn mode with a registered device, the port and serial flag are ignored.
			if (ApplicationOptions.IsCapricorn() && s_hhDeviceCapricorn != null)
			{
				return s_hhDeviceCapricorn;
			}

			// The port is upper-cased before comparing, so "virtual" also selects a virtual
			// device. A null port throws here.
			if (HandheldDeviceVirtualBase.VIRTUAL_DEVICE_NAME.Equals(strPort.ToUpper()))
			{
				if (IsHandheldSpectroEye())
				{
					return new HandheldDeviceVirtualSpectroEye(new HandheldDeviceVirtualBase());
				}
				return new HandheldDeviceVirtual(new HandheldDeviceVirtualBase());
			}
			else
			{
				if (IsHandheldSpectroEye())
				{
					// SpectroEye connection is not supported from the main instruments. 
					// Only serial connection is supported for the SpectroEye. ( Bug 52204 )
					if (!bIsSerial)
					{
						throw new ApplicationException(ResourceBundleATSIICore.GetResourceBundle().GetString("SpectroEye connection is not supported through instrument.  To use this device, you must connect it directly to the computer."));
					}
					return CreateHandheldDeviceSpectroEye(new InstrumentConnection(), strPort);
				}
				else
				{
					// bIsSerial chooses between a direct serial link and a link through the
					// instrument.
					return CreateHandheldDevice(new InstrumentHandheld5XX(bIsSerial), strPort);
				}
			}
		}

		protected virtual bool IsHandheldSpectroEye()
		{
			return HandheldDeviceManager.GetInstance().IsHandheldSpectroEye;
		}

		/// <summary>
		/// Create a Handheld Device without specifying a port or a connection.
		/// 
		/// It will try the serial ports in turn and connect to the 
		/// first Handheld Device found.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="Exception">If successful connection is not established.</exception>
		public virtual IHandheldDevice CreateHandheldDevice()
		{
			// Ports are tried in this order, and the first device that constructs without throwing
			// is kept. Each failure's exception is discarded, so only the generic error below
			// reaches the caller.
			string[] autoConnPorts = { "COM2", "COM3", "COM4", "COM1" };
			IHandheldDevice hhd = null;

			//Try to connect to each possible port/type setting.
			for (int i = 0; i < autoConnPorts.Length; i++)
			{
				//Assume serial connection for now.
				try
				{
					hhd = CreateHandheldDevice(autoConnPorts[i], true);
				}
				catch (Exception)
				{
					continue;
				}

				break;
			}

			if (hhd == null)
			{
				throw new InstrumentConnectionException(ResourceBundleATSIICore.GetResourceBundle().GetString("Could not auto detect a device."));
			}

			return hhd;
		}
	}
}
