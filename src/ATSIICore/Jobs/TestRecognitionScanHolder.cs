using NUnit.Framework;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Test for the class RecognitionScanHolder
    /// </summary>
    [TestFixture]
    public class TestRecognitionScanHolder
    {
        /// <summary>
        /// The class under test
        /// </summary>
        private RecognitionScanHolder instance;

        /// <summary>
        /// Setup
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            // A fresh holder per test keeps the default values independent between tests.
            this.instance = new RecognitionScanHolder();
        }

        /// <summary>
        /// Test for the constructor
        /// </summary>
        [Test]
        public void test_constructor()
        {
            // default value of Scan ID must be 4 billion
            Assert.AreEqual(uint.MaxValue, this.instance.LockPatchIndex);

            // default value for x position has to be negative
            Assert.AreEqual(-1.0, this.instance.LockPatchXPosition);

            // default value of sheet number must be max integer
            Assert.AreEqual(int.MaxValue, this.instance.RecognitionScanSheetNumber);

            // default alignment is auto
            Assert.AreEqual(ColorBar.EAlignment.AutoAlignment, this.instance.Alignment);
        }   

        /// <summary>
        /// Test for the function IsRecognitionSet
        /// </summary>
        [Test]
        public void test_isRecognitionSetNotYet()
        {
            // No element is set, sheetID, pos or alignment
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Test for the function IsRecognitionSet
        /// </summary>
        [Test]
        public void test_isRecognitionSetOnlyIndex()
        {
            // Setting the lock patch index alone never completes recognition.
            this.instance.SetLockPatchIndex(4);

            // Has to be false, because the transfer is not complete
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }


        /// <summary>
        /// Test for the function IsRecognitionSet
        /// </summary>
        [Test]
        public void test_isRecognitionSetOnlyPos()
        {
            // Setting the position alone never completes recognition.
            this.instance.SetLockPatchXPosition(43.32);
            
            // Has to be false, because the transfer is not complete
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Test for the function IsRecognitionSet
        /// </summary>
        [Test]
        public void test_isRecognitionSetOnlyAlignment()
        {
            // Setting the alignment alone never completes recognition.
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.LeftAlignment);
            
            // Has to be false, because the transfer is not complete
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Test for the function IsRecognitionSet
        /// </summary>
        [Test]
        public void test_isRecognitionSetIndexPosButNotSheetID()
        {
            // Index, position and alignment together are still not enough until a sheet has been
            // scanned.
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(23.23);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.RightAlignment);

            // Has to be false, because the transfer is not complete
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Test the IsRecognitionSet method
        /// Check, whether a positive or negative decision is made
        /// </summary>
        [Test]
        public void test_isLockPatchSetYes()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(56.32);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.RightAlignment);
            // Once the three values are set, scanning any sheet makes recognition complete.
            this.instance.OnSheetScanned(4568);

            Assert.IsTrue(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Tests the method OnSheetScanned
        /// all parameters are set
        /// </summary>
        [Test]
        public void test_OnSheetScannedLockPatchInfoSet()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(56.32);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.RightAlignment);
            // The scanned sheet number becomes the recognition sheet number.
            this.instance.OnSheetScanned(45);
            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.RightAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
        }

        /// <summary>
        /// Tests the method OnSheetScanned
        /// parameter recognitionLockPatchXPosition missing for 
        /// Recognition LockPatch Transfer
        /// </summary>
        [Test]
        public void test_OnSheetScannedNoLockPatchPosSet()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.RightAlignment);
            // The sheet number is stored even when recognition stays incomplete, here because the
            // position is missing.
            this.instance.OnSheetScanned(45);
            Assert.IsFalse(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(-1.0, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.RightAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
        }
        
        /// <summary>
        /// Tests the method OnSheetScanned
        /// parameter recognitionLockPatchIndex missing for 
        /// Recognition LockPatch Transfer
        /// </summary>
        [Test]
        public void test_OnSheetScannedNoLockPatchIndexSet()
        {
            // The index stays at uint.MaxValue, its unset value, so recognition stays incomplete.
            this.instance.SetLockPatchXPosition(34.23);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.RightAlignment);
            this.instance.OnSheetScanned(45);
            Assert.IsFalse(this.instance.IsRecognitionSet());
            Assert.AreEqual(uint.MaxValue, this.instance.LockPatchIndex);
            Assert.AreEqual(34.23, this.instance.LockPatchXPosition);            
            Assert.AreEqual(ColorBar.EAlignment.RightAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
        }

        /// <summary>
        /// Checks if the variables are properly handled
        /// </summary>
        [Test]
        public void test_OnSheetScannedNoAlignmentSet()
        {
            // An alignment left at AutoAlignment counts as unset, so recognition stays incomplete
            // even with index and position present.
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(34.23);
            this.instance.OnSheetScanned(45);
            Assert.IsFalse(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(34.23, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.AutoAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
        }

        /// <summary>
        /// Check if everything works properly if the RecognitionSheetID is already
        /// set
        /// </summary>
        [Test]
        public void test_OnSheetScannedRecognitionSheetIDAlreadySet()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(56.32);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.LeftAlignment);
            this.instance.OnSheetScanned(45);

            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);

            // After a recognition sheet is recorded, later scans do not replace it: it stays 45,
            // not 46.
            this.instance.OnSheetScanned(46);
            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
        }

        /// <summary>
        /// Test the function OnSheetDeleted
        /// </summary>
        [Test]
        public void test_OnSheetDeletedNoRecognitionScanSet()
        {
            // With nothing else set, a scan alone never completes recognition, and deleting that
            // sheet changes nothing.
            this.instance.OnSheetScanned(45);
            Assert.IsFalse(this.instance.IsRecognitionSet());
            this.instance.OnSheetDeleted(45);
            Assert.IsFalse(this.instance.IsRecognitionSet());
        }

        /// <summary>
        /// Test the function OnSheetDeleted
        /// if the element to delete IS NOT the scan that is taken as 
        /// transfer scan
        /// </summary>
        [Test]
        public void test_OnSheetDeletedNotTheRecognitionScan()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(56.32);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.LeftAlignment);
            this.instance.OnSheetScanned(45);

            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
            // Deleting a sheet numbered above the recognition sheet leaves its number unchanged.
            this.instance.OnSheetDeleted(46);

            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(45, this.instance.RecognitionScanSheetNumber);
            // Deleting a lower-numbered sheet shifts the recognition sheet down by one. For
            // example, 45 becomes 44, and a second deletion of 13 makes it 43.
            this.instance.OnSheetDeleted(13);

            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(44, this.instance.RecognitionScanSheetNumber);
            this.instance.OnSheetDeleted(13);

            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.LeftAlignment, this.instance.Alignment);
            Assert.AreEqual(43, this.instance.RecognitionScanSheetNumber);
        }

        /// <summary>
        /// Test the function OnSheetDeleted
        /// if the element to delete IS the scan that is taken as 
        /// transfer scan
        /// </summary>
        [Test]
        public void test_OnSheetDeletedIsRecognitionScan()
        {
            this.instance.SetLockPatchIndex(3);
            this.instance.SetLockPatchXPosition(56.32);
            this.instance.SetColorbarAlignment(ColorBar.EAlignment.CenterAlignment);
            this.instance.OnSheetScanned(20);

            // check everything is set
            Assert.IsTrue(this.instance.IsRecognitionSet());
            Assert.AreEqual(3, this.instance.LockPatchIndex);
            Assert.AreEqual(56.32, this.instance.LockPatchXPosition);
            Assert.AreEqual(ColorBar.EAlignment.CenterAlignment, this.instance.Alignment);
            Assert.AreEqual(20, this.instance.RecognitionScanSheetNumber);

            // Deleting the recognition sheet itself resets the index, position and sheet number to
            // their unset values.
            this.instance.OnSheetDeleted(20);
            
            Assert.IsFalse(this.instance.IsRecognitionSet());
            Assert.AreEqual(uint.MaxValue, this.instance.LockPatchIndex);
            Assert.AreEqual(-1.0, this.instance.LockPatchXPosition);            
            Assert.AreEqual(int.MaxValue, this.instance.RecognitionScanSheetNumber);
        }
    }
}
