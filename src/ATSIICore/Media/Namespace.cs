// The namespace ATSIICore.Media, which the files import; nothing in it is used yet.
namespace ATSIICore.Media
{
}
