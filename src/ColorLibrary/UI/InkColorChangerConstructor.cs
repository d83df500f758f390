/*
 * Builds the InkColorChangerPresenter for an ink colour changer form from its model, colour data
 * source factory and settings file; both methods are virtual, so a subclass can change which
 * presenter is returned.
 */
using ColorBarEditor;
using ColorLibrary.Catalog;
using ColorLibrary.CtrlSet;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.Inks;
using ATSIICore.UI;
using AlraLio.ColorLib;

namespace ColorLibrary.UI
{
    public class InkColorChangerConstructor
    {
        public virtual InkColorChangerPresenter GetInkColorChangerPresenter(
            FrmInkColorChanger form, 
            InkColorChangerModel model,
            ColorDataSourceFactory factory,
            ColorLibraryControllerConstructor colorLibraryControllerConstructor,
            ATS2IniFile ats2INIFile)
        {
            // Arguments are passed through unchanged, with no null checks here.
            return new InkColorChangerPresenter(form,
                                                 model,
                                                 factory,
                                                 colorLibraryControllerConstructor,
                                                 ats2INIFile);
        }

        /// <summary>
        /// Supplies a new ColorLibraryControllerConstructor and delegates to the full overload, so
        /// overriding that overload also changes this path.
        /// </summary>
        public virtual InkColorChangerPresenter GetInkColorChangerPresenter(
            FrmInkColorChanger form,
            InkColorChangerModel model,
            ColorDataSourceFactory factory,
            ATS2IniFile ats2INIFile)
        {
            return GetInkColorChangerPresenter(form, model, factory, new ColorLibraryControllerConstructor(), ats2INIFile);
        }
    }
}
