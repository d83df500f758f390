namespace ColorLibrary.UI
{
	/// <summary>
	/// Factory for the colour library controller; virtual so a subclass can return another.
	/// </summary>
	public class ColorLibraryControllerConstructor
	{
		public virtual ColorLibraryController GetColorLibraryController(ColorLibraryUserControl userControl, ColorLibraryModel colorModel)
		{
			return new ColorLibraryController(userControl, colorModel);
		}
	}
}
