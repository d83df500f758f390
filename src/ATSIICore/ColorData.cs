using System;

using AlraLio;
using AlraLio.Utility;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using Util;

namespace ATSIICore
{
    /// <summary>
    /// The ColorData class is a generic class for representing colors and color related data.  It is capable of holding reflectance, CIELAB, and density
    /// information.  Using the member methods one can convert that data stored in the class to other units.  
    /// 
    /// For example, if an instance of the colordata class is generated with reflectances then one can convert those refls to CIELAB values or convert
    /// those reflectances to densities.
    /// 
    /// In addition ColorData objects can be converted into the following units:
    /// Lab   via the GetLab() method
    /// Density via the GetDensity() method
    /// 
    /// ColorDatas' most valid data are the reflectance values.  The values of the Lab coordinates and the density values are derived from these.
    /// 
    /// ColorData objects should be immutable thus cloning should only be performed if the user is then going to modify the Lab/Density values.
    /// </summary>
    [Serializable]
    public class ColorData : ICloneable
    {
        /// <summary>
        /// The order of the enum values matches the priority used by GetColorDataType: reflectances
        /// first, then Lab, then densities.
        /// </summary>
        public enum EColorDataType
        {
            EReflectances = 0,
            EColors,
            EDensities
        }
        #region Protected Constructors ///////////////////////////////////////
        /// <summary>
        /// Leaves reflectances null and Lab and density at their -1 sentinels, so a derived
        /// instance starts with no data of any kind.
        /// </summary>
        protected ColorData() { }
        #endregion
        #region Public Constructors //////////////////////////////////////////
        /// <summary>
        /// Use this constructor to create a ColorData object that contains reflectance information.
        /// </summary>
        /// <param name="darrRefls">An array of reflectance values</param>
        /// <param name="illumObs">The illuminant/observer associated with the reflectance values.</param>
        /// <param name="densityStatus">The density status to use to calculate any density values.</param>
        public ColorData(
            double[] darrRefls,
            EIllumObs illumObs,
            EDensityStatus densityStatus)
            : this(darrRefls, null, null, illumObs, densityStatus)
        {
        }
        
        /// <summary>
        /// Use this constructor to create a ColorData object that contains reflectance information.
        /// </summary>
        /// <param name="darrRefls">An array of reflectance values</param>
        /// <param name="darrPolarizedRefls">An array of polarized reflectance values</param>
        /// <param name="darrD65Refls">An array of D65 reflectance values</param>
        /// <param name="illumObs">The illuminant/observer associated with the reflectance values.</param>
        /// <param name="densityStatus">The density status to use to calculate any density values.</param>
        public ColorData(
            double[] darrRefls,
            double[] darrPolarizedRefls,
            double[] darrD65Refls,
            EIllumObs illumObs,
            EDensityStatus densityStatus)
        {
            // The arrays are stored by reference, not copied, so a caller that later changes its
            // array also changes this object.
            m_darrRefls = darrRefls;
            m_darrPolarizedRefls = darrPolarizedRefls;
            m_darrD65Refls = darrD65Refls;
            m_eIllObsUsed = illumObs;
            m_eDensityStatusUsed = densityStatus;
            // Lab and density are only worked out when the plain reflectance array has exactly 31
            // values. If it does not, the arrays are still stored but Lab and density stay at -1.
            // IsReflsAvailable can then be true while GetLab and GetDensity throw.
            SetLabandDensityFromRefls(m_darrRefls, darrPolarizedRefls, m_eIllObsUsed, m_eDensityStatusUsed);        
        }

        /// <summary>
        /// Use this constructor to store a LAB coordinate together with density values.
        /// </summary>
        /// <param name="labCoord">A CIELABCOORD structure to use.</param>
        /// <param name="dDensityVisual">The visual density value to store.</param>
        /// <param name="dDensityCyan">The cyan density value to store.</param>
        /// <param name="dDensityMagenta">The magenta den value to store.</param>
        /// <param name="dDensityYellow">The yellow den value to store.</param>
        /// <param name="illumObs">The illuminant/observer associated with the CIELAB coordinates..</param>
        /// <param name="densityStatus">The density status associated with the density values.</param>
        public ColorData(CIELABCOORD labCoord, double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EIllumObs illumObs, EDensityStatus densityStatus)
        {
            // No reflectances are stored in this form, so GetColorDataType returns EColors unless
            // the Lab is the -1 sentinel.
            FillLabValues(labCoord, illumObs);
            FillDensityValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow, densityStatus);
        }

