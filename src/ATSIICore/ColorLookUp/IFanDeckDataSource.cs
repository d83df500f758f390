namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// A fan deck: the colours of one library with their colour data.
	/// </summary>
	public interface IFanDeckDataSource
	{
		ColorKeyColorDataItem[] GetFanDeck(string strLibraryName);
	}
}
