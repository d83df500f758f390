// The namespace DBCurrentProjectDataSource imports; nothing in it is used.
namespace ATSIICore.PressUnit
{
}
