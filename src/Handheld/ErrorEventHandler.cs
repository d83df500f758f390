using System;

#if TEST_DLL
using NMock2;
#elif NMock
using NMock2;
#else
using Rhino.Mocks;
#endif

namespace Handheld
{
   public delegate void ErrorEventHandler(Exception ex);
}
