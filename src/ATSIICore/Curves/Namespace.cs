// The namespace ATSIICore.Curves, which the files import; nothing in it is used yet.
namespace ATSIICore.Curves
{
}
