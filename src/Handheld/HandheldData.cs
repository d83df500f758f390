using System;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;

namespace Handheld
{
	/// <summary>
	/// Contains data from a Handheld Device measurement
	/// </summary>
	public class HandheldData
	{
		/// <summary>
		/// Arrays are stored as passed, not copied; the getters hand back these same instances.
		/// </summary>
		private readonly double[] m_darrRefls;
		private readonly double[] m_darrPolarizedRefls;
		private readonly double[] m_darrD65Refls;
		private readonly DENSITYSTRUCT measuredDensity;
		private readonly bool m_isPolarizedDensity;


        /// <summary>
        /// Create a handheld data item with two sets of reflectance values.  Also set Density values
        /// </summary>
        /// <param name="refls">ReflectanceData for the measurement</param>
        /// <param name="polarizedRefls">the Polarized ReflectanceData for the measurement</param>
        /// <param name="measuredDensity">Density values</param>
		/// <param name="isPolarizedDensity">Whether Density is Polarized or not</param>
        public HandheldData(double[] refls,  double[] polarizedRefls,  DENSITYSTRUCT measuredDensity, bool isPolarizedDensity)
        {
            m_darrRefls = refls;
			m_darrPolarizedRefls = polarizedRefls;
			// The density constructors never carry D65 reflectances.
			m_darrD65Refls = null;			
			this.measuredDensity = measuredDensity;
			m_isPolarizedDensity = isPolarizedDensity;
        }

		/// <summary>
		/// Create a handheld data item with reflectance values only.  DOES NOT include density values.  For backwards compatability.
		/// Called by Instrument
		/// </summary>
		/// <param name="darrRefls">ReflectanceData for the measurement</param>
		public HandheldData(double[] darrRefls)
			: this(darrRefls, null, null)
		{
		}

		/// <summary>
		/// Create a handheld data item with two sets of reflectance values.  DOES NOT include density values.  For backwards compatability.
		/// Called by Spectro Eye
		/// </summary>
		/// <param name="darrRefls">ReflectanceData for the measurement</param>
		/// <param name="darrPolarizedRefls">the Polarized ReflectanceData for the measurement</param>
        public HandheldData(double[] darrRefls, double[] darrPolarizedRefls)
            : this(darrRefls, darrPolarizedRefls, null)
        {
        }
        
        /// <summary>
        /// Create a handheld data item with three sets of reflectance values. DOES NOT include density values.
        /// Called by Spectro Eye
        /// </summary>
        /// <param name="darrRefls">ReflectanceData for the measurement</param>
        /// <param name="darrPolarizedRefls">the Polarized ReflectanceData for the measurement</param>
        /// <param name="darrD65Refls">D65 Reflectance data</param>
		public HandheldData(double[] darrRefls, double[] darrPolarizedRefls, double[] darrD65Refls)
		{
			m_darrRefls = darrRefls;
			m_darrPolarizedRefls = darrPolarizedRefls;
			m_darrD65Refls = darrD65Refls;
            // -1 in every density field is the value used when only reflectances were supplied.
            measuredDensity	= new DENSITYSTRUCT(-1d, -1d, -1d, -1d, -1d, -1d, -1d, -1d, -1d);	
			m_isPolarizedDensity = false;
		}
        


		/// <summary>
		/// Create a handheld data item with one set of reflectance values.  Also set Density values
		/// </summary>
		/// <param name="refls">ReflectanceData for the measurement</param>
		/// <param name="measuredDensity">Density values</param>
		/// <param name="isPolarizedDensity">Whether Density is Polarized or not</param>
		public HandheldData(double[] refls,  DENSITYSTRUCT measuredDensity, bool isPolarizedDensity)
		{
			// With one reflectance set, the polarized and D65 arrays are null.
			m_darrRefls = refls;
			m_darrPolarizedRefls = null;
			m_darrD65Refls = null;
			this.measuredDensity = measuredDensity;
			m_isPolarizedDensity = isPolarizedDensity;
		}
		

		public double[] GetReflectanceArray()
		{
			return m_darrRefls;
		}

		public double[] GetPolarizedRefls()
		{
			return m_darrPolarizedRefls;
		}

		public double[] GetD65Refls()
		{
			return m_darrD65Refls;
		}

		public bool IsPolarizedDensity()
		{
			return m_isPolarizedDensity;
		}

		public DENSITYSTRUCT MeasuredDensity
		{
			get { return measuredDensity; }
		}

		/// <summary>
		/// Compares only the three reflectance arrays, element by element. Density and the
		/// polarized-density flag are not part of this comparison.
		/// </summary>
		public override bool Equals(object obj)
		{
			HandheldData target = obj as HandheldData;
			if (target == null) return false;

			return ArraysEqual(m_darrRefls, target.m_darrRefls)
				&& ArraysEqual(m_darrPolarizedRefls, target.m_darrPolarizedRefls)
				&& ArraysEqual(m_darrD65Refls, target.m_darrD65Refls);
		}

		/// <summary>
		/// Two nulls are equal. A single null, differing lengths or any differing element makes
		/// them unequal. Elements are compared with !=, so an array holding NaN never equals
		/// another.
		/// </summary>
		private static bool ArraysEqual(double[] source, double[] target)
		{
			// Both null 
			if (source == null && target == null)
			{
				return true;
			}

			// One null and other is not
			if (source == null || target == null)
			{
				return false;
			}

			// Different lengths 
			if (source.Length != target.Length)
			{
				return false;
			}

			// Loop through and compare every element
			for (int i = 0; i < source.Length; i++)
			{
				if (source[i] != target[i])
				{
					return false;
				}
			}

			// All elements are equal
			return true;
		}

		/// <summary>
		/// Same comparison as Equals(object): the three reflectance arrays, element by element.
		/// Density and the polarized flag are not part of this comparison.
		/// </summary>
		public bool Equals(HandheldData other)
		{
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
		    return Equals((object)other);
		}

		private static int ArrayHash(double[] values)
		{
			if (values == null) return 0;
			unchecked
			{
				int hash = values.Length;
				foreach (double d in values)
				{
					hash = (hash*397) ^ (d == 0d ? 0 : d.GetHashCode());
				}
				return hash;
			}
		}

		public override int GetHashCode()
		{
			// unchecked lets the multiply-by-397 combination wrap on overflow instead of throwing
			// under a checked build.
			unchecked
			{
				int result = ArrayHash(m_darrRefls);
				result = (result*397) ^ ArrayHash(m_darrPolarizedRefls);
				result = (result*397) ^ ArrayHash(m_darrD65Refls);
				return result;
			}
		}
	}
}
