// Stand-in for the maker's colour library AlraLio.ColorEnumerations, which can't be had; written
// from this project's calls.
namespace AlraLio.ColorEnumerations
{
    /// <summary>
    /// Which of the four densities of a colour is meant: visual, or the red-, green- or
    /// blue-filter density that measures a cyan, magenta or yellow ink. ColorDataTest states the
    /// values: visual 0, ANSI T (cyan) 1, ANSI E (magenta) 2, ANSI A (yellow) 3. The other
    /// spellings are aliases; N, E, M and I are the responses that DetermineDensityResponse
    /// gives a neutral, cyan, magenta and yellow colour.
    /// </summary>
    public enum EDensityResponse
    {
        DENSITY_RESPONSE_NOT_SPECIFIED = -1,
        DENSITY_RESPONSE_VISUAL = 0,
        DENSITY_RESPONSE_ANSI_T = 1,
        DENSITY_RESPONSE_ANSI_E = 2,
        DENSITY_RESPONSE_ANSI_A = 3,

        EDensityResponse_Visual = DENSITY_RESPONSE_VISUAL,
        VISUAL = DENSITY_RESPONSE_VISUAL,
        Visual = DENSITY_RESPONSE_VISUAL,
        DENSITY_RESPONSE_N = DENSITY_RESPONSE_VISUAL,
        Linear = DENSITY_RESPONSE_VISUAL,

        EDensityResponse_Cyan = DENSITY_RESPONSE_ANSI_T,
        CYAN = DENSITY_RESPONSE_ANSI_T,
        Cyan = DENSITY_RESPONSE_ANSI_T,
        C = DENSITY_RESPONSE_ANSI_T,
        DENSITY_RESPONSE_C = DENSITY_RESPONSE_ANSI_T,
        DENSITY_RESPONSE_E = DENSITY_RESPONSE_ANSI_T,
        RESPONSE_1 = DENSITY_RESPONSE_ANSI_T,
        Status_T = DENSITY_RESPONSE_ANSI_T,

        EDensityResponse_Magenta = DENSITY_RESPONSE_ANSI_E,
        MAGENTA = DENSITY_RESPONSE_ANSI_E,
        Magenta = DENSITY_RESPONSE_ANSI_E,
        M = DENSITY_RESPONSE_ANSI_E,
        DENSITY_RESPONSE_M = DENSITY_RESPONSE_ANSI_E,
        RESPONSE_2 = DENSITY_RESPONSE_ANSI_E,

        EDensityResponse_Yellow = DENSITY_RESPONSE_ANSI_A,
        YELLOW = DENSITY_RESPONSE_ANSI_A,
        Yellow = DENSITY_RESPONSE_ANSI_A,
        Y = DENSITY_RESPONSE_ANSI_A,
        DENSITY_RESPONSE_Y = DENSITY_RESPONSE_ANSI_A,
        DENSITY_RESPONSE_I = DENSITY_RESPONSE_ANSI_A,
        DR_I_VALUE = DENSITY_RESPONSE_ANSI_A,
        RESPONSE_3 = DENSITY_RESPONSE_ANSI_A,

        UNKNOW = DENSITY_RESPONSE_NOT_SPECIFIED,
        DR_NONE_VALUE = DENSITY_RESPONSE_NOT_SPECIFIED
    }
}