        /// <summary>
        /// Create a ColorData object via reflectances.  
        /// 
        /// This form stores both the Lab coordinates and density information.
        /// </summary>
        /// <param name="darrRefls">An array of reflectance values.</param>
        /// <param name="dDensityVisual">The visual density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityCyan">The cyan density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityMagenta">The magenta density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityYellow">The yellow density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="illumObs">The illuminant/observer associated with the reflectance values.</param>
        /// <param name="densityStatus">The density status to use to calculate any density values.</param>
        public ColorData(double[] darrRefls, double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EIllumObs illumObs, EDensityStatus densityStatus)
        {
            // Density is filled before the reflectances are checked. The densities passed in are
            // kept even when the reflectances are rejected.
            m_darrRefls = darrRefls;
            m_eIllObsUsed = illumObs;
            m_eDensityStatusUsed = densityStatus;
            m_bIsDensityPolarized = false;
            FillDensityValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow, densityStatus);
            // Reflectances that fail the validity check are dropped to null. GetColorDataType then
            // falls through to EColors or EDensities instead of reporting EReflectances.
            if (ColorUtility.HasValidReflectanceData(darrRefls))
            {
                // SetLabFromRefls is virtual and is called from the constructor. An override runs
                // before the derived constructor body has run.
                SetLabFromRefls(m_darrRefls, m_eIllObsUsed);
            }
            else
            {
                m_darrRefls = null;
            }
        }
        
        /// <summary>
        /// Use to create a colordata object with reflectances and density.
        /// </summary>
        /// <param name="darrRefls">An array of reflectences associated with the object</param>
        /// <param name="dDensityVisual">The visual density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityCyan">The cyan density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityMagenta">The magenta density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="dDensityYellow">The yellow density value to store.  This value is irrespective of the
        /// reflectance value in that no check is performed to make sure that they agree.</param>
        /// <param name="illumObs">The illuminant/observer associated with the reflectance values.</param>
        /// <param name="densityStatus">The density status to use to calculate any density values.</param>
        /// <param name="isDensityPolarized">if true, differentiate the visual density value from a
        /// non-polarized visual. This only matters when reporting the actual absolute visual density.</param>
        public ColorData(double[] darrRefls, double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EIllumObs illumObs, EDensityStatus densityStatus, bool isDensityPolarized)
        {
            // Same as the constructor above, except the polarized flag comes from the caller
            // instead of being false.
            m_darrRefls = darrRefls;
            m_eIllObsUsed = illumObs;
            m_eDensityStatusUsed = densityStatus;
            m_bIsDensityPolarized = isDensityPolarized;
            FillDensityValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow, densityStatus);
            if (ColorUtility.HasValidReflectanceData(darrRefls))
            {
                SetLabFromRefls(m_darrRefls, m_eIllObsUsed);
            }
            else
            {
                m_darrRefls = null;
            }
        }
        
        /// <summary>
        /// The LAB coordinate to store and use to calculate the density values.
        /// </summary>
        /// <param name="labCoord">The lab coordinate to store.</param>
        /// <param name="illumObs">The illuminant/observer associated with the CIELAB coordinate..</param>
        /// <param name="densityStatus">The density status to use to calculate any density values.</param>
        public ColorData(CIELABCOORD labCoord, EIllumObs illumObs, EDensityStatus densityStatus)
        {
            // Density is not given directly here. It is derived by turning the Lab into
            // reflectances under the same illuminant/observer and measuring those, so it depends
            // on the result of LabToRefl.
            FillLabValues(labCoord, illumObs);
            m_eDensityStatusUsed = densityStatus;
            // FillLabValues must come first, because this call reads m_labCoord and m_eIllObsUsed
            // from the fields it sets.
            SetDensityFromLab(m_labCoord, m_eIllObsUsed, m_eDensityStatusUsed);
        }

        private void FillLabValues(CIELABCOORD labCoord, EIllumObs illumObs)
        {
            m_labCoord = labCoord;
            m_eIllObsUsed = illumObs;
        }

        /// <summary>
        /// Create a new instance of Color Data using the values passed in for the density structures
        /// </summary>
        /// <param name="dDensityVisual">Visual density value</param>
        /// <param name="dDensityCyan">Cyan density Value</param>
        /// <param name="dDensityMagenta">Magenta density value</param>
        /// <param name="dDensityYellow">Yellow density value</param>
        /// <param name="densityStatus">Density status</param>
        public ColorData(double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EDensityStatus densityStatus)
        {
            // Reflectances stay null and Lab stays at the -1 sentinel, so GetColorDataType returns
            // EDensities.
            FillDensityValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow, densityStatus);
        }

        /// <summary>
        /// Create a new instance of Color Data using the values passed in for the density structures
        /// </summary>
        /// <param name="dDensityVisual">Visual density value</param>
        /// <param name="dDensityCyan">Cyan density Value</param>
        /// <param name="dDensityMagenta">Magenta density value</param>
        /// <param name="dDensityYellow">Yellow density value</param>
        /// <param name="densityStatus">Density status</param>
        /// <param name="isDensityPolarized">if true, differentiate the visual density value from a
        /// non-polarized visual. This only matters when reporting the actual absolute visual density.</param>
        public ColorData(double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EDensityStatus densityStatus, bool isDensityPolarized)
        {
            m_bIsDensityPolarized = isDensityPolarized;
            FillDensityValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow, densityStatus);
        }

        /// <summary>
        /// The status is stored together with the four values so they describe the same
        /// measurement. FillDensityVCMYValues alone leaves the status untouched.
        /// </summary>
        private void FillDensityValues(double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow, EDensityStatus densityStatus)
        {
            FillDensityVCMYValues(dDensityVisual, dDensityCyan, dDensityMagenta, dDensityYellow);
            m_eDensityStatusUsed = densityStatus;
        }

        private void FillDensityVCMYValues(double dDensityVisual, double dDensityCyan, double dDensityMagenta, double dDensityYellow)
        {
            m_densityV = dDensityVisual;
            m_densityC = dDensityCyan;
            m_densityM = dDensityMagenta;
            m_densityY = dDensityYellow;
        }
        #endregion
        #region Data members /////////////////////////////////////////////////
        protected double[] m_darrRefls;
        protected double[] m_darrPolarizedRefls;
        protected double[] m_darrD65Refls;
        /// <summary>
        /// A Lab of (-1, -1, -1) marks "no Lab". IsLABCoordNull treats only that exact triple as
        /// missing, so a real measurement of (-1, -1, -1) would also read as missing.
        /// </summary>
        protected CIELABCOORD m_labCoord = new CIELABCOORD(-1, -1, -1);
        /// <summary>
        /// Density works the same way: -1 in all four of V, C, M and Y means "no density". If any
        /// one value differs from -1, IsDensityNull is false and all four are reported, including
        /// any left at -1.
        /// </summary>
        protected double m_densityV = -1;
        protected double m_densityC = -1;
        protected double m_densityM = -1;
        protected double m_densityY = -1;
        protected EIllumObs m_eIllObsUsed;
        protected EDensityStatus m_eDensityStatusUsed;
        /// <summary>
        /// This flag is not serialized and is readonly. A deserialized instance therefore always
        /// reads false here, and Equals and GetHashCode will see false too.
        /// </summary>
        [NonSerialized]
        private readonly bool m_bIsDensityPolarized;
        #endregion
        #region Comparisons ///////////////////////////////////////////////////
        /// <summary>
        /// This is the dummy ColorDataNull instance object.  All null colordata is represented via this instance.
        /// </summary>
        private static readonly ColorDataNull TheNullObject = new ColorDataNull();

        [Serializable]
        public class ColorDataNull : ColorData
        {
            /// <summary>
            /// A literal 0 converts to any enum, so this calls the (refls, illumObs, densityStatus)
            /// constructor with null refls. The 31-value check then skips all calculation, so the
            /// null object holds no reflectances, no Lab and no density, and GetColorDataType
            /// reports EDensities for it.
            /// </summary>
            public ColorDataNull() : base(null, 0, 0)   // Default constructor.
            {
            }
        }
        /// <summary>
        /// All callers share one instance, so IsNull can test by reference.
        /// </summary>
        public static ColorDataNull GetNull()
        {
            return TheNullObject;
        }
        public bool IsNull()
        {
            // This is a reference comparison. A clone of the null object is a new instance, so
            // IsNull returns false for it even though it holds no data.
            return this == TheNullObject;
        }
        #endregion
        #region Accessors /////////////////////////////////////////////////////
        public virtual EIllumObs GetIllumOBS()
        {
            return m_eIllObsUsed;
        }

        public void SetIllumOBS(EIllumObs illumObs)
        {
            m_eIllObsUsed = illumObs;
        }

        public bool IsDensityPolarized()
        {
            return m_bIsDensityPolarized;
        }

        public virtual bool IsReflsAvailable()
        {
            return (!IsReflsNull());
        }

        public virtual bool IsPolarizedReflsAvailable()
        {
            return (!IsPolarizedReflsNull());
        }
        public virtual bool IsD65ReflsAvailable()
        {
            return (!IsD65ReflsNull());
        }
        public virtual bool IsLabAvailable()
        {
            return (!IsLABCoordNull());
        }

        public bool IsDensityAvailable()
        {
            return (!IsDensityNull());
        }

        public virtual double[] GetRefls()
        {
            if (IsReflsNull())
            {
                // Throws instead of returning null, so callers should check IsReflsAvailable
                // first.
                throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain reflectances for this ColorData instance"));
            }
            // Returns the stored array itself, not a copy. Writing to it changes this object and
            // anything sharing the array.
            return m_darrRefls;
        }

        public double GetRefls(int iWavelengthIndex)
        {
            if (IsReflsNull())
            {
                throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain reflectances for this ColorData instance"));
            }
            // The index is not checked here. An index outside the array throws
            // IndexOutOfRangeException.
            return (m_darrRefls)[iWavelengthIndex];
        }

        public double[] GetPolarizedRefls()
        {
            if (IsPolarizedReflsNull())
            {
                throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain reflectances for this ColorData instance"));
            }
            return m_darrPolarizedRefls;
        }

        public double[] GetD65Refls()
        {
            if (IsD65ReflsNull())
            {
                throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain reflectances for this ColorData instance"));
            }
            return m_darrD65Refls;
        }

        public virtual CIELABCOORD GetLab()
        {
            if (!IsLABCoordNull())
            {
                return m_labCoord;
            }
            throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain LAB data for this ColorData instance"));
        }

        public DENSITYSTRUCT GetDensity()
        {
            if (IsDensityNull())
            {
                throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain density data for this ColorData instance"));
            }
            // Only V, C, M and Y are held. The remaining five fields of the struct are filled with
            // -1.
            return (new DENSITYSTRUCT(m_densityV, m_densityC, m_densityM, m_densityY, -1, -1, -1, -1, -1));
        }
        public double GetDensity(EDensityResponse densityResponse)
        {
            switch (densityResponse)
            {
                case EDensityResponse.EDensityResponse_Visual:
                    // Each response checks whether the whole set is missing, not its own channel.
                    // A channel left at -1 is returned as -1 if any other channel holds a value.
                    if (IsDensityNull())
                    {
                        throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain Visual Density data for this ColorData instance"));
                    }
                    return (m_densityV);
                case EDensityResponse.EDensityResponse_Cyan:
                    if (IsDensityNull())
                    {
                        throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain Cyan Density data for this ColorData instance"));
                    }
                    return (m_densityC);
                case EDensityResponse.EDensityResponse_Magenta:
                    if (IsDensityNull())
                    {
                        throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain Magenta Density data for this ColorData instance"));
                    }
                    return (m_densityM);
                case EDensityResponse.EDensityResponse_Yellow:
                    if (IsDensityNull())
                    {
                        throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain Yellow Density data for this ColorData instance"));
                    }
                    return (m_densityY);
                default:
                    // A response other than visual, cyan, magenta or yellow is reported as missing
                    // data, not as an invalid argument.
                    throw new ExceptionColorDataNotFound(ResourceBundleColorLibIIIEx.GetResourceBundleColorLibIIIEx().GetString("ColorData does not contain density data for this ColorData instance"));
            }
        }
        public EDensityStatus GetDensityStatus()
        {
            return m_eDensityStatusUsed;
        }
        public void SetDensityStatus(EDensityStatus densityStatus)
        {
            m_eDensityStatusUsed = densityStatus;
        }
        #endregion
        #region Utility functions /////////////////////////////////////////////
        public object Clone()
        {
            // MemberwiseClone copies the enums, the densities and the readonly flag. The arrays
            // are then replaced with copies, so the clone and the source share no mutable state.
            ColorData colorDataClone = (ColorData)MemberwiseClone();
            if (m_darrRefls != null)
            {
                colorDataClone.m_darrRefls = (double[])m_darrRefls.Clone();
            }
            if (m_darrD65Refls != null)
            {
                colorDataClone.m_darrD65Refls = (double[])m_darrD65Refls.Clone();
            }
            if (m_darrPolarizedRefls != null)
            {
                colorDataClone.m_darrPolarizedRefls = (double[])m_darrPolarizedRefls.Clone();
            }
            // When Lab is the -1 sentinel, the struct copied by MemberwiseClone already carries
            // that sentinel, so nothing more is needed.
            if (!IsLABCoordNull())
            {
                colorDataClone.m_labCoord = new CIELABCOORD(m_labCoord.L, m_labCoord.a, m_labCoord.b);
            }
            return (object)colorDataClone;
        }
        public override bool Equals(Object obj)
        {
            bool bEqual = false;
            var colorDataCompareObject = obj as ColorData;
            if (colorDataCompareObject == null)
            {
                return false;
            }
            // Lab and density values match if they differ by no more than .0001. For example, L of
            // 50.00005 and 50.0001 compare equal. The arrays are compared with
            // Compare.ArrayOneDimension, and the enums and the polarized flag must match exactly.
            if (Compare.ArrayOneDimension(m_darrRefls, colorDataCompareObject.m_darrRefls) &&
                Compare.ArrayOneDimension(m_darrPolarizedRefls, colorDataCompareObject.m_darrPolarizedRefls) &&
                Compare.ArrayOneDimension(m_darrD65Refls, colorDataCompareObject.m_darrD65Refls) &&
                Compare.IsEqual(m_labCoord.L, colorDataCompareObject.m_labCoord.L, .0001) &&
                Compare.IsEqual(m_labCoord.a, colorDataCompareObject.m_labCoord.a, .0001) &&
                Compare.IsEqual(m_labCoord.b, colorDataCompareObject.m_labCoord.b, .0001) &&
                Compare.IsEqual(m_densityV, colorDataCompareObject.m_densityV, .0001) &&
                Compare.IsEqual(m_densityC, colorDataCompareObject.m_densityC, .0001) &&
                Compare.IsEqual(m_densityM, colorDataCompareObject.m_densityM, .0001) &&
                Compare.IsEqual(m_densityY, colorDataCompareObject.m_densityY, .0001) &&
                this.m_eIllObsUsed == colorDataCompareObject.m_eIllObsUsed &&
                this.m_eDensityStatusUsed == colorDataCompareObject.m_eDensityStatusUsed &&
                this.m_bIsDensityPolarized == colorDataCompareObject.m_bIsDensityPolarized)
            {
                    bEqual = true;
            }


            return bEqual;
        }
        public override int GetHashCode()
        {
            // Each field is folded in by multiplying the running value by 397 and XORing the next
            // field's hash. Only the fields that Equals compares exactly are used; the arrays, Lab
            // and density are compared by content or with a tolerance, so they are left out.
            return ((m_eIllObsUsed.GetHashCode())
                * 397 ^ m_eDensityStatusUsed.GetHashCode())
                * 397 ^ m_bIsDensityPolarized.GetHashCode();
        }

        protected bool IsReflsNull()
        {
            return (null == m_darrRefls);
        }
        protected bool IsPolarizedReflsNull()
        {
            return (null == m_darrPolarizedRefls);
        }
        protected bool IsD65ReflsNull()
        {
            return (null == m_darrD65Refls);
        }
        protected bool IsLABCoordNull()
        {
            // Compare.IsEqual is used instead of ==. Whether it applies a tolerance depends on
            // that helper's default.
            return Compare.IsEqual(-1, m_labCoord.L) && Compare.IsEqual(-1, m_labCoord.a) && Compare.IsEqual(-1, m_labCoord.b);
        }
        protected bool IsDensityNull()
        {
            return Compare.IsEqual(-1, m_densityV) && 
                Compare.IsEqual(-1, m_densityC) && 
                Compare.IsEqual(-1, m_densityM) && 
                Compare.IsEqual(-1, m_densityY);
        }

        #region DetermineType
        /// <summary>
        /// This will determine what data is held within this colordata object.  The process is done in the following order.
        /// If reflectances are available, EReflectances is returned regardless of any other object data.
        /// 
        /// Otherwise, if the lab values associated with the colordata instance are not null, EColors is returned.
        /// 
        /// EDensities is returned if neither of the prior two data members are available.
        /// </summary>
        /// <returns>The type of color data for this instance.</returns>
        public EColorDataType GetColorDataType()
        {
            // Reflectances win even when Lab or density are also present. An instance with only
            // density, or with nothing at all, reports EDensities.
            if (this.IsReflsAvailable())
            {
                return EColorDataType.EReflectances;
            }
            if (this.IsLabAvailable())
            {
                return EColorDataType.EColors;
            }
            return EColorDataType.EDensities;
        }
        #endregion
        #endregion   //Util functions
        #region Private functions /////////////////////////////////////////////
        protected void SetLabandDensityFromRefls(double[] darrRefls, double[] darrPolarizedRefls, EIllumObs illumObs, EDensityStatus densityStatus)
        {
            // 31 values are required here. With any other length, or with null, this method leaves
            // Lab and density untouched.
            if ((null != darrRefls) && darrRefls.Length == 31)
            {
                SetLabFromRefls(darrRefls, illumObs);

                DENSITYSTRUCT densityStruct;
                // When polarized reflectances are present, density is taken from them. Lab is
                // always taken from the plain reflectances.
                if (null != darrPolarizedRefls)
                {
                    // The paper argument is null, so density is not taken relative to a paper
                    // reflectance.
                    densityStruct = GetDensityStruct(darrPolarizedRefls, null, densityStatus);
                }
                else
                {
                    densityStruct = GetDensityStruct(darrRefls, null, densityStatus);
                }

                // The density status is not written here. The caller has already stored it.
                FillDensityVCMYValues(densityStruct.v, densityStruct.c, densityStruct.m, densityStruct.y);
            }
        }

        protected virtual void SetLabFromRefls(double[] dRefls, EIllumObs illumObs)
        {
            m_labCoord = AlraLio.ColorMath.ColorLib.ReflToCIELab(dRefls, illumObs);
        }

        protected void SetDensityFromLab(CIELABCOORD lab, EIllumObs illumObs, EDensityStatus densityStatus)
        {
            double[] reflsOut;
            // This route differs from the reflectance route: the reflectances made here are only
            // used for density and are never stored.
            reflsOut = ColorLibIIIEx.LabToRefl(lab, illumObs);
            DENSITYSTRUCT densitys = GetDensityStruct(reflsOut, null, densityStatus);
            FillDensityVCMYValues(densitys.v, densitys.c, densitys.m, densitys.y);
        }

        /// <summary>
        /// Use to call the ReflToDensities routine which handles making the calculation reflectance to density
        /// </summary>
        /// <param name="dRefls">Use these reflectances for the calculation.</param>
        /// <param name="paper">The paper reflectances.  In most cases these are set to null.</param>
        /// <param name="densityStatus">Use this density status for the calculations.</param>
        /// <returns>The density values, with negative values raised to zero.</returns>
        protected virtual DENSITYSTRUCT GetDensityStruct(double[] dRefls, double[] paper, EDensityStatus densityStatus)
        {
            // Negative results are raised to zero before returning. For example, a cyan of -0.02
            // comes back as 0. Callers never see a negative density, and none of them can produce
            // the -1 "no density" sentinel.
            DENSITYSTRUCT densityStruct = AlraLio.ColorMath.ColorLib.ReflToDensities(dRefls, paper, densityStatus);

            //if density value is less than zero, return 0.  This is done here since it is called in way too many places to check elsewhere - never report negative density.
            if (densityStruct.v < 0)
            {
                densityStruct.v = 0;
            }
            if (densityStruct.c < 0)
            {
                densityStruct.c = 0;
            }
            if (densityStruct.m < 0)
            {
                densityStruct.m = 0;
            }
            if (densityStruct.y < 0)
            {
                densityStruct.y = 0;
            }
            return densityStruct;
        }
        #endregion
    }
}
