// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace AlraLio.Utility
{
    /// <summary>
    /// Runs a method on the thread that created a control: directly when already there, otherwise
    /// through Invoke, which waits for it to finish.
    /// </summary>
    public static class SynchronizedInvokeHelper
    {
        public static void ExecuteOnCreateThread(ISynchronizeInvoke syncInvoke, MethodInvoker method)
        {
            if (syncInvoke != null && syncInvoke.InvokeRequired)
            {
                syncInvoke.Invoke(method, null);
            }
            else
            {
                method();
            }
        }
    }
}
