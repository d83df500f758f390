// Stand-in for the outside library ProxyPort.Localization, which can't be had: only the namespace,
// which ATSIICore/ATS2IniFile.cs imports and takes nothing from.
namespace ProxyPort.Localization
{
}
