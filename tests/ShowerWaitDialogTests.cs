using System;
using System.Threading;
using GenericGUI;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// The wait dialog that the handheld connection, calibration and spot measurement run their
    /// long tasks behind: it returns once the task is done, and a task's failure reaches the
    /// caller, which the connection presenter relies on to keep its dialog open.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ShowerWaitDialogTests
    {
        private class Task : ILongTask
        {
            public object Argument;
            public int ThreadId;

            public void DoTask(object argument)
            {
                Thread.Sleep(200);
                ThreadId = Thread.CurrentThread.ManagedThreadId;
                Argument = argument;
                if ("fail".Equals(argument))
                {
                    throw new InvalidOperationException("port busy");
                }
            }
        }

        [Test]
        public void TaskRunsOffTheCallersThreadAndItsFailureReachesTheCaller()
        {
            ShowerWaitDialog shower = new ShowerWaitDialog();
            Task task = new Task();

            shower.ShowWaitDialog(task, "ok", "Connecting");
            Assert.AreEqual("ok", task.Argument);
            Assert.AreNotEqual(Thread.CurrentThread.ManagedThreadId, task.ThreadId);

            InvalidOperationException ex = Assert.Throws<InvalidOperationException>(() => shower.ShowWaitDialog(task, "fail", "Connecting"));
            Assert.AreEqual("port busy", ex.Message);
        }
    }
}
