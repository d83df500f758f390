// Stand-in for the maker's colour library AlraLio.ColorEnumerations, which can't be had; written
// from this project's calls.
namespace AlraLio.ColorEnumerations
{
    /// <summary>
    /// The ISO 5-3 density status (spectral products) under which densities are worked out. The
    /// names of EDensityStatusStrings are the main spellings; the others are aliases. The value 3
    /// (status T) is the program's default.
    /// </summary>
    public enum EDensityStatus
    {
        STATUS_UNKNOWN = -1,
        STATUS_E = 0,
        STATUS_I = 1,
        STATUS_A = 2,
        STATUS_T = 3,
        STATUS_Ex = 4,
        STATUS_Txp = 5,
        STATUS_HIFI = 6,
        STATUS_HEXACHROME = 7,
        SPECTRAL = 8,
        SPECTRAL_X = 9,
        STATUS_MAX = 10,

        E = STATUS_E,
        A = STATUS_A,
        DENSITY_STATUS_A = STATUS_A,
        T = STATUS_T,
        ANSIT = STATUS_T,
        EStatusT = STATUS_T,
        DS_T_VALUE = STATUS_T,
        EDensityStatus_Status_T_Visual = STATUS_T,
        /// <summary>Status T densities of an ISO 13655 M1 measurement.</summary>
        M1 = STATUS_T
    }
}
