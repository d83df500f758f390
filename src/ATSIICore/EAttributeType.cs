namespace ATSIICore
{
    /// <summary>
    /// The colour attributes that targets, tolerances and results are kept for. The names are
    /// resource and settings keys; the 23 real attributes hold 0 to 22.
    /// </summary>
    public enum EAttributeType
    {
        ATTRIBUTE_INVALID = -1,
        ATTRIBUTE_DENSITY = 0,
        ATTRIBUTE_L,
        ATTRIBUTE_A,
        ATTRIBUTE_B,
        ATTRIBUTE_DELTAE_LAB,
        ATTRIBUTE_DELTAE_CIE94,
        ATTRIBUTE_DELTAE_CMC,
        ATTRIBUTE_DELTAE_CIE2000,
        ATTRIBUTE_DOT_GAIN,
        ATTRIBUTE_PRINT_CONTRAST,
        ATTRIBUTE_TRAPPING,
        ATTRIBUTE_HUE_ERROR,
        ATTRIBUTE_GRAYNESS,
        ATTRIBUTE_BRIGHTNESS,
        ATTRIBUTE_GRAY_BALANCE,
        ATTRIBUTE_COLOR_AT_EQUIVALENT_DENSITY,
        ATTRIBUTE_VERBAL_COLOR,
        ATTRIBUTE_G7_NEUTRAL_DENSITY,
        ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY,
        ATTRIBUTE_G7_DELTAE_AB,
        ATTRIBUTE_GRAY_BALANCE_DENSITY_1,
        ATTRIBUTE_GRAY_BALANCE_DENSITY_2,
        ATTRIBUTE_GRAY_BALANCE_DENSITY_3,
        ATTRIBUTE_MAX
    }
}
