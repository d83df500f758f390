/// <summary>
/// ATSII.Utilities: imported by ATSIICore/Sheets/SheetStateUtility.cs, which uses nothing from it.
/// </summary>
namespace ATSII.Utilities
{
}
