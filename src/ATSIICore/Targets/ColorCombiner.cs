/*
 * Predicts the color data of a printed patch on a given paper from its component colors: a solid
 * alone, a single tint, a two-color overprint, or a three-color gray solid or gray tint, while a
 * paper patch passes through unchanged. The constructor gathers each component's reflectances,
 * polarized reflectances or Lab values with tint percentages, then estimates reflectances with
 * ColorLib when the paper and every component have them and falls back to a Lab estimate
 * otherwise. Both results are fixed at construction; the getters only return them.
 */
#region COMBINER
using System;
using ColorBar;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorMath;
 
namespace ATSIICore.Targets
{
	#region ColorCombiner
	public class ColorCombiner
	{
		public ColorCombiner(TargetColor tc, TargetColor paperColor, EIllumObs eIllumObs, EDensityStatus eDensityStatus)
		{
			if( paperColor == null )
				throw new ArgumentNullException("paperColor");
			if (tc == null)
				throw new ArgumentNullException("tc");
			// Only a PAPER patch may serve as the substrate; any other type throws
			// InvalidColorTypeException.
			if (paperColor.ColorType != EPatchType.PAPER)
				throw new InvalidColorTypeException("paperColor must be a paper.");

			// These flags start from the paper's data and each case ANDs in its components, so one
			// component lacking reflectances sends the whole estimate down the Lab path. Example:
			// an overprint whose inks both have reflectances, on a paper without them, still ends
			// with bReflsAvailable false.
			bool bReflsAvailable       = paperColor.ColorData.IsReflsAvailable();
			bool bPolarizedReflsAvail  = paperColor.ColorData.IsPolarizedReflsAvailable();
			
			// Three slots cover the largest case, the three gray components; unused slots stay
			// null and numOfColors tells ColorLib how many are filled.
			double[][] refls = new double[3][] {null, null, null}; 
			DENSITYSTRUCT paperDensity = new DENSITYSTRUCT();
			bool bDensity  = false;
			double[][] polarizedRefls = new double[3][] {null, null, null}; 
			CIELABCOORD[] labs = new CIELABCOORD[3];
			// Tints default to 100 so solids, overprints and gray solids are estimated at full
			// strength; only the TINT and GRAYTINT cases overwrite them.
			int[] tints = new int[3] { 100, 100, 100 };			
			int numOfColors = 1; //For palin inks, its 1.

			switch( tc.ColorType )
			{
				case EPatchType.SOLID:
					// Only the SOLID case sets bDensity, and the density kept in paperDensity is
					// the solid's own, not the paper's.
					bDensity = tc.ColorData.IsDensityPolarized();
					if( bDensity == true )
                        paperDensity = tc.ColorData.GetDensity(); 

					// When reflectances are missing the Lab value is taken instead;
					// bPolarizedReflsAvail may stay true then, but it is only consulted on the
					// reflectance path.
					if (tc.ColorData.IsReflsAvailable() & bReflsAvailable)
					{
						refls[0] = tc.ColorData.GetRefls();
						if (tc.ColorData.IsPolarizedReflsAvailable() & bPolarizedReflsAvail)
						{
							polarizedRefls[0] = tc.ColorData.GetPolarizedRefls();
						}
						else
						{
							bPolarizedReflsAvail = false;
						}
					}
					else
					{
                        labs[0] = tc.ColorData.GetLab();
						bReflsAvailable = false;
					}
					break;

				case EPatchType.TINT:
					if (tc.Color1.ColorData.IsReflsAvailable() & bReflsAvailable)
					{
						refls[0] = tc.Color1.ColorData.GetRefls();
						if (tc.Color1.ColorData.IsPolarizedReflsAvailable() & bPolarizedReflsAvail)
						{
							polarizedRefls[0] = tc.Color1.ColorData.GetPolarizedRefls();
						}
						else
						{
							bPolarizedReflsAvail = false;
						}
					}
					else
					{
						labs[0] = tc.Color1.ColorData.GetLab();
						bReflsAvailable = false;
					}
					// A tint uses Color1 with TintPercent1; the other tint slots keep 100 but are
					// ignored since numOfColors is 1.
					tints[0] = tc.TintPercent1;
					break;
				
				case EPatchType.OVERPRINT:
					numOfColors = 2;
					if ((tc.Color1.ColorData.IsReflsAvailable() && tc.Color2.ColorData.IsReflsAvailable()) & bReflsAvailable)
					{
						refls[0] = tc.Color1.ColorData.GetRefls();
						refls[1] = tc.Color2.ColorData.GetRefls();

						if ((tc.Color1.ColorData.IsPolarizedReflsAvailable() && tc.Color2.ColorData.IsPolarizedReflsAvailable()) & bPolarizedReflsAvail)
						{
							polarizedRefls[0] = tc.Color1.ColorData.GetPolarizedRefls();
							polarizedRefls[1] = tc.Color2.ColorData.GetPolarizedRefls();
						}
						else
						{
							bPolarizedReflsAvail = false;
						}
					}
					else
					{
						labs[0] = tc.Color1.ColorData.GetLab();
						labs[1] = tc.Color2.ColorData.GetLab();
						bReflsAvailable = false;
					}

					break;

				case EPatchType.GRAYSOLID:
					numOfColors = 3;
					if ((tc.Color1.ColorData.IsReflsAvailable() && 
                        tc.Color2.ColorData.IsReflsAvailable() && 
                        tc.Color3.ColorData.IsReflsAvailable()) & bReflsAvailable)
					{
						refls[0] = tc.Color1.ColorData.GetRefls();
						refls[1] = tc.Color2.ColorData.GetRefls();
						refls[2] = tc.Color3.ColorData.GetRefls();
						if ((tc.Color1.ColorData.IsPolarizedReflsAvailable() && 
                             tc.Color2.ColorData.IsPolarizedReflsAvailable() && 
                             tc.Color3.ColorData.IsPolarizedReflsAvailable()) && bPolarizedReflsAvail)
						{
							polarizedRefls[0] = tc.Color1.ColorData.GetPolarizedRefls();
							polarizedRefls[1] = tc.Color2.ColorData.GetPolarizedRefls();
							polarizedRefls[2] = tc.Color3.ColorData.GetPolarizedRefls();
						}
						else
						{
							bPolarizedReflsAvail = false;
						}
					}
					else
					{
						labs[0] = tc.Color1.ColorData.GetLab();
						labs[1] = tc.Color2.ColorData.GetLab();
						labs[2] = tc.Color3.ColorData.GetLab();
						bReflsAvailable = false;
					}

					break;
				
				case EPatchType.GRAYTINT:
					numOfColors = 3;
					if ((tc.Color1.ColorData.IsReflsAvailable() && 
                        tc.Color2.ColorData.IsReflsAvailable() && 
                        tc.Color3.ColorData.IsReflsAvailable()) & bReflsAvailable)
					{
						refls[0] = tc.Color1.ColorData.GetRefls();
						refls[1] = tc.Color2.ColorData.GetRefls();
						refls[2] = tc.Color3.ColorData.GetRefls();
						if ((tc.Color1.ColorData.IsPolarizedReflsAvailable() && 
                            tc.Color2.ColorData.IsPolarizedReflsAvailable() && 
                            tc.Color3.ColorData.IsPolarizedReflsAvailable()) && bPolarizedReflsAvail)
						{
							polarizedRefls[0] = tc.Color1.ColorData.GetPolarizedRefls();
							polarizedRefls[1] = tc.Color2.ColorData.GetPolarizedRefls();
							polarizedRefls[2] = tc.Color3.ColorData.GetPolarizedRefls();
						}
						else
						{
							bPolarizedReflsAvail = false;
						}
					}
					else
					{
						labs[0] = tc.Color1.ColorData.GetLab();
						labs[1] = tc.Color2.ColorData.GetLab();
						labs[2] = tc.Color3.ColorData.GetLab();
						bReflsAvailable = false;
					}
					tints[0] = tc.TintPercent1;
					tints[1] = tc.TintPercent2;
					tints[2] = tc.TintPercent3;
					break;

				// A paper patch keeps its own data, which both getters then return.
				case EPatchType.PAPER:
					m_cdCombined = tc.ColorData;
					break;
			
				default:
					throw new InvalidColorTypeException(String.Format("Invalid Color Type [{0}].", tc.ColorType)); 
			}
			// m_cdCombined is null here for every non-paper type: its field initializer runs
			// before the constructor body even though it is declared below it.
			if (m_cdCombined == null)
			{
				if (bReflsAvailable)
				{
					// Polarized reflectances take precedence over density: a polarized-density
					// solid that also has polarized reflectances gets this first form, without
					// density values.
					if (bPolarizedReflsAvail)
					{
						m_cdCombined = new ColorData(ColorLib.EstimateRefls(numOfColors, refls, tints, paperColor.ColorData.GetRefls()),
													 ColorLib.EstimateRefls(numOfColors, polarizedRefls, tints, paperColor.ColorData.GetPolarizedRefls()),
                                                     null,
													 eIllumObs,
													 eDensityStatus);
					}
					else if (bDensity)
					{
						double[] retRefls =  ColorLib.EstimateRefls(numOfColors, refls, tints, paperColor.ColorData.GetRefls());
						// The solid's v, c, m and y density fields are passed along with the
						// estimated reflectances and the bDensity flag.
						m_cdCombined = new ColorData(retRefls, paperDensity.v, paperDensity.c, paperDensity.m, paperDensity.y, eIllumObs, eDensityStatus, bDensity);
					}
					else
					{
						m_cdCombined = new ColorData(ColorLib.EstimateRefls(numOfColors, refls, tints, paperColor.ColorData.GetRefls()),
													 eIllumObs,
													 eDensityStatus);
					}

                    // The best-color estimate always uses plain reflectances, carrying neither
                    // polarized data nor density.
                    m_cdBestColor = new ColorData(ColorLib.EstimateReflsForBestColor(numOfColors, refls, tints, paperColor.ColorData.GetRefls()),
                                                  eIllumObs, eDensityStatus);
				}
				else
				{
					CIELABCOORD paperLab = paperColor.ColorData.GetLab();
					// On the Lab path the paper's Lab is passed by reference as EstimateColor's
					// signature requires, and the best color below is the same object as the
					// combined color.
					m_cdCombined = new ColorData(ColorLib.EstimateColor(numOfColors, labs, tints, ref paperLab),
												 eIllumObs,
												 eDensityStatus);
					m_cdBestColor = m_cdCombined;
				}
			}
			else
			{
				m_cdBestColor = m_cdCombined;
			}
		}

		private ColorData	m_cdCombined = null;
		private ColorData   m_cdBestColor = null;

		public virtual ColorData GetCombinedColorData()
		{
			return m_cdCombined;
		}

		/// <summary>
		/// Sometimes you will want to use estimated best match 
		/// rather than estimated predicted color.This color 
		/// applies opacity to the white inks. So presumably it 
		/// is closer to the actual output color
		/// </summary>
		/// <returns></returns>
		public virtual ColorData GetBestColorColorData()
		{
			return m_cdBestColor;
		}
	}
	#endregion

}
#endregion
