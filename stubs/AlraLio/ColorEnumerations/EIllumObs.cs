// Stand-in for the maker's colour library AlraLio.ColorEnumerations, which can't be had; written
// from this project's calls.
namespace AlraLio.ColorEnumerations
{
    /// <summary>
    /// An illuminant and a standard observer, the pair under which reflectances become XYZ and
    /// L*a*b*. The files spell some pairs several ways; each spelling is an alias of one value.
    /// The value 4 (D50, 2 degree, the graphic-arts pair of ISO 13655) is the program's default.
    /// </summary>
    public enum EIllumObs
    {
        A_2 = 0,
        A_10 = 1,
        C_2 = 2,
        C_10 = 3,
        D50_2 = 4,
        D50_10 = 5,
        D65_2 = 6,
        D65_10 = 7,
        F2_2 = 8,
        F2_10 = 9,
        F7_2 = 10,
        F7_10 = 11,
        F11_2 = 12,
        F11_10 = 13,
        /// <summary>The equal-energy illuminant E.</summary>
        E_2 = 14,
        E_10 = 15,
        /// <summary>D50 reflectances measured together with D65 reflectances; computed as D50, 2 degree.</summary>
        DUAL = 16,
        /// <summary>Index spellings.</summary>
        I10 = F7_2,
        I17 = 17,

        EIllumAObs2 = A_2,
        D50 = D50_2,
        ID_D50 = D50_2,
        ILLOBS_D50_2 = D50_2,
        ILLUM_D50_2 = D50_2,
        ILLUMOBS_D50_ALRALIO2DEGREE = D50_2,
        ISO = D50_2,
        D65_DIFFUSE_D2_0 = D65_2,
        DIFFUSE_D2_0 = E_2,
        I_E_2_VALUE = E_2
    }
}
