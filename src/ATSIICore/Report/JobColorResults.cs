/*
 * Accumulates per-zone results for a job in three indexes, all fed by each AddColorResult call:
 * results per color across all sheets, results per sheet and color, and targets with tolerances
 * per color and attribute. Readers walk ColorKeys or SheetNumbers and look results up. The lookup
 * methods throw for keys that were never added, and CombinationExists tells whether GetTargetFor
 * will find a value.
 */
using System;
using System.Collections.Generic;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Report  {
  public class JobColorResults {
    /// <summary>
    /// Every value for a color across all sheets, grouped by attribute.
    /// </summary>
    private readonly Dictionary<ColorKey, JobAttributeColorResults> colorKeyToJobAttributeColorResults;
    private readonly Dictionary<int, ColorKeyAndAttributeColorResults> sheetNumberToColorKeyResults;
    /// <summary>
    /// One TargetHolder per color and attribute pair, collecting every target seen for that pair.
    /// </summary>
    private readonly Dictionary<TColorKeyAndEAttribute, TargetHolder> colorKeyAndAttributeToTargets;

    public JobColorResults() {
      colorKeyToJobAttributeColorResults = new Dictionary<ColorKey, JobAttributeColorResults>();
      sheetNumberToColorKeyResults = new Dictionary<int, ColorKeyAndAttributeColorResults>();
      colorKeyAndAttributeToTargets = new Dictionary<TColorKeyAndEAttribute, TargetHolder>();
    }

    public int NumberSheets {
      // Number of distinct sheets that received at least one result.
      get { return new List<int>(sheetNumberToColorKeyResults.Keys).Count; }
    }

    /// <summary>
    /// Records the value in all three indexes, so the per-sheet and whole-job indexes always hold
    /// the same values.
    /// </summary>
    public void AddColorResult(int sheetNumber, String colorGroupName, String colorName, EAttributeType attributeType, double actualValue,
                               bool controlExceeded, double actionTolerance, double controlTolerance, double target) {
      ColorKey key = CreateKey(colorGroupName, colorName);

      AddColorResultForColorKeyMap(key, attributeType, actualValue, controlExceeded);
      AddColorResultForSheetNumberColorKeyMap(sheetNumber, key, attributeType, actualValue, controlExceeded);
      AddTargetDataForTargetMap(key, attributeType, actionTolerance, controlTolerance, target);
    }

    ///<summary>
    ///List of color keys
    ///</summary>
    public virtual IEnumerable<ColorKey> ColorKeys {
      // A copy of the keys in dictionary order, not sorted.
      get { return new List<ColorKey>(colorKeyToJobAttributeColorResults.Keys); }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a sheet number that has no results.
    /// </summary>
    public ColorKeyAndAttributeColorResults GetColorKeyAttributeResultFor(int sheetNumber) {
      return sheetNumberToColorKeyResults[sheetNumber];
    }

    /// <summary>
    /// List of sheet numbers, sorted in ascending order.
    /// </summary>
    public virtual IEnumerable<int> SheetNumbers {
      get {
        List<int> lstSheetNumbers = new List<int>(sheetNumberToColorKeyResults.Keys);
        lstSheetNumbers.Sort();

        return lstSheetNumbers;
      }
    }

    public int NumberColorKeys {
      get { return new List<ColorKey>(colorKeyToJobAttributeColorResults.Keys).Count; }
    }

    public JobAttributeColorResults GetJobAttributeColorResultsFor(ColorKey colorKey) {
      return colorKeyToJobAttributeColorResults[colorKey];
    }

    public virtual JobAttributeColorResults GetJobAttributeColorResultsFor(int sheetNumber, ColorKey colorKey) {
      return sheetNumberToColorKeyResults[sheetNumber].GetJobAttributeColorResultsFor(colorKey);
    }

    /// <summary>
    /// Return the target for a color per attribute
    /// </summary>
    /// <param name="colorKey"></param>
    /// <param name="attributeType"></param>
    /// <returns></returns>
    public virtual TarTolData GetTargetFor(ColorKey colorKey, EAttributeType attributeType) {
      // Throws KeyNotFoundException when the pair was never added.
      return colorKeyAndAttributeToTargets[new TColorKeyAndEAttribute(colorKey, attributeType)].CreateTarTolData();
    }

    /// <summary>
    /// Return true if a color and attribute combination have been encountered.
    /// </summary>
    /// <param name="colorKey"></param>
    /// <param name="attributeType"></param>
    /// <returns></returns>
    public virtual bool CombinationExists(ColorKey colorKey, EAttributeType attributeType) {
      TColorKeyAndEAttribute key = new TColorKeyAndEAttribute(colorKey, attributeType);
      return colorKeyAndAttributeToTargets.ContainsKey(key);
    }

    private static ColorKey CreateKey(String colorGroupName, String colorName) {
      // ColorKey takes the name before the group, the reverse of this method's parameter order.
      return new ColorKey(colorName, colorGroupName);
    }

    private void AddColorResultForColorKeyMap(ColorKey key, EAttributeType attributeType, double actualValue, bool controlExceeded) {
      if (!colorKeyToJobAttributeColorResults.ContainsKey(key))
        colorKeyToJobAttributeColorResults[key] = new JobAttributeColorResults();

      colorKeyToJobAttributeColorResults[key].AddColorResult(attributeType, actualValue, controlExceeded);
    }

    private void AddColorResultForSheetNumberColorKeyMap(int sheetNumber, ColorKey key, EAttributeType attributeType, double actualValue, bool controlExceeded) {
      if (!sheetNumberToColorKeyResults.ContainsKey(sheetNumber))
        sheetNumberToColorKeyResults.Add(sheetNumber, new ColorKeyAndAttributeColorResults());

      sheetNumberToColorKeyResults[sheetNumber].AddJobAttributeResult(key, attributeType, actualValue, controlExceeded);
    }

    private void AddTargetDataForTargetMap(ColorKey colorKey, EAttributeType attributeType, double actionTolerance, double controlTolerance, double target) {
      TColorKeyAndEAttribute key = new TColorKeyAndEAttribute(colorKey, attributeType);

      TargetHolder holder = null;
      if (!colorKeyAndAttributeToTargets.ContainsKey(key)) {
        // Tolerances are taken only from the first result for a pair; later results add just their
        // target.
        holder= new TargetHolder(actionTolerance, controlTolerance);
        colorKeyAndAttributeToTargets.Add(key, holder);
        }
      else {
        holder = colorKeyAndAttributeToTargets[key];
      }
      holder.AddTarget(target);
    }
  }
}
