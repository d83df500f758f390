// The namespace that ATSIICore/UI/TargetPanels/PnlTarget3ColorOverprint.cs imports; nothing in it is used.
namespace ATSIICore.UI.Utilities
{
}
