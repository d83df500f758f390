/*
 * Turns the current row of an open SqlDataReader into a ColorData. It uses the row's 31-point
 * reflectance spectrum when one is stored and falls back to the row's L*a*b* values otherwise.
 */
using System;
using System.Data.SqlClient;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.ColorLibrary
{
    public class ColorDataSourceUtility
    {
        #region Internal Methods
        public static ColorData ExtractColorData( SqlDataReader reader, EIllumObs eIllumObs, EDensityStatus eDensityStatus )
        {
            ColorData colorData;

            // Only the 400 nm column is checked for null, and a non-null value there is taken to
            // mean all 31 spectral columns hold values.
            if ( !reader.IsDBNull( reader.GetOrdinal( "codRefls400" ) ) )
            {
                double[] reflectance = new double[31];

                for ( int index = 0; index < reflectance.Length; index++ )
                    reflectance[index] = Convert.ToDouble( reader.GetValue( reader.GetOrdinal( "codRefls" + ( 400 + ( index * 10 ) ) ) ) );

                colorData = new ColorData( reflectance, eIllumObs, eDensityStatus );
            }
            else
            {
                // The Lab columns are read as decimal and cast to double.
                double l = (double)reader.GetDecimal( reader.GetOrdinal( "codL" ) );
                double a = (double)reader.GetDecimal( reader.GetOrdinal( "codA" ) );
                double b = (double)reader.GetDecimal( reader.GetOrdinal( "codB" ) );

                // In this branch the caller's illuminant/observer and density status are replaced
                // by the values stored in the row, while the spectral branch keeps the caller's
                // values.
                eIllumObs = (EIllumObs)reader.GetByte( reader.GetOrdinal( "codIllumObs" ) );
                eDensityStatus = (EDensityStatus)reader.GetByte( reader.GetOrdinal( "codDensityStatus" ) );

                colorData = new ColorData( new CIELABCOORD( l, a, b ), eIllumObs, eDensityStatus );
            }

            return colorData;
        }
        #endregion
    }
}
