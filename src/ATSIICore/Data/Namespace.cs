/// <summary>
/// ATSIICore.Data: imported by ATSIICore/ControllerJobChooser.cs, which uses nothing from it.
/// </summary>
namespace ATSIICore.Data
{
}
