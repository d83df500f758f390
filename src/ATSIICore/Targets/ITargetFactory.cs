namespace ATSIICore.Targets
{
	/// <summary>
	/// Builds each kind of Target from its target colour.
	/// </summary>
	public interface ITargetFactory
	{
		TargetInk CreateTargetInk(TargetColor solidTargetColor, int[] arrTints, EDeltaECalculation eDeltaECalculation, IValidPrintContrast validPrintContrast);
		TargetPaper CreateTargetPaper(TargetColor paperTargetColor, EDeltaECalculation eDeltaECalculation);
		TargetOverprint CreateTargetOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation);
		Target3ColorOverprint CreateTarget3ColorOverprint(TargetColor overprintTargetColor, EDeltaECalculation eDeltaECalculation);
		TargetGrayBalance CreateTargetGrayBalance(TargetColor graybalanceTargetColor, EDeltaECalculation eDeltaECalculation);
	}
}
