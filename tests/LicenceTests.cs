using AlraLio.Utility.Application;
using ATSIICore;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// An installation without a licence gets the lowest level from
    /// ConfigurationSettingsFactory, and the About view shows the maker's
    /// copyright.
    /// </summary>
    [TestFixture]
    public class LicenceTests
    {
        /// <summary>
        /// The settings are cleared both before and after each test, so a cached level neither
        /// reaches these tests nor leaks into other fixtures.
        /// </summary>
        [SetUp]
        [TearDown]
        public void ClearSettings()
        {
            ConfigurationSettingsFactory.SetConfigurationSettings(null);
        }

        [Test]
        public void UnlicensedStartGetsTheLowestLevel()
        {
            // With no settings set, the factory builds them itself, which is the unlicensed path.
            IConfigurationSettings settings = ConfigurationSettingsFactory.GetConfigurationSettings(EApplicationType.EASYTRAX);

            Assert.AreEqual(EApplicationMode.DENSITY_MODE, settings.GetApplicationMode());
            Assert.IsTrue(settings.IsDensityOnly());
            Assert.IsFalse(settings.IsBelreroApplication());
            Assert.IsFalse(settings.MeasurementAvailable());
            Assert.IsFalse(settings.IsMIFEnabled());
            Assert.IsFalse(settings.IsG7Enabled());
            Assert.IsFalse(settings.IsISOEnabled());
        }

        [Test]
        public void AboutShowsTheMakersCopyrightWhenUnlicensed()
        {
            AboutView view = new AboutView();
            // Only the constructor is exercised; it must call ShowCopyright by itself.
            new CopyriteController(view);
            Assert.AreEqual(true, view.Shown);
        }

        private class AboutView : IAbout
        {
            /// <summary>
            /// Null means ShowCopyright was never called, so asserting true tells "not called"
            /// apart from false.
            /// </summary>
            public bool? Shown;

            public void ShowCopyright(bool show)
            {
                Shown = show;
            }
        }
    }
}
