/*
 * Averages a list of Capricorn spot measurements into one. Each of the first four density
 * components is a plain mean over the list, and the two reflectance arrays are averaged by
 * Average.AverageArrayListofDoubleArrays.
 */
using System.Collections.Generic;
using ATSIICore.Driver.Commands;
using AlraLio.Utility;
using ATSIICore.SpotMeasurement;
using AlraLio.ColorEnumerations.ColorStructs;

namespace ATSIICore.Measurement.Capricorn
{
    public class AveragerTCapricornSpotMeasurement
    {
        public virtual TCapricornSpotMeasurement AverageSpotMeasurements(List<TCapricornSpotMeasurement>measurements)
        {
            double pdensityCyan = 0;
            double pdensityMagenta = 0;
            double pdensityYellow = 0;
            double pdensityBlack = 0;
            double densityCyan = 0;
            double densityMagenta = 0;
            double densityYellow = 0;
            double densityBlack = 0;
            // The count divides every sum, so with an empty list each density becomes 0.0/0, which
            // is NaN for doubles.
            int measurementCount = measurements.Count;
            List<double[]> al = new List<double[]>(measurementCount);
            List<double[]> apl = new List<double[]>(measurementCount);
            foreach (TCapricornSpotMeasurement aMeasurement in measurements)
            {

                // MeasuredDensity values add into the pdensity totals and MeasuredPolarizedDensity
                // values into the density totals, each taking fields v, c, m, y in that order. For
                // example, v values of 1.2 and 1.4 average to 1.3.
                pdensityCyan += aMeasurement.MeasuredDensity.v;
                pdensityMagenta += aMeasurement.MeasuredDensity.c;
                pdensityYellow += aMeasurement.MeasuredDensity.m;
                pdensityBlack += aMeasurement.MeasuredDensity.y;
                densityCyan += aMeasurement.MeasuredPolarizedDensity.v;
                densityMagenta += aMeasurement.MeasuredPolarizedDensity.c;
                densityYellow += aMeasurement.MeasuredPolarizedDensity.m;
                densityBlack += aMeasurement.MeasuredPolarizedDensity.y;

                al.Add(aMeasurement.MeasuredRefls);
                apl.Add(aMeasurement.MeasuredPolarizedRefls);
            }

           // Only the first four DENSITYSTRUCT arguments carry averages; the remaining five are
           // always zero.
           return new TCapricornSpotMeasurement()
               {
                   MeasuredDensity = new DENSITYSTRUCT(pdensityCyan/measurementCount, pdensityMagenta/measurementCount,pdensityYellow/measurementCount,pdensityBlack/measurementCount,0,0,0,0,0),
                   MeasuredPolarizedDensity = new DENSITYSTRUCT(densityCyan/measurementCount, densityMagenta/measurementCount, densityYellow/measurementCount, densityBlack/measurementCount, 0, 0, 0, 0, 0),
                   MeasuredRefls = Average.AverageArrayListofDoubleArrays(al),
                   MeasuredPolarizedRefls = Average.AverageArrayListofDoubleArrays(apl)
               };
        }
    }
}
