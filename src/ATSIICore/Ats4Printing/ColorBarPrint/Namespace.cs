// The namespace ATSIICore.Ats4Printing.ColorBarPrint, which the files import; nothing in it is used yet.
namespace ATSIICore.Ats4Printing.ColorBarPrint
{
}
