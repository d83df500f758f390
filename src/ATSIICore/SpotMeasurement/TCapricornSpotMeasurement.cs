/*
 * Fixed-layout struct holding one instrument measurement: two 31-value reflectance arrays, plain
 * and polarized densities, and an X position. Sequential layout with one-byte packing and fixed
 * array sizes lets reply bytes be deserialized straight into it, so field order and sizes must
 * match the instrument's byte layout. Every constructor sets only the arrays and the position and
 * leaves both densities at their defaults. Equality compares array contents rather than
 * references, and the hash is built from array contents so it agrees with that.
 */
using System;
using System.Runtime.InteropServices;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.SpotMeasurement
{
    /// <summary>
    /// Result of a single patch measurement.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1 )]
    [Serializable]
    public struct TCapricornSpotMeasurement
    {
        /// <summary>
        /// Measured reflectances.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValArray, SizeConst = 31 )]
        public double[] MeasuredRefls;

        /// <summary>
        /// Field order and the fixed 31-element arrays set the struct's unmanaged size, which the
        /// long task uses as the reply length, so adding, removing or reordering fields changes
        /// what it reads.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public double[] MeasuredPolarizedRefls;

        /// <summary>
        /// Measured density
        /// </summary>
        public DENSITYSTRUCT MeasuredDensity;

        /// <summary>
        /// Read instead of MeasuredDensity by the long task when the optics type is polarized.
        /// </summary>
        public DENSITYSTRUCT MeasuredPolarizedDensity;

        /// <summary>
        /// x position of measurement, in milimeters, with respects
        /// to sheet.
        /// </summary>
        public double XPosMM;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="refls"></param>
        public TCapricornSpotMeasurement( double[] refls )
        {
            this.MeasuredRefls = refls;
            this.MeasuredPolarizedRefls = null;
            this.XPosMM = 0.0;
            this.MeasuredDensity = new DENSITYSTRUCT();
            this.MeasuredPolarizedDensity = new DENSITYSTRUCT();
        }

        public TCapricornSpotMeasurement(double[] refls, double[] polarizedRefls)
        {
            this.MeasuredRefls = refls;
            this.MeasuredPolarizedRefls = polarizedRefls;
            this.XPosMM = 0.0;
            this.MeasuredDensity = new DENSITYSTRUCT();
            this.MeasuredPolarizedDensity = new DENSITYSTRUCT();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="refls"></param>
        public TCapricornSpotMeasurement(double[] refls, double pos)
        {
            this.MeasuredRefls = refls;
            this.MeasuredPolarizedRefls = null;
            this.XPosMM = pos;
            this.MeasuredDensity = new DENSITYSTRUCT();
            this.MeasuredPolarizedDensity = new DENSITYSTRUCT();
        }

        public TCapricornSpotMeasurement(double[] refls, double[] polarizedRefls, double pos)
        {
            this.MeasuredRefls = refls;
            this.MeasuredPolarizedRefls = polarizedRefls;
            this.XPosMM = pos;
            this.MeasuredDensity = new DENSITYSTRUCT();
            this.MeasuredPolarizedDensity = new DENSITYSTRUCT();
        }

        public bool Equals(TCapricornSpotMeasurement other)
        {
            if (XPosMM != other.XPosMM)
                return false;

            if (!MeasuredDensity.Equals(other.MeasuredDensity))
                return false;

            if (!MeasuredPolarizedDensity.Equals(other.MeasuredPolarizedDensity))
                return false;

            if (!AreArraysEqual(MeasuredRefls, other.MeasuredRefls))
                return false;

            if (!AreArraysEqual(MeasuredPolarizedRefls, other.MeasuredPolarizedRefls))
                return false;

            return true;
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise arrays match when they are the
        /// same instance or have equal lengths and pairwise equal values under ==, so {1.0, 0.0}
        /// and {1.0, -0.0} count as equal.
        /// </summary>
        internal static bool AreArraysEqual(double[] first, double[] second)
        {
            if (null == first)
            {
                if (null == second)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (null == second)
            {
                return false;
            }

            if (first.Equals(second))
            {
                return true;
            }

            if (first.Length != second.Length)
            {
                return false;
            }
            
            for (int ii = 0; ii < first.Length; ++ii)
            {
                if (first[ii] != second[ii])
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Requires the exact struct type; a boxed value of any other type is unequal.
            if (obj.GetType() != typeof(TCapricornSpotMeasurement))
                return false;
            return Equals((TCapricornSpotMeasurement)obj);
        }

        /// <summary>
        /// The hash uses the array contents, so two equal measurements with separate arrays
        /// hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The densities are left out of the hash, so measurements that differ only in
                // density collide but still hash consistently with Equals; unchecked lets the
                // multiplications wrap on overflow.
                return (GetArrayHashCode(MeasuredRefls)*397 ^
                       GetArrayHashCode(MeasuredPolarizedRefls))*397 ^
                       XPosMM.GetHashCode();
            }
        }

        private static int GetArrayHashCode(double[] values)
        {
            // A null array hashes to 0 while an empty one hashes to 17, which is consistent
            // because the two never compare equal.
            if (null == values)
            {
                return 0;
            }

            unchecked
            {
                int hash = 17;
                for (int ii = 0; ii < values.Length; ++ii)
                {
                    // Zero elements add 0 so that 0.0 and -0.0, which AreArraysEqual treats as
                    // equal, give the same hash however double hashes them.
                    hash = hash * 31 + (values[ii] == 0d ? 0 : values[ii].GetHashCode());
                }
                return hash;
            }
        }
    }   
}
