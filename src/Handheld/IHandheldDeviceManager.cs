using System;

using ATSIICore.Util;

using AlraLio.AUI;
using AlraLio.Utility;

#if TEST_DLL
using NMock2;
#elif NMock
using NMock2;
#else
using Rhino.Mocks;
#endif

namespace Handheld
{
   // interface for subtype working with handheld hardware allowing connecting and disconnecting physical devices
   //
   // while there is only one status handheld broadcasts (and hence need for a disconnect) we structure this to support
   // multiple physical devices
   public interface IHandheldConnectDisconnect
   {
      void ConfigureDevice(String portStr, bool bIsSerial);
      bool GetIsLastConnectPortSerial();
      string GetLastConnectedPort(bool bIsSerial);
      void Disconnect();
   }

   // interface supporting detailed device status and available features
   public interface IHandheldConnectionStatus
   {
      bool IsDeviceConnected { get; }
      bool IsDensityOnlyDevice { get; }
   }

   // interface supporting adding and removing listeners to handheld messages
   public interface IHandheldDeviceEventListener
   {
      void AddHandheldListener(HandheldDelegate del);
      void RemoveHandheldListener(HandheldDelegate del);
      void AddAllStoredListeners();
      void RemoveAllDeviceListeners();
   }

   // interface supporting calibration of a device
   public interface IHandheldCalibrate
   {
      bool CalibrationSupported { get; }
      void CalibrateDevice();
   }

   //
   // IHandheldDeviceManager interface
   //
   public interface IHandheldDeviceManager : IHandheldConnectDisconnect, IHandheldConnectionStatus, IHandheldDeviceEventListener, IHandheldCalibrate
   {
      bool IsVirtualMode();

      // serial plus handheld measurement processor debounce optimization requires knowledge of more event info
      // than is available from a general IHandheldDevice model, so adding broadcast of full call here
      void BroadcastBytes(Byte[] reflBytes, Byte[] polarizedReflBytes, Byte[] d65ReflBytes);
      void SetMeasureD65FilterRefls(bool bMeasureD65Values);
      void SetInstrumentOptions(IInstrumentOptions instrumentOptions);

      void Initialize();
      void RemoveDevice();
      void AutoConfigureDevice();

      void StoreLastConnectedPort(String strPort, Boolean bIsSerial);

      bool IsHandheldEnabled();

      bool IsHandheldSpectroEye { get; set; }

      // notification support

      bool HandheldMeasurementStartNotificationSupported { get; }

      void AddHandheldMeasurementStartListener(GenericEventHandler handler);
      void RemoveHandheldMeasurementStartListener(GenericEventHandler handler);
      void RemoveAllHandheldMeasurementStartListeners();
      void BroadcastHandheldMeasurementStart();
      void AddAllStoredMeasurementStartListeners();
   }
}
