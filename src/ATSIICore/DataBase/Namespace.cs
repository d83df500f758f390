/// <summary>
/// ATSIICore.DataBase: imported by ATSIICore/Sheets/Sheet.cs, which uses nothing from it (its
/// DataBaseConnectionSingleton comes from AlraLio.Utility.DB).
/// </summary>
namespace ATSIICore.DataBase
{
}
