using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
    /// <summary>
    /// Generates the target values given a target color.
    /// </summary>
    public class DefaultTargetGenerator
    {
        private readonly DefaultTargetFactory _defaultTargetFactory;
        private readonly TarTolTargetCalculator _tarTolTargetCalculator;
        private readonly bool _isHandheldSpectroEye;

        /// <summary>
        /// Dependencies are stored without a null check, so a null one fails only when a Generate
        /// method calls it.
        /// </summary>
        public DefaultTargetGenerator(DefaultTargetFactory defaultTargetFactory, TarTolTargetCalculator tarTolTargetCalculator, bool isHandheldSpectroEye)
        {
            _defaultTargetFactory = defaultTargetFactory;
            _tarTolTargetCalculator = tarTolTargetCalculator;
            _isHandheldSpectroEye = isHandheldSpectroEye;
        }

        /// <summary>
        /// Parameterless constructor for subclasses or test doubles; here the fields stay null.
        /// </summary>
        protected DefaultTargetGenerator() { }

        /// <summary>
        /// Given a target color, generates a preperly populated Target Ink.
        /// </summary>
        /// <param name="targetColor"></param>
        /// <returns></returns>
        public virtual TargetInk GenerateDefaultTargetInkForTargetColor(TargetColor targetColor)
        {
            // Create a default target ink, which sets the measured values.
            TargetInk targetInk = _defaultTargetFactory.CreateDefaultTargetInk(targetColor);

            // Now fill tar tol with the measured values.
            _tarTolTargetCalculator.UpdateTargetWithDefaultValuesWithDefaultPaper(targetInk, _isHandheldSpectroEye);

            return targetInk;
        }

        /// <summary>
        /// Given a target color, generates a preperly populated Target Paper.
        /// </summary>
        /// <param name="targetColor"></param>
        /// <returns></returns>
        public virtual TargetPaper GenerateDefaultTargetPaperForTargetColor(TargetColor targetColor)
        {
            // Create a default target paper, which sets the measured values.
            TargetPaper targetPaper = _defaultTargetFactory.CreateDefaultTargetPaper(targetColor);

            // Now fill tar tol with the measured values.
            _tarTolTargetCalculator.UpdateTargetWithDefaultValuesWithDefaultPaper(targetPaper, _isHandheldSpectroEye);

            return targetPaper;
        }

        /// <summary>
        /// Given a target color, generates a preperly populated Target Overprint.
        /// </summary>
        /// <param name="targetColor"></param>
        /// <returns></returns>
        public virtual TargetOverprint GenerateDefaultTargetOverprintForTargetColor(TargetColor targetColor)
        {
            // Create a default target overprint, which sets the measured values.
            TargetOverprint targetOverprint = _defaultTargetFactory.CreateDefaultTargetOverprint(targetColor);

            // Now fill tar tol with the measured values.
            _tarTolTargetCalculator.UpdateTargetWithDefaultValuesWithDefaultPaper(targetOverprint, _isHandheldSpectroEye);

            return targetOverprint;
        }

        /// <summary>
        /// Given a target color, generates a preperly populated Target 3 Color Overprint.
        /// </summary>
        /// <param name="targetColor"></param>
        /// <returns></returns>
        public virtual Target3ColorOverprint GenerateDefaultTarget3ColorOverprintForTargetColor(TargetColor targetColor)
        {
            // Create a default target 3 color overprint, which sets the measured values.
            Target3ColorOverprint target3ColorOverprint = _defaultTargetFactory.CreateDefaultTarget3ColorOverprint(targetColor);

            // Now fill tar tol with the measured values.
            _tarTolTargetCalculator.UpdateTargetWithDefaultValuesWithDefaultPaper(target3ColorOverprint, _isHandheldSpectroEye);

            return target3ColorOverprint;
        }

        /// <summary>
        /// Given a target color, generates a preperly populated Target Gray Balance.
        /// </summary>
        /// <param name="targetColor"></param>
        /// <returns></returns>
        public virtual TargetGrayBalance GenerateDefaultTargetGrayBalanceForTargetColor(TargetColor targetColor)
        {
            // Create a default target gray balance, which sets the measured values.
            TargetGrayBalance targetGrayBalance = _defaultTargetFactory.CreateDefaultTargetGrayBalance(targetColor);

            // Now fill tar tol with the measured values.
            _tarTolTargetCalculator.UpdateTargetWithDefaultValuesWithDefaultPaper(targetGrayBalance, _isHandheldSpectroEye);

            return targetGrayBalance;
        }
    }
}
