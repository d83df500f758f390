namespace ATSIICore.Util
{
   /// <summary>
   /// Instrument and handheld settings that client applications read and write in their own way.
   /// </summary>
   public interface IInstrumentOptions
   {
      // Interface for client applications which can get/set an instrument name in a particular way
      string GetInstrumentName();
      void SetInstrumentName(string name);

      // Interface for client applications which can get/set an instrument port in a particular way
      string GetInstrumentPort();
      /// <summary>
      /// The setters take an int port number while the getters return a string or a uint, so a
      /// value read back need not match the form it was set in.
      /// </summary>
      void SetInstrumentPort(int number);

      // Interface for client applications which can get/set a Capricorn name
      string GetCapricornName();
      /// <summary>
      /// The setter name differs from GetCapricornName, so search for both when renaming.
      /// </summary>
      void SetCapricornInstrumentName(string name);

      // Interface for client applications which can get/set a Capricorn port in a particular way
      uint GetCapricornPort();
      void SetCapricornPort(int number);

      // Interface for client applications which can get/set a Cal space in a particular way
      ECalSpaceType GetCalSpaceStandardType();
      void SetCalSpaceStandardType(ECalSpaceType calSpaceType);

      // Interface for client applications type in a particular way
      double GetSolidBarScanSpeedMMPerS();
      double GetSolidBarSampleRateSamplePerMS();

      void SetHandheldPort(string port);

      void SetIsHandheldThroughPCSerial(bool value);

      bool GetIsHandheldEnabled();

      string GetHandheldPort();

      bool GetIsHandheldThroughPCSerial();

      /// <summary>
      /// Tells whether the handheld is a SpectroEye.
      /// </summary>
      bool GetIsHandheldSpectroEye();
      void SetIsHandheldSpectroEye(bool value);

      string GetForceAlignment();
      void SetForceAlignment(string value);
    }
}
