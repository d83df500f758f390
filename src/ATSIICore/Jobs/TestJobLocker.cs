/// <filetype>Source File</filetype>
using System;
using System.IO;
using System.Xml.Serialization;
using NUnit.Framework;
using GenericGUI;
using Rhino.Mocks;
using AlraLio.Utility.Rhino;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Tests JobLocker.
    /// </summary>
    [TestFixture]
    public class TestJobLocker : MockTestClass
    {
        private JobLocker target;
        private ShowerWaitDialog shower;
        private IJobDataSource jobDataSource;
        private IJobInfo job;

        #region SetupImpl
        /// <summary>
        /// Creates strict Rhino mocks, so each test fails on any call to the data source or shower
        /// it did not record first; the target gets both mocks, while the job mock is only passed
        /// to Lock.
        /// </summary>
        protected override void SetupImpl()
        {
            jobDataSource = Mocks.CreateMock<IJobDataSource>();
            shower = Mocks.CreateMock<ShowerWaitDialog>();
            target = new JobLocker( jobDataSource, shower );
            job = Mocks.CreateMock<IJobInfo>();

        }
        #endregion
        
		#region Lock
        [Test]
        public void test_Lock()
        {
            // Recording step: expects Lock to call LockJob once with this same job.
            jobDataSource.LockJob( (IJobInfoDB)job );

            ReplayAndVerify( delegate
            {
                IJobLock jobLock = target.Lock( (IJobInfoDB)job );
                // Compares the exact runtime type, so a subclass of JobLock would not pass.
                Assert.AreEqual( typeof( JobLock ), jobLock.GetType() );
            } );
        }
        #endregion

        #region Lock_failed
        [Test]
        public void test_Lock_failed()
        {
			Exception ex = new Exception();

            jobDataSource.LockJob( (IJobInfoDB)job );
			// Makes the recorded LockJob throw; the test then expects Lock to hand that same
			// exception instance to PopupErrorMessageBox and return a JobNotLocked instead of
			// rethrowing.
			LastCall.Throw( ex );
            shower.PopupErrorMessageBox(ex);

            ReplayAndVerify( delegate
            {
                IJobLock jobLock = target.Lock( (IJobInfoDB)job );
                Assert.AreEqual( typeof( JobNotLocked ), jobLock.GetType() );
            } );
        }
        #endregion

		#region Lock_withOption_dontLock
        [Test]
        public void test_Lock_withOption_dontLock()
        {

            // Nothing is recorded, so with strict mocks any LockJob call when the flag is false
            // would fail the test.
            ReplayAndVerify( delegate
            {
                IJobLock jobLock = target.Lock( (IJobInfoDB)job, false );
                Assert.AreEqual( typeof( JobNotLocked ), jobLock.GetType() );
            } );
        }
        #endregion

		#region Lock_withOption_lock
        [Test]
        public void test_Lock_withOption_lock()
        {
            jobDataSource.LockJob( (IJobInfoDB)job );

            ReplayAndVerify( delegate
            {
                IJobLock jobLock = target.Lock( (IJobInfoDB)job, true );
                Assert.AreEqual( typeof( JobLock ), jobLock.GetType() );
            } );
        }
        #endregion
    }
}
