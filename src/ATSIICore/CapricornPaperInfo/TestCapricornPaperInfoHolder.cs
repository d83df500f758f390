/*
 * NUnit tests for CapricornPaperInfoHolder, which holds at most one TCapricornPaperInfo. A holder
 * built with no argument reports no paper info. Supplying info through the constructor or through
 * SetPaperInfo makes HasPaperInfo true, and PaperInfo then returns an equal value. Equals compares
 * what the two holders hold, not only whether each holds something.
 */
using System;
using NUnit.Framework;
using AlraLio.Utility;
using ATSIICore;


namespace ATSIICore.CapricornPaperInfo
{
	[TestFixture]
	public class TestCapricornPaperInfoHolder
	{
        
	    [Test]
		public void test_defaultConstructor()
		{
			CapricornPaperInfoHolder container = new CapricornPaperInfoHolder();
			Assert.IsFalse(container.HasPaperInfo());
		}
		
	    [Test]
		public void test_constructorWithPaperInfo()
		{
			CapricornPaperInfoHolder container;
			
            TCapricornPaperInfo paperInfo = new TCapricornPaperInfo();

            container = new CapricornPaperInfoHolder(paperInfo);
			Assert.IsTrue(container.HasPaperInfo());
			// AreEqual passes if the holder keeps this instance or a copy equal to it.
			Assert.AreEqual(paperInfo, container.PaperInfo);
		}
		
	    [Test]
		public void test_setPaperInfo()
		{
			CapricornPaperInfoHolder container = new CapricornPaperInfoHolder();
			Assert.IsFalse(container.HasPaperInfo());

            TCapricornPaperInfo paperInfo = new TCapricornPaperInfo();

			container.SetPaperInfo(paperInfo);
			Assert.IsTrue(container.HasPaperInfo());
			Assert.AreEqual(paperInfo, container.PaperInfo);
		}
		
	    [Test]
		public void test_equals()
		{
			CapricornPaperInfoHolder container = new CapricornPaperInfoHolder();
			CapricornPaperInfoHolder secondContainer = new CapricornPaperInfoHolder();

			// Two empty holders are expected to be equal.
			Assert.IsTrue(container.Equals(secondContainer));
            container.SetPaperInfo(new TCapricornPaperInfo()); //All content is equal to default
			// Holding default-valued info still differs from holding nothing, so presence is part
			// of equality.
			Assert.IsFalse(container.Equals(secondContainer));
			secondContainer.SetPaperInfo(new TCapricornPaperInfo()); //All content is equal to default
			Assert.IsTrue(container.Equals(secondContainer));
	        // Changing a single field breaks equality again, so Equals is expected to compare the
	        // contents of the paper info.
	        container.SetPaperInfo(new TCapricornPaperInfo { PaperWidebandGreenLEDData = 9.99 });
			Assert.IsFalse(container.Equals(secondContainer));
		}
	}
}
