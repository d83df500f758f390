/*
 * NUnit tests drive CapricornConnectionCreator through mocks of its connection wrapper, error
 * broadcaster, command factory, error checker, instrument options and configuration settings. Each
 * test scripts every command the creator must build, send and check. EstablishConnection and
 * Reconnect run a handshake that queries OEM type, optics type, instrument type, the "ST" status
 * and track length. The replies are chosen either to reach acceptance or to reach one of the
 * refusal messages. Other tests cover Dispose, Disconnect, CreateConnection, IsConnected,
 * IsDeviceConnected and GetEthernetPort. SetUp builds fresh mocks and a fresh target for every
 * test, and TearDown checks that the scripted calls on five of the mocks all happened.
 */
using System.Windows.Forms;
using NMock;
using NUnit.Framework;
using AlraLio.XdsIII;
using ATSIICore.Errors;
using System.Runtime.Serialization.Formatters.Soap;
using ATSIICore.Exceptions;

namespace ATSIICore.Measurement.Capricorn
{
    /// <summary>
    /// Each test records expectations on the mocks, calls one member of m_target, then asserts on a
    /// return value, a property or the exception thrown. The mocks feed m_target canned replies, so
    /// every outcome here comes from the scripted SendResult texts and the HasError answers.
    /// </summary>
    [TestFixture]
    public class CapricornConnectionCreatorTest
    {
        #region Private Variables

        /// <summary>
        /// Rebuilt in SetUp around the current mock instances, so state that one test leaves in it,
        /// such as IsDensityOnlyDevice or InstrumentOpticsType, never carries into the next test.
        /// </summary>
        private CapricornConnectionCreator m_target = null;

        /// <summary>
        /// Stands in for the instrument link. Its Connect, SendAndReceive, Disconnect, IsConnected,
        /// ReconnectConnection, CreateConnection and Dispose expectations script everything the
        /// target receives back from the instrument.
        /// </summary>
        private DynamicMock m_connectionMock = null;
        /// <summary>
        /// Hands out the byte buffer for each command. Every factory expectation is paired with a
        /// SendAndReceive expectation on that same buffer, so the target must send exactly the
        /// bytes the factory returned.
        /// </summary>
        private DynamicMock m_commandFactoryMock = null;
        /// <summary>
        /// Judges each reply. HasError answering false lets the handshake go on, and answering true
        /// makes it disconnect and throw. The dispose path calls GetError instead, and its null or
        /// non-null answer is scripted per test.
        /// </summary>
        private DynamicMock m_simpleResultErrorCheckerMock = null;
        /// <summary>
        /// Its mock instance is only ever handed out as the error object GetError returns in
        /// ExpectDisposeConnection. No expectation is recorded on it, so its Verify in TearDown has
        /// nothing to check.
        /// </summary>
        private DynamicMock m_errorResultMock = null;

        /// <summary>
        /// Answers GetCapricornPort, which supplies the port for Reconnect and for GetEthernetPort.
        /// </summary>
        private DynamicMock m_instrumentOptionsMock = null;
        /// <summary>
        /// Answers IsBelreroApplication and IsDensityOnly, the two settings the handshake checks
        /// the instrument's OEM and instrument type replies against.
        /// </summary>
        private DynamicMock m_configurationSettingsMock = null;
        /// <summary>
        /// Expected to receive ClearErrors once at the start of every connection handshake, after
        /// Connect or ReconnectConnection has answered true.
        /// </summary>
        private DynamicMock m_errorBroadcasterMock = null;

        #endregion

        #region Public Test SetUp and TearDown

        /// <summary>
        /// Sets up the unit test.
        /// </summary>
        [SetUp()]
        public void SetUp()
        {
            // The mocks are created before m_target because the constructor takes their
            // MockInstance objects. Expectations recorded later in a test therefore reach the
            // target through those same instances.
            this.m_connectionMock = new DynamicMock(typeof(ICapricornInstrumentConnectionWrapper));
            this.m_errorBroadcasterMock = new DynamicMock(typeof(IErrorBroadcaster)); 
            this.m_commandFactoryMock = new DynamicMock(typeof(ICapricornCommandFactory));
            this.m_simpleResultErrorCheckerMock = new DynamicMock(typeof(IErrorChecker));
            this.m_instrumentOptionsMock = new DynamicMock(typeof(ATSIICore.Util.InstrumentOptions));
            this.m_configurationSettingsMock = new DynamicMock(typeof(IConfigurationSettings));

            // The constructor takes its arguments in this order: connection, error broadcaster,
            // command factory, error checker, instrument options, configuration settings. Each
            // cast turns a MockInstance into the type that position takes.
            this.m_target = new CapricornConnectionCreator(
                (ICapricornInstrumentConnectionWrapper)this.m_connectionMock.MockInstance, 
                (IErrorBroadcaster)this.m_errorBroadcasterMock.MockInstance,
                (ICapricornCommandFactory)this.m_commandFactoryMock.MockInstance,
                (IErrorChecker)this.m_simpleResultErrorCheckerMock.MockInstance,
                (ATSIICore.Util.InstrumentOptions)this.m_instrumentOptionsMock.MockInstance,
                (IConfigurationSettings)this.m_configurationSettingsMock.MockInstance);

            // Created after the target because it is not a constructor argument; it exists only so
            // GetError can return a non-null error.
            this.m_errorResultMock = new DynamicMock(typeof(SimpleResultError));
        }

