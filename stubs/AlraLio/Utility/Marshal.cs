// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;
using System.Runtime.InteropServices;

namespace AlraLio.Utility
{
    /// <summary>
    /// A structure to and from the bytes of its marshalled layout, as instruments send them.
    /// </summary>
    public static class Marshal
    {
        public static byte[] RawSerializeEx(object anything)
        {
            int rawSize = System.Runtime.InteropServices.Marshal.SizeOf(anything);
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(rawSize);
            try
            {
                System.Runtime.InteropServices.Marshal.StructureToPtr(anything, buffer, false);
                byte[] rawData = new byte[rawSize];
                System.Runtime.InteropServices.Marshal.Copy(buffer, rawData, 0, rawSize);
                return rawData;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Throws ArgumentException when the bytes are fewer than the structure needs.
        /// </summary>
        public static object RawDeserializeEx(byte[] rawData, Type anyType)
        {
            int rawSize = System.Runtime.InteropServices.Marshal.SizeOf(anyType);
            if (rawData == null || rawSize > rawData.Length)
            {
                throw new ArgumentException(String.Format("{0} needs {1} bytes.", anyType.Name, rawSize));
            }
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(rawSize);
            try
            {
                System.Runtime.InteropServices.Marshal.Copy(rawData, 0, buffer, rawSize);
                return System.Runtime.InteropServices.Marshal.PtrToStructure(buffer, anyType);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
