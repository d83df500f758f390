using System;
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
   public enum ActualFilterType
   {
      NONE, D65, POLARIZED, INVALID
   }

   //
   // IHandheldDevice interface
   //
   public interface IHandheldDevice : IDisposable
   {
      string GetPort();

      void SetMeasureD65FilterRefls(bool bMeasureD65Values);

      void Disconnect();

      void AddHandheldListener(HandheldDelegate del);

      void RemoveHandheldListener(HandheldDelegate del);

      void RemoveAllListeners();

      // Broadcast Measurement Event
      // 
      // NOTE: Refls can come back NULL, if there's a read error
      //
      void BroadcastBytes(Byte[] reflBytes, Byte[] polarizedReflBytes, Byte[] d65ReflBytes);

      // calibration support
      bool CalibrationSupported { get; }
      void Calibrate();

      // notification support
      bool HandheldMeasurementStartNotificationSupported { get; }

      void AddHandheldMeasurementStartListener(GenericEventHandler handler);
      void RemoveHandheldMeasurementStartListener(GenericEventHandler handler);
      void RemoveAllHandheldMeasurementStartListeners();
      void BroadcastHandheldMeasurementStart();
   }
}
