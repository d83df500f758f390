// The namespace ATSIICore.Exceptions, which DeltaEParameters.cs imports without using a type
// from it.
namespace ATSIICore.Exceptions
{
}
