using System;
using System.Collections;
using ATSIICore.Util;
using AlraLio.Threading;
using AlraLio.Utility;
using AlraLio.Utility.Logging;

namespace Handheld
{
	/// <summary>
	/// This class enables connection management, and event broadcasting for Handheld devices
	/// </summary>
    public class HandheldDeviceManager :IHandheldDeviceManager, IHandheldConnectDisconnect, IHandheldConnectionStatus, IHandheldDeviceEventListener, IHandheldCalibrate
	{
		/// <summary>
		/// Used to implement this as a singleton.Normally the instance is gotten by using GetInstance
		///
		/// Note: This can no longer be readonly because it if we dispose the handheld to take care
		///  of some issues with the 531 than we need to be able to build new handheld device if 
		/// the user chooses handheld measurement mode again
		/// </summary>
		private static HandheldDeviceManager m_instance;
		 
		/// <summary>
		/// The class through which all the Core Communications Layer level Handheld operations are conducted
		/// </summary>
		private IHandheldDevice m_device;

		/// <summary>
		/// Instantiates the sub class of IHandheldDevice
		/// </summary>
		private HandheldDeviceFactory m_factory;

		/// <summary>
		/// Delegates that is stored so that any subsequent handheld devices will have the 
		/// same measurement received listeners.
		/// </summary>
		private readonly ArrayList m_alDelegates;

		/// <summary>
		/// Set by the first Initialize call, whatever its outcome. Later calls do nothing.
		/// </summary>
		private bool m_bIsInitialized;


		private GenericEventHandler m_handheldMeasurementStartListeners;


		/// <summary>
		/// Null until SetInstrumentOptions is called. The option getters below dereference it
		/// directly.
		/// </summary>
		private IInstrumentOptions m_instOptions;
		/// <summary>
		/// This is the manager's own flag and never queries the device. It is set after a device is
		/// built and cleared by Disconnect or RemoveDevice.
		/// </summary>
		private bool m_bIsDeviceConnected = false;

		/// <summary>
		/// gets the singleton instance of this class
		/// </summary>
		/// <returns>The HandheldDeviceManager instance</returns>		
		public static HandheldDeviceManager GetInstance()
		{
			// Created on the first call. RemoveDevice does not reset the singleton.
			if (m_instance == null)
			{
				m_instance = new HandheldDeviceManager();
			}
			return m_instance;
		}

		/// <summary>
		/// Creates the manager with no device configured
		/// </summary>
		protected HandheldDeviceManager()
		{
			m_alDelegates = new ArrayList();
			m_bIsInitialized = false;
			m_factory = new HandheldDeviceFactory();
		}

	    /// <summary>
	    /// Leaves every field at its default, so the delegate list and factory are null. Members
	    /// that use them throw unless a subclass overrides them.
	    /// </summary>
	    protected HandheldDeviceManager(bool bBuild)
	    {
	    }

        /// <summary>
        /// Determines whether the user chose either of the virtual delegates
        /// </summary>
        /// <returns>true or false</returns>
	    public virtual bool IsVirtualMode()
	    {
            return (m_device != null && (m_device is HandheldDeviceVirtual || m_device is HandheldDeviceVirtualSpectroEye));
	    }

        public virtual void SetMeasureD65FilterRefls(bool bMeasureD65Values)
        {
            if (m_device != null)
            {
                m_device.SetMeasureD65FilterRefls(bMeasureD65Values);
            }
            
        }

		public virtual void SetInstrumentOptions(IInstrumentOptions instrumentOptions)
		{
			m_instOptions = instrumentOptions;
		}

		/// <summary>
		/// Used for virtual device broadcasting only.
		/// </summary>
		/// <param name="reflBytes">Bytes representing a reflectance reading.</param>
		public virtual void BroadcastBytes(byte[] reflBytes, byte[] polarizedReflBytes, byte[] d65ReflBytes)
		{
			if (m_device != null)
			{
				m_device.BroadcastBytes(reflBytes, polarizedReflBytes, d65ReflBytes);
			}
		}

		/// <summary>
		/// Enables the use of Handheld measurements with the instrument. This should be called only once
		/// after the device listeners are set. This class also enables use of virtual handheld devices
		/// </summary>
        public virtual void Initialize()
		{
			// only proceed if the user has indeed enabled the use of handheld instruments in the options
			if(!m_bIsInitialized && IsHandheldEnabled())
			{
                try
                {
                    bool bIsSerial = GetIsLastConnectPortSerial();
                    ConfigureDevice(GetLastConnectedPort(bIsSerial), bIsSerial);
                }

                catch(System.Exception)
                {
                }
			}
            // Set even when handheld is disabled or connecting failed. Enabling it later needs
            // ConfigureDevice, not Initialize.
            m_bIsInitialized = true;
		}

