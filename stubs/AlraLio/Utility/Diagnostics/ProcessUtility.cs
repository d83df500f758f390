// Stand-in for the maker's process helper (AlraLio.Utility.Diagnostics.ProcessUtility): brings a
// running process's main window to the front through user32's SetForegroundWindow. Off Windows
// there is no such call and the process is left as it is.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace AlraLio.Utility.Diagnostics
{
    public class ProcessUtility
    {
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        public void SetForegroundWindow(Process process)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            process.Refresh();
            if (process.MainWindowHandle != IntPtr.Zero)
            {
                NativeSetForegroundWindow(process.MainWindowHandle);
            }
        }
    }
}
