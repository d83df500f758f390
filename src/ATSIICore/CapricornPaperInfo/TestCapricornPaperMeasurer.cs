/*
 * Tests for CapricornPaperMeasurer.MeasureCapricornPaper. The expected path takes the MeasurePaper
 * command bytes from the command factory and sends them through ICapricornIO.SendAndReceive with
 * the arguments 1272 and 20000. The error checker is then asked about the result. When the checker
 * reports no error, Response is read and parsed into a TCapricornPaperMeasurement. The success
 * test builds the response by serializing a sample measurement with Marshal.RawSerializeEx, so a
 * correct parse reproduces an equal value. Both failure tests expect an exception carrying the
 * same parse-failure message.
 */
using System;
using NUnit.Framework;
using Rhino.Mocks;
using AlraLio.Utility;
using AlraLio.Utility.Rhino;
using ATSIICore.Measurement.Capricorn;

namespace ATSIICore.CapricornPaperInfo
{
    [TestFixture]
	public class TestCapricornPaperMeasurer: MockTestClass
	{
        CapricornPaperMeasurer instance;
        ICapricornCommandFactory capricornCommandFactoryMock;
        ICapricornIO capricornIOMock;
        IErrorChecker errorCheckerMock;
        SendResult sendResultMock;
        SimpleResultError errorResultMock;
        TCapricornPaperMeasurement samplePaperMeasurement;


		protected override void SetupImpl()
		{
            capricornCommandFactoryMock = CreateMock<ICapricornCommandFactory>();
            capricornIOMock = CreateMock<ICapricornIO>();
            errorCheckerMock = CreateMock<IErrorChecker>();
            sendResultMock = CreateMock<SendResult>();
            errorResultMock = CreateMock<SimpleResultError>();

            // Sample paper info has arrays of 31, 13, 16 and 16 entries plus three scalars; the
            // last two arrays differ only in their final entry.
            TCapricornPaperInfo paperInfo = new TCapricornPaperInfo(
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 },
                new double[] { 13, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 },
                1, 2, 3,
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 },
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 17 }
                );
			samplePaperMeasurement = new TCapricornPaperMeasurement();
			samplePaperMeasurement.DensityPolarized = new AlraLio.ColorEnumerations.ColorStructs.DENSITYSTRUCT(1, 2, 3, 4, 5, 6, 7, 8, 9);
			samplePaperMeasurement.DensityUVIncluded = new AlraLio.ColorEnumerations.ColorStructs.DENSITYSTRUCT(1.1, 2.2, 3.3, 4.4, 5.5, 6.6, 7.7, 8.8, 9.9);
            samplePaperMeasurement.PaperInfo = paperInfo;
			// Both reflectance arrays get 31 zero entries, the same length as the first paper info
			// array.
			samplePaperMeasurement.PaperPolarizedRefls = new double[31];
			samplePaperMeasurement.PaperUVIncludedRefls = new double[31];

			StoreConstructor(delegate() {
                instance = new CapricornPaperMeasurer(capricornCommandFactoryMock, capricornIOMock, errorCheckerMock);
            });
		}

        [Test]
        public void test_constructor()
        {
            ReplayAndVerify(delegate() {
            });
        }

        [Test]
        public void test_performMeasurePaperSuccess()
        {
            // An empty command is enough; the same array is then the expected SendAndReceive
            // argument, so the measurer must send what the factory returns.
            byte[] measurePaperCommand = new byte[0];
            Expect.Call(capricornCommandFactoryMock.MeasurePaper).Return(measurePaperCommand);
            // The literal arguments 1272 and 20000 are part of the expectation; changing either
            // value in the measurer breaks these tests.
            Expect.Call(capricornIOMock.SendAndReceive(measurePaperCommand, 1272, 20000)).Return(sendResultMock);
            Expect.Call(errorCheckerMock.HasError(sendResultMock)).Return(false);

            // The response is the sample serialized with RawSerializeEx, so this test checks that
            // the measurer's parsing is the inverse of that serialization.
            byte[] measurePaperResponse = Marshal.RawSerializeEx(samplePaperMeasurement);

            Expect.Call(sendResultMock.Response).Return(measurePaperResponse);

            ReplayAndVerify(delegate() {
                TCapricornPaperMeasurement actual = instance.MeasureCapricornPaper();
                Assert.AreEqual(samplePaperMeasurement, actual);
            });
        }

        [Test]
        public void test_performMeasurePaperErrorIO()
        {
            byte[] measurePaperCommand = new byte[0];
            Expect.Call(capricornCommandFactoryMock.MeasurePaper).Return(measurePaperCommand);
            Expect.Call(capricornIOMock.SendAndReceive(measurePaperCommand, 1272, 20000)).Return(sendResultMock);
            Expect.Call(errorCheckerMock.HasError(sendResultMock)).Return(true);
            Expect.Call(errorCheckerMock.GetError(sendResultMock)).Return(errorResultMock);
            // The error checker's result and its message are expected to be read, yet the caught
            // message asserted below is the parse-failure text, not this one.
            Expect.Call(errorResultMock.Message).Return("Kaboom!");

            ReplayAndVerify(delegate() {
                try
                {
                    instance.MeasureCapricornPaper();
                }
                catch (Exception e)
                {
                    Assert.AreEqual("Failed to parse paper measurement response.", e.Message);
                }
            });
        }

        [Test]
        public void test_performMeasurePaperErrorParse()
        {
            byte[] measurePaperCommand = new byte[0];
            Expect.Call(capricornCommandFactoryMock.MeasurePaper).Return(measurePaperCommand);
            Expect.Call(capricornIOMock.SendAndReceive(measurePaperCommand, 1272, 20000)).Return(sendResultMock);
            Expect.Call(errorCheckerMock.HasError(sendResultMock)).Return(false);
            // Four bytes is shorter than a serialized measurement, so parsing this response is
            // expected to fail.
            Expect.Call(sendResultMock.Response).Return(new byte[] { 1, 2, 3, 4 });

            ReplayAndVerify(delegate() {
                try
                {
                    instance.MeasureCapricornPaper();
                }
                catch (Exception e)
                {
                    Assert.AreEqual("Failed to parse paper measurement response.", e.Message);
                }
            });
        }
    }
}
