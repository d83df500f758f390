/*
 * Computes a color difference between two ColorData values, choosing the route by the data each
 * holds: reflectances on both sides, reflectances on one side and Lab on the other, or Lab on
 * both. It returns true with the result in dDE when a route applies, and false otherwise with dDE
 * left as the caller passed it; null or the ColorData.GetNull() value on either side throws
 * ArgumentNullException.
 */
using System;
using AlraLio.ColorMath;
using AlraLio.ColorEnumerations;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// Summary description for ColorDataDeltaEComparer.
	/// </summary>
	public class ColorDataDeltaEComparer
	{
		public ColorDataDeltaEComparer()
		{
		}

		public virtual bool Compare(ColorData cd1, ColorData cd2, EDEType edeType, double dL, double dC, ref double dDE)
		{
			if (cd1 == null || cd1 == ColorData.GetNull())
				throw new ArgumentNullException("cd1");
			if (cd2 == null || cd2 == ColorData.GetNull())
				throw new ArgumentNullException("cd2");

			if (cd1.IsReflsAvailable() && cd2.IsReflsAvailable())
			{
				dDE = ColorLib.CalculateDE(cd1.GetRefls(), cd2.GetRefls(), cd1.GetIllumOBS(), (EDEType)edeType, dL, dC); 
				return true;
			}
			if (cd1.IsReflsAvailable() && cd2.IsLabAvailable())
			{
				// The reflectance side is converted to Lab under the other side's
				// illuminant/observer, so both Labs share cd2's conditions here and cd1's in the
				// mirror case below.
				AlraLio.ColorEnumerations.ColorStructs.CIELABCOORD lab1 = ColorLib.ReflToCIELab(cd1.GetRefls(), cd2.GetIllumOBS());
				dDE = ColorLib.CalculateDE(lab1, cd2.GetLab(), (EDEType) edeType, dL, dC);
				return true;
			}
			if (cd1.IsLabAvailable() && cd2.IsReflsAvailable())
			{
				AlraLio.ColorEnumerations.ColorStructs.CIELABCOORD lab2 = ColorLib.ReflToCIELab(cd2.GetRefls(), cd1.GetIllumOBS());
				dDE = ColorLib.CalculateDE(cd1.GetLab(), lab2, (EDEType) edeType, dL, dC);
				return true;
			}
			if (cd1.IsLabAvailable() && cd2.IsLabAvailable())
			{
				if (cd1.GetIllumOBS() != cd2.GetIllumOBS())
                    return false;
                else
				    dDE = ColorLib.CalculateDE(cd1.GetLab(), cd2.GetLab(), (EDEType) edeType, dL, dC);
				return true;
			}
			return false;
		}
	}
}
