/*
 * Parameterless void delegate type for signalling that a modify fired.
 */
namespace ATSIICore.UI.TargetDetailPanels
{
   public delegate void ModifyFiredDelegate();
}