		#region IHandheldDeviceManager Members

		/// <summary>
		/// remove the previously added handheld delegate
		/// </summary>
		/// <param name="del">the delegate to remove</param>
		public virtual void RemoveHandheldListener(HandheldDelegate del)
		{
			if (del == null)
			{
				throw new ArgumentNullException("del");
			}

			// ArrayList.Remove drops only the first occurrence of a delegate added twice.
			m_alDelegates.Remove(del);
			if (m_device != null)
			{
				m_device.RemoveHandheldListener(del);
			}
		}

		/// <summary>
		/// add a delegate to be called when a new handheld event is broad casted
		/// </summary>
		/// <param name="del">the delegate to add</param>
		public virtual void AddHandheldListener(HandheldDelegate del)
		{
			if (del == null)
			{
				throw new ArgumentNullException("del");
			}

			// Kept here so a device created later receives the same listeners.
			m_alDelegates.Add(del);
			if (m_device != null)
			{
				m_device.AddHandheldListener(del);
			}
		}
		#endregion

		#region Casper Review 531 Issue
		/// <summary>
		/// Returns the current connection status of the device attached
		/// </summary>
		/// <returns>true if the attached device is connected otherwise false</returns>
		public virtual bool IsDeviceConnected
		{
			get
			{
				return m_bIsDeviceConnected;
			}
		}

		// Required by C05 Device GUI.
	    public bool IsDensityOnlyDevice
		{
			get { return false; }
		}

