using ATSIICore.Targets;

namespace ATSIICore.ColorLibrary
{
    /// <summary>
    /// Loads a target colour by its name and colour library.
    /// </summary>
    public interface ITargetColorLoader
    {
        TargetColor LoadTargetColor(string strColorName, string strColorLibraryName);
    }
}
