using System;
using System.Windows.Forms;

using ATSIICore;
using ATSIICore.Util;

using AlraLio.UI.Scalable.Form;

#if TEST_DLL
using NMock2;
#elif NMock
using NMock2;
#else
using Rhino.Mocks;
#endif

namespace Handheld
{
   public interface IHandheldEventHelper
   {
      void ConfigureHandheldListener(Boolean bD65ReflMeasurementRequired, HandheldDelegate handheldListener, IWin32Window handheldStartMessageParentDialog, IKeyCallThrough keyCallThrough, InstrumentOptions instrumentOptions, ATS2IniFile ats2INIFile);
      void RemoveHandheldListener(HandheldDelegate  handheldDelegate);
   }
}
