using AlraLio.Utility;

namespace ATSIICore.CapricornPaperInfo
{
    /// <summary>
    /// The paper measurement dialog.
    /// </summary>
    public interface IMeasureCapricornPaperInfoView
    {
        event GenericEventHandler MeasurePaperEvent;
        event GenericEventHandler CloseDialogEvent;
        /// <summary>
        /// Write-only: the presenter sets the dialog's state and never reads it back.
        /// </summary>
        bool MeasurePaperEnabled { set; }
        bool ShowBusyIndicator { set; }
        void CloseDialog();
    }
}
