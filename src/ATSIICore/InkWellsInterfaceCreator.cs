using System;
using ATSIICore.ColorLibrary;
using ATSIICore.Exceptions;
using ATSIICore.Inks;
using ATSIICore.Targets;

namespace ATSIICore
{
    /// <summary>
    /// This class abstracts just the connection between the ColorkeyCollection
    /// and the InkWellsInterface.  We would like to keep these things separate
    /// as a rule of frameworks is that framework data counterparts should
    /// never directly communicate with one another.  Also at a higher level,
    /// we want a structure where these objects don't know any thing about one another
    /// and WE want to keep all control ourselves.
    /// </summary>
    public class InkWellsInterfaceCreator
    {
        #region Member Variables

        private ITargetColorLoader m_tcl;

        #endregion Member Variables

        public InkWellsInterfaceCreator(ITargetColorLoader tcl)
        {
            if (tcl == null)
            {
                throw new ArgumentNullException("tcl");
            }
            m_tcl = tcl;
        }

        public virtual InkWellsInterface CreateInkWellsInterface(ColorNameLibraryCollection colorNameLibraryCollection)
        {
            int count = colorNameLibraryCollection.Count;
            // The interface is built with one slot per library entry; wells are filled one-based.
            InkWellsInterface iwi = new InkWellsInterface(1, count);
            string color_library_name;
            string color_name;
            TargetColor tc;
            String[] libnames = colorNameLibraryCollection.GetLibraryNames();
            String[] names = colorNameLibraryCollection.GetNames();
            for (int i = 0; i < count; i++)
            {
                color_library_name = libnames[i];
                color_name = names[i];
                // Entries with a null library or colour name leave that well empty.
                if (color_library_name != null && color_name != null)
                {
                    tc = m_tcl.LoadTargetColor(color_name, color_library_name);
                    iwi.FillInk(new Ink(tc), i + 1); //add one for 1-based index
                }
            }
            return iwi;
        }

        public virtual ColorNameLibraryCollection CreateColorKeyCollection(InkWellsInterface inkWells)
        {
            ColorNameLibraryCollection retVal = new ColorNameLibraryCollection();
            Ink theInk = null;
            // Empty wells add a null pair so positions stay aligned with well numbers.
            for (int i = 0; i < inkWells.NumberOfInkWellUsed; i++)
            {
                theInk = inkWells.GetInk(i + 1);
                if (theInk != null)
                {
                    retVal.Add(theInk.GetColorName(), theInk.GetColorGroupName());
                }
                else
                {
                    retVal.Add(null, null);
                }
            }
            return retVal;
        }
    }
}
