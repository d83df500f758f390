using ATSIICore.ColorGen;
using AlraLio.ColorEnumerations;

namespace ATSIICore.Targets
{
	/// <summary>
	/// This factory class supports a GoF factory pattern. TargetFactory Interface Usage Sequence Diagram:
	///  init --> DI (Instatiate Factory) --> CreateTargetx() --> Target
	/// (Note usage of new interface ITargetFactory)
	/// This use of a manager class to instatiate targets means that no code outside or inside of the
	/// constructors may instatiate targets. This enforces business rules controlling source of targets.
	/// </summary>
	public class TargetFactory : ITargetFactory
	{
		/// <summary>
		/// Every target type is built here through internal constructors, which keeps target
		/// creation in one place.
		/// </summary>
		public TargetInk CreateTargetInk(
            TargetColor solidTargetColor, 
            int[] arrTints,
            EDeltaECalculation eDeltaECalculation,
            IValidPrintContrast validPrintContrast)
		{
            // The constructor does its own checks on the solid color and tint array; this method
            // adds none.
            return new TargetInk(solidTargetColor, arrTints, eDeltaECalculation, validPrintContrast);
		}

        public TargetPaper CreateTargetPaper(TargetColor paperTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			// Each method passes its arguments straight to the matching constructor with no extra
			// checks.
			return new TargetPaper(paperTargetColor, eDeltaECalculation);
		}

		public TargetOverprint CreateTargetOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new TargetOverprint(overprintTargetColor, eDeltaECalculation);
		}

		public Target3ColorOverprint CreateTarget3ColorOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new Target3ColorOverprint(overprintTargetColor, eDeltaECalculation);
		}

		public TargetGrayBalance CreateTargetGrayBalance(TargetColor graybalanceTargetColor, EDeltaECalculation eDeltaECalculation)
		{
			return new TargetGrayBalance(graybalanceTargetColor, eDeltaECalculation);
		}
    }
}
