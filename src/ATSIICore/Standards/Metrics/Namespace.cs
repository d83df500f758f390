// The namespace ATSIICore.Standards.Metrics, which the files import; nothing in it is used yet.
namespace ATSIICore.Standards.Metrics
{
}
