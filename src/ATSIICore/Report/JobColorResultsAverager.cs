/*
 * Merges each attribute's results across all colors of a job into one JobColorResult per
 * attribute, then has the calculator compute that result's statistics. The running sums live in a
 * field that is reset at the start of each AverageAttributeResults call, so one instance serves
 * one call at a time.
 */
using System.Collections.Generic;

namespace ATSIICore.Report   {
  public class JobColorResultsAverager : IJobColorResultsAverager  {
    private readonly IJobColorResultCalculator jobColorResultCalculator;
    Dictionary<EAttributeType, JobColorResult> attributeToResultsSum;

    public JobColorResultsAverager() : this(new JobColorResultCalculator()) {}

    public JobColorResultsAverager(IJobColorResultCalculator jobColorResultCalculator)  {
      this.jobColorResultCalculator = jobColorResultCalculator;
    }

    /// <summary>
    /// For example, an attribute with 3 values under one color and 2 under another becomes one
    /// result with 5 values and the sum of both keys-out counts.
    /// </summary>
    public JobAttributeColorResults AverageAttributeResults(JobColorResults jobColorResults) {
      JobAttributeColorResults jobAttributeColorResults = new JobAttributeColorResults();
      attributeToResultsSum = new Dictionary<EAttributeType, JobColorResult>();
      foreach(ColorKey colorKey in jobColorResults.ColorKeys) {
        JobAttributeColorResults attributeColorResults = jobColorResults.GetJobAttributeColorResultsFor(colorKey);
        foreach(EAttributeType attributeType in attributeColorResults.AttributeTypes) {
          AddColorResultToAttributeColorResultsSum(attributeColorResults, attributeType);
        }
      }

      foreach(EAttributeType attributeType in new List<EAttributeType>(attributeToResultsSum.Keys)) {
        JobColorResult colorResult = attributeToResultsSum[attributeType];
        jobColorResultCalculator.CalculateJobColorResultValuesFromActualValues(colorResult);
        jobAttributeColorResults.SetJobColorResult(attributeType, colorResult);
      }
			return jobAttributeColorResults;
		}

    private void AddColorResultToAttributeColorResultsSum(JobAttributeColorResults attributeColorResults, EAttributeType attributeType) {
      if (attributeToResultsSum.ContainsKey(attributeType) ) {
        // The + operator builds a new object, so neither the stored sum nor the added color result
        // is changed.
        attributeToResultsSum[attributeType] += attributeColorResults.GetColorResultFor(attributeType);
      } else {
        // The first color's own JobColorResult is stored, not copied; if no other color has this
        // attribute, the calculator writes its statistics into that same object, which then also
        // ends up in the returned results.
        attributeToResultsSum[attributeType] = attributeColorResults.GetColorResultFor(attributeType);
      }
    }
  }
}
