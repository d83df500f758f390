// The namespace ATSIICore.Help, which DlgHandheldConnection.cs imports without using a type from it.
namespace ATSIICore.Help
{
}
