/*
 * Holds one JobColorResult per attribute type, created either on the first AddColorResult for that
 * type or supplied once through SetJobColorResult.
 */
using System;
using System.Collections.Generic;

  namespace ATSIICore.Report {
   public class JobAttributeColorResults {
    private readonly Dictionary<EAttributeType, JobColorResult> attributeToColorResults;

    public JobAttributeColorResults() {
      attributeToColorResults = new Dictionary<EAttributeType, JobColorResult>();
    }

    /// <summary>
    /// Creates the attribute's result on first use, then appends the value to it.
    /// </summary>
    public void AddColorResult(EAttributeType attributeType, double actualValue, bool controlExceeded) {
      if(!attributeToColorResults.ContainsKey(attributeType)) {
        attributeToColorResults.Add(attributeType, new JobColorResult());
      }
      attributeToColorResults[attributeType].AddResult(actualValue, controlExceeded);
    }

    /// <summary>
    /// Throws if the attribute already has a result, whereas AddColorResult merges into the
    /// existing one.
    /// </summary>
    public void SetJobColorResult(EAttributeType attributeType, JobColorResult jobColorResult) {
      if(!attributeToColorResults.ContainsKey(attributeType)) {
        attributeToColorResults.Add(attributeType, jobColorResult);
      } else {
        throw new ApplicationException("The EAttributeType "+attributeType+" has already been added to this object");
      }
    }

    public List<EAttributeType> AttributeTypes {
      // Returns a copy of the keys in dictionary order.
      get { return new List<EAttributeType>(attributeToColorResults.Keys); }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an attribute that was never added.
    /// </summary>
    public virtual JobColorResult GetColorResultFor(EAttributeType attributeType) {
      return attributeToColorResults[attributeType];
    }
  }
}
