/*
 * Subclasses ColorData so tests can build instances with a fixed illuminant/observer and density
 * status, then overwrite stored reflectances and Lab directly. Two static switches decide, per
 * override, whether the base conversion runs or the input reflectances are only captured, with
 * density returning a preset struct. The switches and preset are static, so they are shared by
 * every instance and must be set before constructing, because the base constructors call these
 * overrides.
 */
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorEnumerations;
using AlraLio.ColorMath;



namespace ATSIICore
{
    public class ColorDataMock : ColorData
    {
        public double[] SetLABFromRefls;
        public double[] GetDensityStructRefls;

        /// <summary>
        /// Static, so a value left false by one test carries over to later instances until reset.
        /// </summary>
        public static bool UseBaseSetLABFromReflsBehavior = true;
        public static bool UseBaseGetDensityStructBehavior = true;

        public static DENSITYSTRUCT GetDensityStructDensityReturn;

        public ColorDataMock(double[] darrRefls) : base(darrRefls, EIllumObs.ID_D50, EDensityStatus.EDensityStatus_Status_T_Visual)
        {}

        public ColorDataMock(double[] darrRefls, double[] darrPolarizedRefls, double[] darrD65Refls) 
            : base(darrRefls, darrPolarizedRefls, darrD65Refls, EIllumObs.ID_D50, EDensityStatus.EDensityStatus_Status_T_Visual)
        { }

        public ColorDataMock(CIELABCOORD lab, EIllumObs illumObs, EDensityStatus densityStatus)
            : base(lab, illumObs, densityStatus)
        { }

        public void SetRefls(double[] darrRefls)
        {
            m_darrRefls = darrRefls;
        }
        public void SetD65Refls(double[] darrD65Refls)
        {
            m_darrD65Refls = darrD65Refls;
        }
        public void SetPolarizedRefls(double[] darrPolRefls)
        {
            m_darrPolarizedRefls = darrPolRefls;
        }
        public void SetLab(CIELABCOORD lab, EIllumObs illumObs)
        {
            m_labCoord = lab;
            m_eIllObsUsed = illumObs;
        }
        protected override void SetLabFromRefls(double[] dRefls, EIllumObs illumObs)
        {
            if (UseBaseSetLABFromReflsBehavior)
            {
                base.SetLabFromRefls(dRefls, illumObs);
            }
            else
            {
                // Only records the input, so m_labCoord keeps its (-1, -1, -1) default and Lab
                // reads as unavailable.
                SetLABFromRefls = dRefls;
            }
        }
        protected override DENSITYSTRUCT GetDensityStruct(double[] dRefls, double[] paper, EDensityStatus densityStatus)
        {
            if (UseBaseGetDensityStructBehavior)
            {
               return base.GetDensityStruct(dRefls, paper, densityStatus);
            }
            else
            {
                GetDensityStructRefls = dRefls;
                // Returned as is, so the base clamping of negative densities to zero is skipped.
                return GetDensityStructDensityReturn;
            }
        }
    }
}
