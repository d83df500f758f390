// Stand-in for the maker's threading library AlraLio.Threading, which can't be had; written from
// this project's calls.
using System.Threading;

namespace AlraLio.Threading
{
    /// <summary>
    /// Starts named background threads, so they don't keep the program alive when it closes.
    /// </summary>
    public static class ThreadUtility
    {
        public static Thread CreateAndStartThread(ThreadStart start, string name)
        {
            return CreateAndStartThread(start, name, ThreadPriority.Normal);
        }

        public static Thread CreateAndStartThread(ThreadStart start, string name, ThreadPriority priority)
        {
            Thread thread = new Thread(start);
            thread.Name = name;
            thread.Priority = priority;
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }
    }
}
