using ATSIICore.Inks;

namespace ATSIICore.Sheets
{
    /// <summary>
    /// Ink wells with no inks, for the SheetMock's key status tracker.
    /// </summary>
    public class InkWellsMock : InkWellsInterface
    {
    }
}
