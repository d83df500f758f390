namespace ATSIICore.Standards
{
	/// <summary>
	/// Creates the determiner of sheet side standards for the running edition.
	/// </summary>
	public class SheetSideStandardTypeDeterminerFactory
	{
		public SheetSideStandardTypeDeterminerFactory()
		{
		}

		public SheetSideStandardTypeDeterminer CreateSheetSideStandardTypeDeterminer(IConfigurationSettings configurationSettings)
		{
			return new SheetSideStandardTypeDeterminer(configurationSettings);
		}
	}
}