		/// <summary>
		/// Disconnects from and deletes any handheld device.
		/// </summary>
		public virtual void RemoveDevice()
		{
			// Disconnect errors are ignored so Dispose still runs. The finally block clears the
			// device even if Dispose throws.
			if (m_device != null)
			{
				try
				{
					try
					{
						m_device.Disconnect();
					}
					catch
					{
					}
					m_device.Dispose();
				}
				catch
				{
				}
				finally
				{
					m_bIsDeviceConnected = false;
					m_device = null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Configures the device and connects for additional handheld communication
		/// </summary>
		/// <param name="portStr">the port to connect on</param>
		/// <param name="bIsSerial">whether the device is connected through the serial port</param>
		/// <exception cref="InstrumentConnectionException">If the connection couldn't be established</exception>
		public virtual void ConfigureDevice(string portStr, bool bIsSerial)
		{
			if (portStr == null) { throw new System.ArgumentNullException("portStr"); }

			// remove any existing devices
			RemoveDevice();

			// Build device based on port string and connection type
			m_device = m_factory.CreateHandheldDevice(portStr, bIsSerial);

			m_bIsDeviceConnected = true;

			// The port is stored only after a successful build. A virtual device reports its
			// virtual name, so the next Initialize reconnects it.
			StoreLastConnectedPort(m_device.GetPort(), bIsSerial);
			AddAllStoredListeners();

			// Checked because devices without start notification throw from the start-listener
			// methods.
			if (HandheldMeasurementStartNotificationSupported)
			{
				AddAllStoredMeasurementStartListeners();
			}
		}

		/// <summary>
		/// Connects to the attached handheld device by auto configuring the connection. 
		/// </summary>
		/// <exception cref="InstrumentConnectionException">If the connection couldn't be established</exception>
		public virtual void AutoConfigureDevice()
		{
			// remove any existing devices
			RemoveDevice();
			m_device = m_factory.CreateHandheldDevice();
			m_bIsDeviceConnected = true;

			// Always recorded as serial, matching the factory's serial-only port scan.
			StoreLastConnectedPort(m_device.GetPort(), true);
			AddAllStoredListeners();

			if (HandheldMeasurementStartNotificationSupported)
			{
				AddAllStoredMeasurementStartListeners();
			}
		}

		/// <summary>
		/// Adds the stored handheld device listeners to the handheld device
		/// </summary>
		public virtual void AddAllStoredListeners()
		{
			if (m_device != null)
			{
				// Clearing first means repeated calls do not register duplicates.
				RemoveAllDeviceListeners();
				foreach (HandheldDelegate hd in m_alDelegates)
				{
					m_device.AddHandheldListener(hd);
				}
			}
		}

		/// <summary>
		/// remove any existng listeners from the handheld device
		/// </summary>
		public virtual void RemoveAllDeviceListeners()
		{
			if (m_device != null)
			{
				m_device.RemoveAllListeners();
			}
		}

		/// <summary>
		/// store the port incase it's needed later in the application 
		/// this will save quite a bit of time as the user won't have to see the
		/// auto config port detection. also stores the port types for the last
		/// successful connection
		/// </summary>
		/// <param name="strPort">The handheld device port</param>
		/// <param name="bIsSerial">is the device connected through the serial port</param>
		/// <exception cref="ArgumentNullException">If strPort is null</exception>
		public virtual void StoreLastConnectedPort(string strPort, bool bIsSerial)
		{
			// Each option write has its own try, so a failure saving the port still lets the
			// serial flag be saved.
			if (strPort == null) { throw new ArgumentNullException("strPort"); }

			try
			{
				m_instOptions.SetHandheldPort(strPort);
			}
			catch { } // just eat the exception if one occurs.

			try
			{
				// store the connection type of the device
				m_instOptions.SetIsHandheldThroughPCSerial(bIsSerial);
			}
			catch { } // just eat the exception if one occurs.
		}

        public virtual bool CalibrationSupported
        {
            get
            {
                return m_device != null && m_device.CalibrationSupported;
            }
        }

        public virtual void CalibrateDevice()
        {
            if (m_device != null)
            {
                m_device.Calibrate();
            }
        }

		#region Non-virtual helper functions

		public virtual bool IsHandheldEnabled()
		{
			return m_instOptions.GetIsHandheldEnabled();
		}

		public virtual string GetLastConnectedPort(bool bIsSerial)
		{
			string retStr = m_instOptions.GetHandheldPort();
			// With no stored port, a serial connection defaults to COM1. Otherwise it defaults to
			// a fixed network address.
			if ("".Equals(retStr))
			{
				//default
				if (bIsSerial)
				{
					retStr = "COM1";
				}
				else
				{
					retStr = "172.16.1.100";
				}
			}
			return retStr;
		}

		public virtual void Disconnect()
		{
			if(m_device != null)
			{
				// The device is kept, so a later RemoveDevice or ConfigureDevice still disposes
				// it. The flag is cleared only if Disconnect does not throw.
				m_device.Disconnect();
				m_bIsDeviceConnected = false;
			}
		}

		public virtual bool GetIsLastConnectPortSerial()
		{
			return m_instOptions.GetIsHandheldThroughPCSerial();
		}

		public virtual bool IsHandheldSpectroEye
		{
			get
			{
				return m_instOptions.GetIsHandheldSpectroEye();
			}
			set
			{
				try
				{
					m_instOptions.SetIsHandheldSpectroEye(value);
				}
				catch { } // just eat the exception if one occurs.
			}
		}
		#endregion


		public virtual bool HandheldMeasurementStartNotificationSupported
		{
			get
			{
				if( m_device != null )
				{
					return m_device.HandheldMeasurementStartNotificationSupported;
				}
				// With no device yet, the SpectroEye option decides. This lets start listeners be
				// registered before connecting.
				return IsHandheldSpectroEye;
			}
		}

		public virtual void AddHandheldMeasurementStartListener( GenericEventHandler handler )
		{
			// Also stored on the manager so AddAllStoredMeasurementStartListeners can pass them to
			// a later device.
			m_handheldMeasurementStartListeners += handler;
			if( m_device != null )
			{
				m_device.AddHandheldMeasurementStartListener( handler );
			}
		}

		public void RemoveHandheldMeasurementStartListener( GenericEventHandler handler )
		{
			m_handheldMeasurementStartListeners -= handler;
			if( m_device != null )
			{
				m_device.RemoveHandheldMeasurementStartListener( handler );
			}
		}

		/// <summary>
		/// Only the device's list is cleared. The manager's stored handlers remain and are re-added
		/// on the next configure.
		/// </summary>
		public virtual void RemoveAllHandheldMeasurementStartListeners()
		{
			if( m_device != null )
			{
				m_device.RemoveAllHandheldMeasurementStartListeners();
			}
		}

		public virtual void BroadcastHandheldMeasurementStart()
		{
			if( m_device != null )
			{
				m_device.BroadcastHandheldMeasurementStart();
			}
		}

		public virtual void AddAllStoredMeasurementStartListeners()
		{
			if( m_device != null )
			{
				// The device list is cleared first so re-adding creates no duplicates.
				RemoveAllHandheldMeasurementStartListeners();

				if( m_handheldMeasurementStartListeners != null )
				{
					foreach( GenericEventHandler handler in m_handheldMeasurementStartListeners.GetInvocationList() )
					{
						m_device.AddHandheldMeasurementStartListener( handler );
					}
				}
			}
		}
	}
}
