// The namespace that ATSIICore/ATS2IniFile.cs imports; nothing in it is used yet.
namespace AlraLio.ATSII.Common
{
}
