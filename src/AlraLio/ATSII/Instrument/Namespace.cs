// The namespace that ATSIICore/Util/InstrumentOptions.cs imports; nothing in it is used yet.
namespace AlraLio.ATSII.Instrument
{
}
