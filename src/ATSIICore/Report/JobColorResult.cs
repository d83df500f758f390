/*
 * Collects the actual values for one color and attribute and counts how many exceeded the control
 * tolerance; the statistics properties are plain storage that code outside this class fills in.
 */
using System.Collections.Generic;

namespace ATSIICore.Report   {
  public class JobColorResult {
    private readonly List<double> actualValues;
    private int keysOut;
    private double averageValue;
    private double standardDeviation;
    private double minimumActualValue;
    private double maximumActualValue;

    public JobColorResult() {
      actualValues = new List<double>();
    }

    /// <summary>
    /// Returns the live list, so callers can change its contents.
    /// </summary>
    public List<double> ActualValues {
      get { return actualValues; }
    }

    /// <summary>
    /// Counts one key per actual value added.
    /// </summary>
    public int TotalKeys {
      get { return actualValues.Count; }
    }

    public int KeysOut {
      get { return keysOut; }
    }

    public virtual double AverageValue {
      get { return averageValue; }
      set { averageValue = value; }
    }

    public double StandardDeviation {
      get { return standardDeviation; }
      set { standardDeviation = value; }
    }

    public virtual double MinimumActualValue {
      get { return minimumActualValue; }
      set { minimumActualValue = value; }
    }

    public virtual double MaximumActualValue {
      get { return maximumActualValue; }
      set { maximumActualValue = value; }
    }

    public void AddResult(double actualValue, bool controlExceeded) {
      actualValues.Add(actualValue);
      if(controlExceeded)
        keysOut++;
    }

    /// <summary>
    /// Concatenates both value lists and sums the out-of-tolerance counts into a new object;
    /// average, deviation, minimum and maximum are not carried over and stay zero until set again.
    /// </summary>
    public static JobColorResult operator +(JobColorResult result1, JobColorResult result2) {
      JobColorResult result = new JobColorResult();
      result.actualValues.AddRange(result1.ActualValues);
      result.actualValues.AddRange(result2.ActualValues);
      result.keysOut = result1.KeysOut + result2.KeysOut;
      return result;
    }
  }
}
