/*
 * Chooses which TarTol variant to build for a color bar patch. Front and back tolerance factors
 * are stored and can be replaced after construction, and each creation picks one of them by sheet
 * side. Patch types that the retarget context accepts get retargeting variants, which also receive
 * the OK-sheet ink-well state and an ink-well number. Other patch types get the wide-tolerance
 * variant.
 */
using ATSIICore.Ats4Printing.ColorBarPrint;

namespace ATSIICore.TargetTolerance
{
    public class TarTolFactory
    {
        private ToleranceFactor m_wtfFront;
        private ToleranceFactor m_wtfBack;
        private readonly RetargetContext m_retargetContext;

        public TarTolFactory(ToleranceFactor wtfFront, ToleranceFactor wtfBack, RetargetContext retargetContext)
        {
            SetToleranceFactorFront(wtfFront);
            SetToleranceFactorBack(wtfBack);
            m_retargetContext = retargetContext;
        }
        
        public void SetToleranceFactorFront(ToleranceFactor wtfFront)
        {
            m_wtfFront = wtfFront;
        }

        public void SetToleranceFactorBack(ToleranceFactor wtfBack)
        {
            m_wtfBack = wtfBack;
        }

        private ToleranceFactor GetWideToleranceFactor(bool bIsFront)
        {
            return bIsFront ? m_wtfFront : m_wtfBack;
        }

        public TarTol CreateTarTol(double dDefaultTarget, double dToleranceAction, double dToleranceControl,
            OKSheetState okSheetState, bool bIsFront, ColorBar.EPatchType patchType, OKSheetInkWellState okSheetInkWellState,
            int iInkWellNumber)
        {
            // The factor passed on is whichever one is stored for the side when this call runs, so
            // a later SetToleranceFactorFront or SetToleranceFactorBack call is not applied here.
            if (m_retargetContext.IsRetargetCandidate(patchType))
                return new TarTolRetarget(
                    dDefaultTarget, dToleranceAction, dToleranceControl, 
                    okSheetState, GetWideToleranceFactor(bIsFront),
                    okSheetInkWellState, iInkWellNumber);

            return new TarTolWideTolerance(
                dDefaultTarget, dToleranceAction, dToleranceControl, 
                okSheetState, GetWideToleranceFactor(bIsFront));
        }

        public TarTol CreateSolidTarTolWithDefaults(TarTol parentTarTol, OKSheetState okSheetState, bool bIsFront,
            ColorBar.EPatchType patchType, OKSheetInkWellState okSheetInkWellState, int iInkWellNumber)
        {
            // Only retarget-candidate patch types are allowed because the result is a retarget
            // variant built from a parent TarTol. Any other type throws instead of falling back to
            // the wide-tolerance variant.
            if (!m_retargetContext.IsRetargetCandidate(patchType))
                throw new System.ApplicationException("Invalid patch type specified for CreateSolidTarTolWithDefaults.");

            return new TarTolRetargetWithDefaults(
                parentTarTol, okSheetState, GetWideToleranceFactor(bIsFront),
                okSheetInkWellState, iInkWellNumber);
        }
    }
}