        /// <summary>
        /// Tears down the unit test.
        /// </summary>
        [TearDown()]
        public void TearDown()
        {
            // Verify fails the test if any recorded expectation on that mock went unused. The
            // instrument options and configuration settings mocks are not verified here, so an
            // unused GetCapricornPort, IsBelreroApplication or IsDensityOnly expectation would not
            // fail a test.
            this.m_connectionMock.Verify();
            this.m_errorBroadcasterMock.Verify();
            this.m_commandFactoryMock.Verify();
            this.m_simpleResultErrorCheckerMock.Verify();
            this.m_errorResultMock.Verify();
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Scripts the shutdown the target runs while connected: IsConnected answers true, the
        /// DisableInstrumentEvents buffer goes out through SendAndReceive, and GetError receives
        /// the reply. It matches SetupDisposeInstrument(true) except that GetError yields the error
        /// mock instead of null, so tests using it show that Dispose and Disconnect go on even when
        /// that step reports an error.
        /// </summary>
        private void ExpectDisposeConnection()
        {
            this.m_connectionMock.ExpectAndReturn("IsConnected", true);
            // The one-byte buffer links the DisableInstrumentEvents result to the SendAndReceive
            // expectation below through its value.
            byte[] byteBuffer = { 0x01 };
            SendResult result = new SendResult(true, 0, "result");
            this.m_commandFactoryMock.ExpectAndReturn("DisableInstrumentEvents", byteBuffer);
            // A byte[] is not an object[], so the buffer becomes the single element of the params
            // array. The events-off send is therefore expected with one argument, unlike the
            // handshake sends, which also carry 1024 and 2000u.
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", result, byteBuffer);
            
            // GetError is expected with the same SendResult instance that the send returned, so
            // the target must pass the reply unchanged to the checker.
            m_simpleResultErrorCheckerMock.ExpectAndReturn("GetError", m_errorResultMock.MockInstance, result);
        }

        #endregion
		
		#region EstablishConnection Tests

        /// <summary>
        /// Tests the establish connection creates the correct connection for a desnitometer.
        /// </summary>
        [Test]        
        public void TestEstablishConnectionDensitometer()
        {
            // Every connection sequence in these tests keeps the same order. Connect, then
            // ClearErrors, then Configure, OEM type, the IsBelreroApplication check, optics type,
            // instrument type, the IsDensityOnly check, the "ST" capability query, and track
            // length. Each command is sent with a 1024 receive size and a 2000 ms timeout, and
            // each reply goes through HasError before the next step. Reordering the target's steps
            // breaks every one of these tests.
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            // These three results differ only in their reply strings: "result" for configure, "3"
            // for instrument type, "500.0" for track length. Instrument type "3" together with
            // IsDensityOnly true below is what makes IsDensityOnlyDevice true at the end.
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");

            // Each buffer returned by the factory is the argument that the matching SendAndReceive
            // expectation requires, which ties every reply to the command it answers.
            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };

            // ClearErrors is expected once per handshake, and TearDown's Verify on the broadcaster
            // fails the test if the target skips it.
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            // The u suffix makes 2000 a uint. Expected arguments are compared by value, and a
            // boxed int 2000 is not equal to a boxed uint 2000, so the literal must match the type
            // the target passes.
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            // HasError answering false on the configure reply lets the handshake go on to the OEM
            // query. TestEstablishConnectConfigureFails answers true at this point and gets a
            // disconnect and an exception instead.
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            // An OEM type reply of "1" passes when IsBelreroApplication is false. The same reply
            // with IsBelreroApplication true is refused, in
            // TestEstablishConnectBelreroSoftwareAlraLioDevice.
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            // The application setting is read only after the OEM reply has passed HasError, and
            // the optics query is scripted only for pairings the target accepts.
            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            // Optics reply "2" is accepted. TestEstablishConnectionNonPolOptics shows it is stored
            // as EOpticsType.NON_POLARIZED.
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "2");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            // The instrument type query follows the optics check, so a refused optics reply ends
            // the handshake before this command is built, as the legacy and SuperHead tests
            // script.
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);

