// Stand-in for the outside library ColorEngine.MeasurementTool, which can't be had: only the
// namespace, which ATSIICore/Util/PressToolGraphOptions.cs imports and takes nothing from.
namespace ColorEngine.MeasurementTool
{
}
