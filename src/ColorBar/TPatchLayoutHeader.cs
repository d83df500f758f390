/*
 * Pack = 1 keeps the four fields in declared order with no padding, 16 bytes in all, since the
 * enum is int-sized.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace ColorBar
{
   [StructLayout(LayoutKind.Sequential, Pack = 1)]
   [Serializable()]
   public struct TPatchLayoutHeader
   {
      public Int32 Size;

      public UInt32 NumberPatches;

      public UInt32 OrientationAngle;

      public EColorbarType ColorbarType;
   }
}
