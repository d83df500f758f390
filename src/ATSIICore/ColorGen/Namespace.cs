// The namespace ATSIICore.ColorGen, which the files import; nothing in it is used yet.
namespace ATSIICore.ColorGen
{
}
