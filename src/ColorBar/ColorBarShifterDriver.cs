using ATSIICore.Inks;

namespace ColorBar
{
    /// <summary>
    /// Shifts the colour bars of a job onto its inked wells with the logic it is given.
    /// </summary>
    public class ColorBarShifterDriver
    {
        private readonly ColorBarShifterLogic m_logic;

        public ColorBarShifterDriver(ColorBarShifterLogic logic)
        {
            m_logic = logic;
        }

        public void ShiftColorBar(ColorBarDefinition colorBar, InkWellsInterface inkWells, int iNumOfInkWells)
        {
            m_logic.ShiftColorBar(colorBar, inkWells, iNumOfInkWells);
        }
    }
}