            // IsDensityOnly is scripted only in tests whose instrument type reply is "3"; the
            // tests answering "2" record no expectation for it.
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            byte[] capabilitiesCommandBytes = { };
            // The "ST" reply "00000000" lets the handshake go on to track length. In the lamp and
            // read head tests, replies whose leading digit is 1, 2, 3, 4 or 6 stop it instead.
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            // new object[] { "ST" } binds directly as the params array, so
            // CreateGenericCommandBytes is expected with the single string argument "ST".
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            // Wrapping the three arguments in an object[] is the same as listing them one by one,
            // because an object[] binds directly to a params object[] parameter.
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            // Track length is queried last, only after the "ST" reply has passed, and its "500.0"
            // reply completes the accepted handshake with no further sends.
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);
            
            // ExpectNoCall makes any Disconnect call fail the test, so a fully accepted handshake
            // must leave the link open.
            this.m_connectionMock.ExpectNoCall("Disconnect");

            // EstablishConnection returns no value here. Success shows as no exception, every
            // scripted expectation consumed, and the property asserted below.
            this.m_target.EstablishConnection("name");
			
            // IsDensityOnlyDevice reflects the instrument type reply "3", which was accepted
            // because IsDensityOnly answered true.
            Assert.IsTrue(this.m_target.IsDensityOnlyDevice);
        }

        /// <summary>
        /// Tests the establish connection for a densitometer with non-polarized optics.
        /// </summary>
        [Test]
        public void TestEstablishConnectionNonPolOptics()
        {
            // Repeats the accepted densitometer sequence so that the optics type taken from reply
            // "2" can also be asserted.
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");

            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };

            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "2");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);
            
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);
            

            this.m_connectionMock.ExpectNoCall("Disconnect");

            this.m_target.EstablishConnection("name");
			
            Assert.IsTrue(this.m_target.IsDensityOnlyDevice);
            // Optics reply "2" is kept as EOpticsType.NON_POLARIZED in InstrumentOpticsType after
            // EstablishConnection returns.
            Assert.AreEqual(EOpticsType.NON_POLARIZED, this.m_target.InstrumentOpticsType);
        }

        /// <summary>
        /// Tests the establish connection for a densitometer with polarized optics.
        /// </summary>
        [Test]
        public void TestEstablishConnectionPolarizedOptics()
        {
            // Differs from the non-polarized test only in its optics reply, "3" instead of "2".
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");
            
            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };
        
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            // Reply "3" is the optics value used by most of the other accepting tests, so they all
            // run with polarized optics.
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);

            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);
			
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);

            this.m_connectionMock.ExpectNoCall("Disconnect");

            this.m_target.EstablishConnection("name");
			
            Assert.IsTrue(this.m_target.IsDensityOnlyDevice);
            // Optics reply "3" is kept as EOpticsType.POLARIZED.
            Assert.AreEqual(EOpticsType.POLARIZED, this.m_target.InstrumentOpticsType);

        }

        /// <summary>
        /// Tests the EstablishConnection with invalid optics torch (legacy)
        /// </summary>
        [Test]
        public void TestEstablishConnectionLegacyOptics()
        {
            // A refused optics reply ends the handshake right after the optics check. These tests
            // therefore script nothing beyond GetOpticsTypeCommand except Disconnect.
            byte[] configureCommand = { };
            SendResult sendResult = new SendResult(true, 0, "result");
            this.m_connectionMock.ExpectAndReturn("Connect", true); 
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", sendResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, sendResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            // Optics reply "1" is refused, and the error text reports it as [LEGACY].
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);
            
            // Disconnect is expected before the exception, so a refused instrument does not leave
            // the link open.
            this.m_connectionMock.Expect("Disconnect");

            // Assert.Fail throws NUnit's assertion exception, not ExceptionIntelliTraxConnection.
            // The catch below does not take it, so the test fails if EstablishConnection returns
            // normally.
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // ErrorDescription names the optics type in brackets. ErrorDetails carries the
                // same contact message used for the other compatibility refusals.
                Assert.AreEqual("The instrument optics type [LEGACY] is not compatible with this version of the software.", e.ErrorDescription);
                Assert.AreEqual("Contact your closest office or reseller for assistance.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the EstablishConnection with invalid optics torch (SuperHead)
        /// </summary>
        [Test]
        public void TestEstablishConnectionSuperHeadOptics()
        {
            byte[] configureCommand = { };
            SendResult sendResult = new SendResult(true, 0, "result");
            this.m_connectionMock.ExpectAndReturn("Connect", true);
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", sendResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, sendResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            // Optics reply "4" is refused by the same path as reply "1", but it is reported as
            // [BOTH].
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "4");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);

            this.m_connectionMock.Expect("Disconnect");

            try
            {
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // Only the bracketed type differs from the legacy test's description; the details
                // text is identical.
                Assert.AreEqual("The instrument optics type [BOTH] is not compatible with this version of the software.", e.ErrorDescription);
                Assert.AreEqual("Contact your closest office or reseller for assistance.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the establish connection creates the correct connection for a desnitometer only device with spectro software.
        /// </summary>
        [Test]        
        public void TestEstablishConnectionDensitometerSpectroSoftware()
        {
            // Instrument type "3" combined with IsDensityOnly false is refused right after the
            // instrument type check, before the "ST" query.
            this.m_connectionMock.ExpectAndReturn("Connect", true);
            
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);

            // With IsDensityOnly false, the densitometer reply counts as a mismatch. Disconnect is
            // expected, and no capabilities or track length send is scripted.
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", false);
            this.m_connectionMock.Expect("Disconnect");

            // Unlike the optics tests, there is no Assert.Fail here. If EstablishConnection
            // returns, the test requires IsConnected to report false; if it throws, both texts are
            // checked.
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // The description names the instrument type as [DENSITOMETER], and the details
                // report that the software is in spectral mode, which is how IsDensityOnly false
                // shows in the error.
                Assert.AreEqual("Instrument type [DENSITOMETER] does not match software type.", e.ErrorDescription);
                Assert.AreEqual("Software is in Spectral mode and instrument is not a spectrophotometer.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the establish connection creates the correct connection for a spectro device.
        /// </summary>
        [Test]        
        public void TestEstablishConnectionSpectro()
        {
            // Instrument type "2" is accepted with no IsDensityOnly expectation recorded, and the
            // handshake goes straight on to the "ST" query and track length.
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "2");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");

            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };

            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);
            

            this.m_connectionMock.ExpectNoCall("Disconnect");

            this.m_target.EstablishConnection("name");
			
            // IsDensityOnlyDevice stays false for instrument type "2".
            Assert.IsFalse(this.m_target.IsDensityOnlyDevice);
        }

        /// <summary>
        /// Tests the establish connection creates the correct connection for a device with Belrero software.
        /// </summary>
        [Test]        
        public void TestEstablishConnectionBelrero()
        {
            // The Belrero application paired with OEM type "2" is accepted and goes through the
            // full spectro sequence.
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "2");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");

            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };

            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "2");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            // From here on, the expected calls are the same as in TestEstablishConnectionSpectro.
            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", true);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);

            this.m_connectionMock.ExpectNoCall("Disconnect");

            this.m_target.EstablishConnection("name");
			
            // Instrument type "2" again leaves IsDensityOnlyDevice false.
            Assert.IsFalse(this.m_target.IsDensityOnlyDevice);

        }

        /// <summary>
        /// Tests the EstablishConnection with AlraLio software and a third party instrument.
        /// </summary>
        [Test]
        public void TestEstablishConnectionAlraLioSoftwareThirdPartyInstrument()
        {
            // As the test's name says, the OEM reply "2" with IsBelreroApplication false is also
            // accepted. Only OEM "1" together with the Belrero application is refused in these
            // tests.
            this.m_connectionMock.ExpectAndReturn("Connect", true); 
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "2");
            SendResult trackLengthCommandResult = new SendResult(true, 0, "500.0");

            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] trackLengthCommand = { };

            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "2");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", trackLengthCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", trackLengthCommandResult, trackLengthCommand,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, trackLengthCommandResult);
            this.m_connectionMock.ExpectNoCall("Disconnect");

            this.m_target.EstablishConnection("name");
			
            // Accepted like the other tests that answer "2" for instrument type, which leaves
            // IsDensityOnlyDevice false.
            Assert.IsFalse(this.m_target.IsDensityOnlyDevice);
        }
 
        /// <summary>
        /// Tests the EstablishConnection when the lamp was replaced
        /// </summary>
        [Test]
        public void TestEstablishConnectionLampReplaced()
        {
            // The lamp and read head tests follow the accepted densitometer path up to the "ST"
            // query. They differ from one another only in the text of that reply.
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // Reply "10000000" leads to the new-lamp refusal checked below.
            SendResult lampReadHeadResult = new SendResult(true, 0, "10000000");

            byte[] configureCommand = { };
            byte[] oemTypeCommandBytes = { };
            byte[] opticsTypeCommandBytes = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] lampReadHeadResultCommand = { };

            this.m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);
                    
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            // The buffer and reply are named lampReadHead here, but this is the same
            // CreateGenericCommandBytes("ST") query that the accepting tests treat as
            // capabilities.
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", lampReadHeadResultCommand, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", lampReadHeadResult, new object[] { lampReadHeadResultCommand, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, lampReadHeadResult);
            
            // Disconnect is expected and no GetTrackLength is scripted, because the handshake ends
            // once the "ST" reply reports a replacement.
            this.m_connectionMock.Expect("Disconnect");

            
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // The details text directs the user to the Lamp Replacement procedure.
                Assert.AreEqual("Instrument has a new lamp.", e.ErrorDescription);
                Assert.AreEqual("Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Lamp Replacement procedure.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the EstablishConnection when the read head was replaced
        /// </summary>
        [Test]
        public void TestEstablishConnectionHeadReplaced()
        {
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // Reply "20000000" leads to the new-read-head refusal.
            SendResult lampReadHeadResult = new SendResult(true, 0, "20000000");

            byte[] configureCommand = { };
            byte[] oemTypeCommandBytes = { };
            byte[] opticsTypeCommandBytes = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] lampReadHeadResultCommand = { };

            this.m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);
                    
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", lampReadHeadResultCommand, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", lampReadHeadResult, new object[] { lampReadHeadResultCommand, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, lampReadHeadResult);
            
            this.m_connectionMock.Expect("Disconnect");

            
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // The same two read-head texts are expected for replies with leading digit 4, 6
                // and 3 in the tests that follow.
                Assert.AreEqual("Instrument has a new read head.", e.ErrorDescription);
                Assert.AreEqual("Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Read Head Replacement procedure.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the EstablishConnection when the ReadHead replaced two
        /// </summary>
        [Test]
        public void TestEstablishConnectionHead2Replaced()
        {
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // Reply "40000000" gives the same read-head refusal as "20000000".
            SendResult lampReadHeadResult = new SendResult(true, 0, "40000000");

            byte[] configureCommand = { };
            byte[] oemTypeCommandBytes = { };
            byte[] opticsTypeCommandBytes = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] lampReadHeadResultCommand = { };

            this.m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);
                    
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", lampReadHeadResultCommand, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", lampReadHeadResult, new object[] { lampReadHeadResultCommand, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, lampReadHeadResult);
            
            this.m_connectionMock.Expect("Disconnect");

            
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                Assert.AreEqual("Instrument has a new read head.", e.ErrorDescription);
                Assert.AreEqual("Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Read Head Replacement procedure.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the EstablishConnection when the read head was replaced
        /// </summary>
        [Test]
        public void TestEstablishConnectionHeadReplacedBothHeadErrors()
        {
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // Reply "60000000" still gives a single read-head message, with the same texts as
            // "20000000" and "40000000".
            SendResult lampReadHeadResult = new SendResult(true, 0, "60000000");

            byte[] configureCommand = { };
            byte[] oemTypeCommandBytes = { };
            byte[] opticsTypeCommandBytes = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] lampReadHeadResultCommand = { };

            this.m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);
                    
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", lampReadHeadResultCommand, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", lampReadHeadResult, new object[] { lampReadHeadResultCommand, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, lampReadHeadResult);
            
            this.m_connectionMock.Expect("Disconnect");

            
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                Assert.AreEqual("Instrument has a new read head.", e.ErrorDescription);
                Assert.AreEqual("Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Read Head Replacement procedure.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the EstablishConnection when the read head replaced and lamp was replaced
        /// </summary>
        [Test]
        public void TestEstablishConnectionLampAndHeadReplaced()
        {
            this.m_connectionMock.ExpectAndReturn("Connect", true);

            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // With reply "30000000", the expected texts are the read-head ones, not the lamp texts
            // expected for "10000000".
            SendResult lampReadHeadResult = new SendResult(true, 0, "30000000");

            byte[] configureCommand = { };
            byte[] oemTypeCommandBytes = { };
            byte[] opticsTypeCommandBytes = { };
            byte[] instrumentTypeCommandBytes = { };
            byte[] lampReadHeadResultCommand = { };

            this.m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);
                    
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
            
            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);

            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", lampReadHeadResultCommand, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", lampReadHeadResult, new object[] { lampReadHeadResultCommand, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, lampReadHeadResult);
            
            this.m_connectionMock.Expect("Disconnect");

            
            try
            {
                this.m_target.EstablishConnection("name");
                Assert.IsFalse(this.m_target.IsConnected());
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                Assert.AreEqual("Instrument has a new read head.", e.ErrorDescription);
                Assert.AreEqual("Please connect to the instrument using the Instrument Utility application and navigate to the Utilities tab to run the Read Head Replacement procedure.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the establish connection fails.
        /// </summary>
        [Test]		
        public void TestEstablishConnectionFails()
        {
            // Connect answering false must raise ExceptionIntelliTraxConnection. No ClearErrors,
            // command or Disconnect expectation is recorded for this case.
            this.m_connectionMock.ExpectAndReturn("Connect", false);

            try
            {
                // Only the exception type is checked here, not its description or details.
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection)
            {
            }
        }
		
        /// <summary>
        /// Tests the establish connection fails.
        /// </summary>
        [Test]		
        public void TestEstablishConnectConfigureFails()
        {
            this.m_connectionMock.ExpectAndReturn("Connect", true);
					
            SendResult sendResult = new SendResult(true, 0, "result");
            byte[] configureCommand = { };
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", sendResult, configureCommand, 
                1024, 2000u);
            // HasError answering true on the very first reply stops the handshake. Disconnect
            // follows, and no OEM query is scripted.
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", true, sendResult);
            this.m_connectionMock.Expect("Disconnect");

            try
            {
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection)
            {
            }
        }
		
        /// <summary>
        /// Tests the establish connection fails.
        /// </summary>
        [Test]		
        public void TestEstablishConnectBelreroSoftwareAlraLioDevice()
        {
            // The Belrero application with OEM type "1" is refused before the optics query, with
            // the generic "scanning instrument is not compatible" message.
            byte[] configureCommand = { };
            SendResult sendResult = new SendResult(true, 0, "result");
            this.m_connectionMock.ExpectAndReturn("Connect", true);
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", sendResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, sendResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            // The refusal comes right after this setting is read: Disconnect is expected, and no
            // optics query is scripted.
            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", true);

            this.m_connectionMock.Expect("Disconnect");

            try
            {
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection e)
            {
                // This description names no type, unlike the optics refusals. The details text is
                // the shared contact message.
                Assert.AreEqual("The scanning instrument is not compatible with this version of the software.", e.ErrorDescription);
                Assert.AreEqual("Contact your closest office or reseller for assistance.", e.ErrorDetails);
            }
        }

        /// <summary>
        /// Tests the establish connection fails at the instrument type.
        /// </summary>
        [Test]		
        public void TestEstablishConnectGetInstrumentTypeFails()
        {            
            // Get the command objects.
            
            byte[] configureCommand = { };
            byte[] instrumentTypeCommandBytes = { };
            
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            // The text "2" is one the spectro tests accept; here the failure comes from HasError
            // answering true for this reply.
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "2");
            
            this.m_connectionMock.ExpectAndReturn("Connect", true);
            
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            // An error on the instrument type reply ends the handshake with Disconnect, before the
            // IsDensityOnly check or the "ST" query.
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", true, instrumentTypeCommandResult);
            this.m_connectionMock.Expect("Disconnect");

            try
            {
                this.m_target.EstablishConnection("name");
                Assert.Fail("Should have thrown");
            }
            catch (ExceptionIntelliTraxConnection)
            {
            }
        }
		
        /// <summary>
        /// Tests the reconnect to a density only device.
        /// </summary>
        [Test]
        public void TestReconnectDensityOnlyDevice()
        {
            // Reconnect first shuts down the current session. SetupDisposeInstrument(true) scripts
            // IsConnected, the events-off send and a null GetError, and Reconnect must consume all
            // of them alongside the reconnect calls below.
            this.SetupDisposeInstrument(true);
            
            // Get the command objects.
            SendResult getTrackLengthResult = new SendResult(true, 0, "100.0");
            byte[] getTrackLength = { 0x00 };
            byte[] instrumentTypeCommandBytes = { };
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "3");
            
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            byte[] configureCommand = { 0x01 };

            SendResult setTrackLengthResult = new SendResult(true, 0, "result");
            byte[] setTrackLength = { 0x02 };

            // The port comes from GetCapricornPort, not from Reconnect's second argument.
            // Reconnect is called with 4900u, yet ReconnectConnection is expected with "name" and
            // 1234.
            this.m_instrumentOptionsMock.ExpectAndReturn("GetCapricornPort", (uint)1234);
            // When ReconnectConnection answers true, the same handshake EstablishConnection runs
            // starts with ClearErrors. No Connect call is scripted for reconnects.
            this.m_connectionMock.ExpectAndReturn("ReconnectConnection", true, "name", (uint)1234);
            
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsDensityOnly", true);
            
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                               
            // Here the track length reply is "100.0" and a SetTrackLength send follows. The
            // EstablishConnection tests answer "500.0" and script no such send.
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", getTrackLength);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", getTrackLengthResult, getTrackLength,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, getTrackLengthResult);

            this.m_commandFactoryMock.ExpectAndReturn("SetTrackLength", setTrackLength);
            // SetTrackLength is the only send with a 60000 ms timeout; the queries all use 2000
            // ms, one thirtieth as long.
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", setTrackLengthResult, setTrackLength,
                1024, 60000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, setTrackLengthResult);
		
            // Reconnect returns true once every step has succeeded. The handshake sets
            // IsDensityOnlyDevice again from reply "3" and IsDensityOnly true.
            Assert.IsTrue(this.m_target.Reconnect("name", 4900u));
            Assert.IsTrue(this.m_target.IsDensityOnlyDevice);
            
        }

        
        /// <summary>
        /// Tests the reconnect to a spectro device.
        /// </summary>
        [Test]
        public void TestReconnectSpectroDevice()
        {
            // Same as the density-only reconnect, except that the instrument type reply is "2", so
            // no IsDensityOnly expectation is set.
            SetupDisposeInstrument(true);
            
            // Get the command objects.
            SendResult getTrackLengthResult = new SendResult(true, 0, "100.0");
            byte[] getTrackLength = { 0x00 };

            byte[] instrumentTypeCommandBytes = { };
            SendResult instrumentTypeCommandResult = new SendResult(true, 0, "2");
            
            SendResult modeCommandResult = new SendResult(true, 0, "result");
            byte[] configureCommand = { 0x01 };

            SendResult setTrackLengthResult = new SendResult(true, 0, "result");
            byte[] setTrackLength = { 0x02 };
            
            this.m_instrumentOptionsMock.ExpectAndReturn("GetCapricornPort", (uint)1234);
            this.m_connectionMock.ExpectAndReturn("ReconnectConnection", true, "name", (uint)1234);
            
            m_errorBroadcasterMock.Expect("ClearErrors");
            this.m_commandFactoryMock.ExpectAndReturn("Configure", configureCommand);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", modeCommandResult, configureCommand, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, modeCommandResult);

            byte[] oemTypeCommandBytes = { };
            SendResult oemTypeCommandResult = new SendResult(true, 0, "1");
            this.m_commandFactoryMock.ExpectAndReturn("GetOEMTypeCommand", oemTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", oemTypeCommandResult, oemTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, oemTypeCommandResult);

            this.m_configurationSettingsMock.ExpectAndReturn("IsBelreroApplication", false);

            byte[] opticsTypeCommandBytes = { };
            SendResult opticsTypeCommandResult = new SendResult(true, 0, "3");
            this.m_commandFactoryMock.ExpectAndReturn("GetOpticsTypeCommand", opticsTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", opticsTypeCommandResult, opticsTypeCommandBytes,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, opticsTypeCommandResult);


            this.m_commandFactoryMock.ExpectAndReturn("GetInstrumentTypeCommand", instrumentTypeCommandBytes);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", instrumentTypeCommandResult, instrumentTypeCommandBytes, 
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, instrumentTypeCommandResult);
                       
            byte[] capabilitiesCommandBytes = { };
            SendResult capabilitiesSendResult = new SendResult(true, 0, "00000000");
            m_commandFactoryMock.ExpectAndReturn("CreateGenericCommandBytes", capabilitiesCommandBytes, new object[] { "ST" });
            m_connectionMock.ExpectAndReturn("SendAndReceive", capabilitiesSendResult, new object[] { capabilitiesCommandBytes, 
                1024, 2000u });
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, capabilitiesSendResult);
                    
            
            this.m_commandFactoryMock.ExpectAndReturn("GetTrackLength", getTrackLength);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", getTrackLengthResult, getTrackLength,
                1024, 2000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, getTrackLengthResult);

            this.m_commandFactoryMock.ExpectAndReturn("SetTrackLength", setTrackLength);
            this.m_connectionMock.ExpectAndReturn("SendAndReceive", setTrackLengthResult, setTrackLength,
                1024, 60000u);
            m_simpleResultErrorCheckerMock.ExpectAndReturn("HasError", false, setTrackLengthResult);

            Assert.IsTrue(this.m_target.Reconnect("name", 4900u));
            // IsDensityOnlyDevice is false after reconnecting to instrument type "2".
            Assert.IsFalse(this.m_target.IsDensityOnlyDevice);
        }

        /// <summary>
        /// Tests a failed reconnect.
        /// </summary>
        [Test]
        public void TestReconnectFailed()
        {
            // With the link reported as not connected, the shutdown scripts only the IsConnected
            // check and no events-off send.
            SetupDisposeInstrument(false);			
            this.m_instrumentOptionsMock.ExpectAndReturn("GetCapricornPort", (uint)54321);
            // ReconnectConnection answering false makes Reconnect return false without throwing,
            // and none of the handshake commands are scripted.
            this.m_connectionMock.ExpectAndReturn("ReconnectConnection", false, "name", (uint)54321);
			
            Assert.IsFalse(this.m_target.Reconnect("name", 4900u));
        }
        /// <summary>
        /// Tests the CreateConnection method.
        /// </summary>
        [Test]
        public void TestCreateConnection()
        {
            // SimpleResult(true, 88): the target returns the first value and writes the second
            // into its ref argument, so lastError goes from 0 to 88.
            SimpleResult expectedConnectResult = new SimpleResult(true, 88);
            // The port is expected as (uint)5555 because expected arguments are compared by value,
            // and a boxed int would not equal a boxed uint.
            this.m_connectionMock.ExpectAndReturn("CreateConnection", expectedConnectResult, "name", (uint)5555);
		
            // Starting at 0 makes the assertion below show that 88 really came from the wrapper's
            // result.
            int lastError = 0;

            Assert.IsTrue(this.m_target.CreateConnection("name", 5555, ref lastError));
            Assert.AreEqual(88, lastError);
        }
		
        /// <summary>
        /// Tests the IsConnected method.
        /// </summary>
        [Test]
        public void TestIsConnected()
        {						
            // The true answer scripted on the wrapper is what IsConnected returns.
            this.m_connectionMock.ExpectAndReturn("IsConnected", true);		
			
            Assert.IsTrue(this.m_target.IsConnected());
        }
        
        
        /// <summary>
        /// Sets up dispose instrument expectations and returns the result of the
        /// enable instrument events command.
        /// </summary>
        private void SetupDisposeInstrument(bool bConnected)
        {
            // Both branches script the IsConnected query; only the connected branch adds the
            // events-off command, its send and the GetError check.
            this.m_connectionMock.ExpectAndReturn("IsConnected", bConnected);
            if(bConnected == true)
            {
                byte[] byteBuffer = { 0x01 };
                SendResult result = new SendResult(true, 0, "result");
                this.m_commandFactoryMock.ExpectAndReturn("DisableInstrumentEvents", byteBuffer);
                // As in ExpectDisposeConnection, the byte[] is the only expected argument of this
                // send.
                this.m_connectionMock.ExpectAndReturn("SendAndReceive", result, byteBuffer);
                             
                // GetError returning null is the no-error outcome, in contrast to the error object
                // that ExpectDisposeConnection returns.
                m_simpleResultErrorCheckerMock.ExpectAndReturn("GetError", null, result);

            }
        }
		
        /// <summary>
        /// Tests the dispose.
        /// </summary>
        [Test]
        public void TestDispose()
        {
            // Dispose checks IsConnected, turns instrument events off while connected, and
            // disposes the wrapper, so this test scripts all three.
            SetupDisposeInstrument(true);
            // The wrapper's Dispose is expected in every dispose test, whether or not the link was
            // connected.
            this.m_connectionMock.Expect("Dispose");
            
            this.m_target.Dispose();
        }
        /// <summary>
        /// Tests the dispose.
        /// </summary>
        [Test]
        public void TestDisposeDisposeConnectionError()
        {
            // GetError returns an error object here, yet the wrapper's Dispose is still expected
            // and target.Dispose must not throw.
            this.ExpectDisposeConnection();
			
            this.m_connectionMock.Expect("Dispose");
            this.m_target.Dispose();
        }
        /// <summary>
        /// Tests the dispose when not connected.
        /// </summary>
        [Test]
        public void TestDisposeNotConnected()
        {
            // With IsConnected false, no DisableInstrumentEvents command is scripted, but the
            // wrapper is still disposed.
            SetupDisposeInstrument(false);
            this.m_connectionMock.Expect("Dispose");

            this.m_target.Dispose();
        }
		
        /// <summary>
        /// Tests the disconnect.
        /// </summary>
        [Test]
        public void TestDisconnect()
        {
            // Disconnect consumes two IsConnected answers, both true: this one and the one
            // ExpectDisposeConnection adds.
            this.m_connectionMock.ExpectAndReturn("IsConnected", true);
            this.ExpectDisposeConnection();
            // Unlike the dispose tests, the wrapper's Dispose is not scripted here; only its
            // Disconnect is.
            this.m_connectionMock.Expect("Disconnect");

            this.m_target.Disconnect();
        }
		
        /// <summary>
        /// Tests the disconnect when not connect.
        /// </summary>
        [Test]
        public void TestDisconnectNotConnected()
        {
            // An IsConnected answer of false means no events-off send and no Disconnect are
            // scripted, so Disconnect must just return.
            this.m_connectionMock.ExpectAndReturn("IsConnected", false);

            this.m_target.Disconnect();
        }
		
        /// <summary>
        /// Tests the is device connected.
        /// </summary>
        [Test]
        public void TestIsDeviceConnected()
        {						
            // The property asks the wrapper on every read. The two IsConnected answers on the same
            // method are consumed in the order recorded, false and then true.
            this.m_connectionMock.ExpectAndReturn("IsConnected", false);		
			
            Assert.IsFalse(this.m_target.IsDeviceConnected);
			
            this.m_connectionMock.ExpectAndReturn("IsConnected", true);		
			
            Assert.IsTrue(this.m_target.IsDeviceConnected);			
        }
		
        /// <summary>
        /// Tests the get ethernet port.
        /// </summary>
        [Test]
        public void TestGetEthernetPort()
        {					
            // GetEthernetPort returns the GetCapricornPort value, 1234, as a uint.
            this.m_instrumentOptionsMock.ExpectAndReturn("GetCapricornPort", (uint)1234);		
			
            Assert.AreEqual(1234u, this.m_target.GetEthernetPort());
        }		

        #endregion
    }
}
