/*
 * NUnit tests that pin down how G7Utility sorts gray-balance and neutral-tint patches into
 * highlight range, highlight contrast and shadow contrast, and what it returns for anything else.
 * The cases come from TargetColor factory overloads and ColorBar.TPatchSignature values and go
 * through both static and instance members of G7Utility. SetUp runs before each test and builds a
 * new utility and a shared ColorData, so no test sees state left by another. Most tests hold every
 * input fixed except one tint percentage, density response, standard type or patch type, so each
 * failure points to one rule.
 */
using System;
using ATSIICore.Media;
using NUnit.Framework;
using ATSIICore.Targets;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using Rhino.Mocks;

namespace ATSIICore.Standards.G7
{
  [TestFixture]
  public class TestG7Utility
  {
    /// <summary>
    /// A new instance per test, used for the instance members such as GetG7PatchType,
    /// GetNeutralDensityCMYTarget and the patch-name lookups.
    /// </summary>
    private G7Utility _g7Utility;
    /// <summary>
    /// Every target color in the fixture shares this one ColorData, so measured color never affects
    /// an outcome here; only percentages, patch kind, response and standard vary.
    /// </summary>
    private ColorData _colorData;

    [SetUp]
    public void SetUp()
    {
      _g7Utility = new G7Utility();
      _colorData = new ColorData(new CIELABCOORD(50, 1.4, -2.3),
                                 EIllumObs.D50_2,
                                 EDensityStatus.T);
    }

    #region TargetColor versions

    [Test]
    public void test_IsGrayBalanceHightlightRange_NotGBTargetColor()
    {
      // A solid is not a gray balance, so each of the three gray-balance checks must return false
      // whatever its data.
      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightRange(TargetColor.CreateSolid("Solid 1", "My Colors", _colorData)));
    }

    [Test]
    public void test_IsGrayBalanceShadowContrast_NotGBTargetColor() {
      Assert.IsFalse(G7Utility.IsGrayBalanceShadowContrast(TargetColor.CreateSolid("Solid 1", "My Colors", _colorData)));
    }

    [Test]
    public void test_IsGrayBalanceHighlightContrast_NotGBTargetColor() {
      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightContrast(TargetColor.CreateSolid("Solid 1", "My Colors", _colorData)));
    }

    [Test]
    public void test_IsGrayBalanceHightlightRange_NotCorrectTintPercentages()
    {

      // Each case moves one tint one point off the accepted 50/40/40 triple (third tint 41, then
      // first 51, then second 41). All three fail, which shows the match is exact per channel and
      // has no tolerance.
      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightRange(
                   TargetColor.CreateGrayBalance("My Group",

                                        "Solid 2", "The Solids", _colorData, 50,
                                        "Solid 3", "The Solids", _colorData, 40,
                                        "Solid 4", "The Solids", _colorData, 41)));

      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightRange(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 51,
                                         "Solid 3", "The Solids", _colorData, 40,
                                         "Solid 4", "The Solids", _colorData, 40)));

      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightRange(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2","The Solids", _colorData, 50,
                                         "Solid 3", "The Solids", _colorData, 41,
                                         "Solid 4", "The Solids", _colorData, 40)));



    }

    [Test]
    public void test_IsGrayBalanceHighlightRange_Yes()
    {
      // 50/40/40 is the triple that counts as highlight range in these tests.
      Assert.IsTrue(G7Utility.IsGrayBalanceHighlightRange(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 50,
                                         "Solid 3", "The Solids", _colorData, 40,
                                         "Solid 4", "The Solids", _colorData, 40)));
    }

    [Test]
    public void test_IsGrayBalanceShadowContrast_NotCorrectTintPercentages()
    {
      // Shadow contrast expects 75/66/66. The cases move the third, then the first, then the
      // second tint by one, and each must be rejected.
      Assert.IsFalse(G7Utility.IsGrayBalanceShadowContrast(
                   TargetColor.CreateGrayBalance("My Group",
                                        "Solid 2", "The Solids", _colorData, 75,
                                        "Solid 3", "The Solids", _colorData, 66,
                                        "Solid 4", "The Solids", _colorData, 67)));

      Assert.IsFalse(G7Utility.IsGrayBalanceShadowContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 76,
                                         "Solid 3", "The Solids", _colorData, 66,
                                         "Solid 4", "The Solids", _colorData, 66)));

      Assert.IsFalse(G7Utility.IsGrayBalanceShadowContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 75,
                                         "Solid 3", "The Solids", _colorData, 65,
                                         "Solid 4", "The Solids", _colorData, 66)));

    }

    [Test]
    public void test_IsGrayBalanceShadowContrast_Yes()
    {
      // The exact 75/66/66 triple is the accepted shadow contrast case.
      Assert.IsTrue(G7Utility.IsGrayBalanceShadowContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 75,
                                         "Solid 3", "The Solids", _colorData, 66,
                                         "Solid 4", "The Solids", _colorData, 66)));
    }

    [Test]
    public void test_IsGrayBalanceHighlightContrast_NotCorrectTintPercents() {
      // Highlight contrast expects 25/19/19. Here the off-by-one values are 20 in the third tint,
      // 26 in the first and 18 in the second.
      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightContrast(
                   TargetColor.CreateGrayBalance("My Group",
                                        "Solid 2", "The Solids", _colorData, 25,
                                        "Solid 3", "The Solids", _colorData, 19,
                                        "Solid 4", "The Solids", _colorData, 20)));

      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 26,
                                         "Solid 3", "The Solids", _colorData, 19,
                                         "Solid 4", "The Solids", _colorData, 19)));

      Assert.IsFalse(G7Utility.IsGrayBalanceHighlightContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 25,
                                         "Solid 3", "The Solids", _colorData, 18,
                                         "Solid 4", "The Solids", _colorData, 19)));

    }

    [Test]
    public void test_IsGrayBalanceHighlightContrast_Yes() {
      // The exact 25/19/19 triple is the accepted highlight contrast case.
      Assert.IsTrue(G7Utility.IsGrayBalanceHighlightContrast(
                    TargetColor.CreateGrayBalance("My Group",
                                         "Solid 2", "The Solids", _colorData, 25,
                                         "Solid 3", "The Solids", _colorData, 19,
                                         "Solid 4", "The Solids", _colorData, 19)));
    }

    [Test]
    public void test_GetG7PatchType_Not_GrayTint()
    {
      // Assert.Fail raises NUnit's assertion exception, which is not an ApplicationException, so
      // it gets past the catch and fails the test when no throw happens.
      try
      {
        var target = TargetColor.CreateSolid("Boo", "You", _colorData);
        _g7Utility.GetG7PatchType(target);
        Assert.Fail("should have thrown");
      }
      catch(ApplicationException e)
      {
        // Reaching the catch block is the pass condition; this assert only records that the
        // exception arrived.
        Assert.IsNotNull(e);
      }
    }

    [Test]
    public void test_GetG7PatchType_TargetColor_Not_ValidTints()
    {
      try 
      {
        // 75/66/67 is one point off shadow contrast. GetG7PatchType throws for it instead of
        // returning INVALID, unlike GetNeutralTintPatchType later in this fixture.
        var target = TargetColor.CreateGrayBalance("My Group",
                                                  "Solid 2", "The Solids", _colorData, 75,
                                                  "Solid 3", "The Solids", _colorData, 66,
                                                  "Solid 4", "The Solids", _colorData, 67);
                                         
        
        _g7Utility.GetG7PatchType(target);
        Assert.Fail("should have thrown");
      } 
      catch (ApplicationException e)
      {
        Assert.IsNotNull(e);
      }
    }

    [Test]
    public void test_GetG7PatchType_TargetColor_HighlightRange()
    {
      var target = TargetColor.CreateGrayBalance("My Group",
                                                "Solid 2", "The Solids", _colorData, 50,
                                                "Solid 3", "The Solids", _colorData, 40,
                                                "Solid 4", "The Solids", _colorData, 40);
      
      // The same triples that pass the static range checks map one-to-one onto the patch enum:
      // 50/40/40 gives HIGHLIGHT_RANGE.
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_RANGE, _g7Utility.GetG7PatchType(target));
    }

    [Test]
    public void test_GetG7PatchType_TargetColor_ShadowContrast()
    {
      var target = TargetColor.CreateGrayBalance("My Group",
                                            "Solid 2", "The Solids", _colorData, 75,
                                            "Solid 3", "The Solids", _colorData, 66,
                                            "Solid 4", "The Solids", _colorData, 66);
       
      // 75/66/66 gives SHADOW_CONTRAST.
      Assert.AreEqual(EG7GrayBalancePatch.SHADOW_CONTRAST, _g7Utility.GetG7PatchType(target));
    }

    [Test]
    public void test_GetG7PatchType_TargetColor_HighlightContrast() {
      var target = TargetColor.CreateGrayBalance("My Group",
                                                "Solid 2", "The Solids", _colorData, 25,
                                                "Solid 3", "The Solids", _colorData, 19,
                                                "Solid 4", "The Solids", _colorData, 19);

      // 25/19/19 gives HIGHLIGHT_CONTRAST.
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_CONTRAST, _g7Utility.GetG7PatchType(target));

    }
    #endregion



    #region ColorBar.TPatchSignature versions




    [Test]
    public void test_GetG7PatchType_TargetColor_Not_GrayTint()
    {
      try
      {
        // A SOLID signature must throw whatever its numbers are; the -1 values simply fill the six
        // integer slots.
        _g7Utility.GetG7PatchType(new ColorBar.TPatchSignature(ColorBar.EPatchType.SOLID, 1, -1, -1, -1, -1, -1));
        Assert.Fail("should have thrown");
      }
      catch (ApplicationException e)
      {
        Assert.IsNotNull(e);
      }
    }

    [Test]
    public void test_GetG7PatchType_Not_ValidTints()
    {
      try
      {
        // In these GRAYTINT signatures the last three integers act as the tint percentages and
        // match the TargetColor triples; 50/40/30 matches no G7 patch, so this throws.
        _g7Utility.GetG7PatchType(new ColorBar.TPatchSignature(ColorBar.EPatchType.GRAYTINT,
                                                               1, 2, 3, 50, 40, 30));
        Assert.Fail("should have thrown");
      }
      catch (ApplicationException e)
      {
        Assert.IsNotNull(e);
      }
    }

    [Test]
    public void test_GetG7PatchType_HighlightRange()
    {
      // The leading 1, 2, 3 stay the same in every signature case, and only the trailing triple
      // decides the result: 50/40/40 is highlight range.
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_RANGE, 
                              _g7Utility.GetG7PatchType(new ColorBar.TPatchSignature
                                                        (ColorBar.EPatchType.GRAYTINT,
                                                               1, 2, 3, 50, 40, 40)));

     

    }

    [Test]
    public void test_GetG7PatchType_ShadowContrast()
    {

      // The trailing 75/66/66 gives shadow contrast.
      Assert.AreEqual(EG7GrayBalancePatch.SHADOW_CONTRAST,
                              _g7Utility.GetG7PatchType(new ColorBar.TPatchSignature
                                                        (ColorBar.EPatchType.GRAYTINT,
                                                               1, 2, 3, 75, 66, 66)));
    }

    [Test]
    public void test_GetG7PatchType_HighlightContrast()
    {

      // The trailing 25/19/19 gives highlight contrast.
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_CONTRAST,
                              _g7Utility.GetG7PatchType(new ColorBar.TPatchSignature
                                                        (ColorBar.EPatchType.GRAYTINT,
                                                               1, 2, 3, 25, 19, 19)));
    }
    #endregion

    [Test]
    public void test_IsG7GrayBalance_HC()
    {
      // This overload tags each component with a standard type. IsG7GrayBalance needs a valid G7
      // triple and G7 on the components, and all three recognised triples pass.
      Assert.IsTrue(G7Utility.IsG7GrayBalance(TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 25, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 19, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 19, EStandardType.G7)));
    }

    [Test]
    public void test_IsG7GrayBalance_HR()
    {
      Assert.IsTrue(G7Utility.IsG7GrayBalance(TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 50, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 40, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 40, EStandardType.G7)));
    }

    [Test]
    public void test_IsG7GrayBalance_SC()
    {
      Assert.IsTrue(G7Utility.IsG7GrayBalance(TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 75, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 66, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 66, EStandardType.G7)));
    }

    [Test]
    public void test_IsG7GrayBalance_NotGrayTint()
    {
      // A solid is rejected before any percentage or standard is looked at.
      Assert.IsFalse(G7Utility.IsG7GrayBalance(TargetColor.CreateSolid("Blah", "Bleh", _colorData)));
    }

    [Test]
    public void test_IsG7GrayBalance_NotRightPercentage()
    {
      // All components are G7, but 50/50/50 is not a recognised triple, so the percentage rule
      // alone makes it fail.
      Assert.IsFalse(G7Utility.IsG7GrayBalance(TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 50, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 50, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 50, EStandardType.G7)));
    }

    [Test]
    public void test_IsG7GrayBalance_NotG7StandardType()
    {
      // Each case keeps the valid 50/40/40 triple and sets NONE on a single component, so any
      // failure can only come from that component's standard type, whichever position it is in.
      var target_case_1 = TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 50, EStandardType.NONE,
                              "Solid 3", "The Solids", _colorData, 40, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 40, EStandardType.G7);

      var target_case_2 = TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 50, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 40, EStandardType.NONE,
                              "Solid 4", "The Solids", _colorData, 40, EStandardType.G7);

      var target_case_3 = TargetColor.CreateGrayBalance(
                              "My Group",
                              "Solid 2", "The Solids", _colorData, 50, EStandardType.G7,
                              "Solid 3", "The Solids", _colorData, 40, EStandardType.G7,
                              "Solid 4", "The Solids", _colorData, 40, EStandardType.NONE);

      Assert.IsFalse(G7Utility.IsG7GrayBalance(target_case_1));
      Assert.IsFalse(G7Utility.IsG7GrayBalance(target_case_2));
      Assert.IsFalse(G7Utility.IsG7GrayBalance(target_case_3));
    }

    [Test]
    public void Test_IsGrayBalanceHighlightRange_PatchSignature_WrongPatchType()
    {
      // The one-argument constructor builds a MAGIC signature with no tints given, and the check
      // must reject it on patch type alone.
      var sig = new ColorBar.TPatchSignature(ColorBar.EPatchType.MAGIC);
      Assert.IsFalse(_g7Utility.IsGrayBalanceHighlightRange(sig));
    }

    [Test]
    public void Test_IsGrayBalanceHighlightRange_PatchSignature_WrongTintPercentages()
    {
      // Here the off-by-one values are 51 in the first tint, 41 in the second and 39 in the third.
      // This shows the signature overload is as strict as the TargetColor one.
      var sig = new ColorBar.TPatchSignature(ColorBar.EPatchType.GRAYTINT,1,2,3,51,40,40);
      Assert.IsFalse(_g7Utility.IsGrayBalanceHighlightRange(sig));

      sig = new ColorBar.TPatchSignature(ColorBar.EPatchType.GRAYTINT, 1, 2, 3, 50, 41, 40);
      Assert.IsFalse(_g7Utility.IsGrayBalanceHighlightRange(sig));

      sig = new ColorBar.TPatchSignature(ColorBar.EPatchType.GRAYTINT, 1, 2, 3, 50, 40, 39);
      Assert.IsFalse(_g7Utility.IsGrayBalanceHighlightRange(sig));

    }

    [Test]
    public void Test_IsGrayBalanceHighlightRange_PatchSignature()
    {
      // The matching 50/40/40 signature is accepted.
      var sig = new ColorBar.TPatchSignature(ColorBar.EPatchType.GRAYTINT, 1, 2, 3, 50, 40, 40);
      Assert.IsTrue(_g7Utility.IsGrayBalanceHighlightRange(sig));
    }

    [Test]
    public void test_GetNeutralDensityCMYTarget_HighlightRange()
    {
      var target_color = TargetColor.CreateGrayBalance("My Group",
                                "Solid 2", "The Solids", _colorData, 50, EStandardType.G7,
                                "Solid 3", "The Solids", _colorData, 40, EStandardType.G7,
                                "Solid 4", "The Solids", _colorData, 40, EStandardType.G7);

      // CMY neutral density targets are fixed per patch: highlight range 0.54, highlight contrast
      // 0.25, shadow contrast 0.90. Assert.AreEqual on doubles with no tolerance needs the
      // returned value to equal these literals exactly.
      Assert.AreEqual(0.54, _g7Utility.GetNeutralDensityCMYTarget(target_color));

    }

    [Test]
    public void test_GetNeutralDensityCMYTarget_HighlightContrast()
    {
      var target_color = TargetColor.CreateGrayBalance("My Group",
                                "Solid 2", "The Solids", _colorData, 25, EStandardType.G7,
                                "Solid 3", "The Solids", _colorData, 19, EStandardType.G7,
                                "Solid 4", "The Solids", _colorData, 19, EStandardType.G7);

      // 25/19/19 with all components G7 gives 0.25.
      Assert.AreEqual(0.25, _g7Utility.GetNeutralDensityCMYTarget(target_color));
    }

    [Test]
    public void test_GetNeutralDensityCMYTarget_ShadowContrast()
    {
      var target_color = TargetColor.CreateGrayBalance("My Group",
                                 "Solid 2", "The Solids", _colorData, 75, EStandardType.G7,
                                 "Solid 3", "The Solids", _colorData, 66, EStandardType.G7,
                                 "Solid 4", "The Solids", _colorData, 66, EStandardType.G7);

      // 75/66/66 with all components G7 gives 0.90.
      Assert.AreEqual(0.90, _g7Utility.GetNeutralDensityCMYTarget(target_color));
    }

    [Test]
    public void test_GetNeutralDensityCMYTarget_notG7()
    {
      var target_color = TargetColor.CreateGrayBalance("My Group",
                          "Solid 2", "The Solids", _colorData, 60, EStandardType.G7,
                          "Solid 3", "The Solids", _colorData, 40, EStandardType.G7,
                          "Solid 4", "The Solids", _colorData, 20, EStandardType.G7);

      // 60/40/20 is not a G7 triple. Here the method returns 0.0 rather than throwing, unlike
      // GetG7PatchType.
      Assert.AreEqual(0.0, _g7Utility.GetNeutralDensityCMYTarget(target_color));
    }

    [Test]
    public void test_GetNeutralDensityCMYTarget_notGB()
    {
      //create a solid target color that requires a G7 neutral density
      var target_color = TargetColor.CreateSolid("", "", _colorData, EDensityResponse.Status_T, EStandardType.G7);
      // A solid that is marked G7 still gets 0.0, so the standard type alone does not produce a
      // CMY target.
      Assert.AreEqual(0.0, _g7Utility.GetNeutralDensityCMYTarget(target_color));
    }

    [Test]
    public void Test_IsValidNeutralTintPatch_GetNeutralTintDensityTarget()
    {
      // A neutral tint is valid only with Visual response, the G7 standard and a percentage of 25,
      // 50 or 75. Its K densities (0.22, 0.5, 0.9) are not the same as the CMY ones for highlight
      // contrast and highlight range.
      var tint = TargetColor.CreateTint("My Color","My Group",_colorData,25,EDensityResponse.Visual, EStandardType.G7);

      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_CONTRAST,G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsTrue(G7Utility.IsValidNeutralTintPatch(tint),"Valid tint percent 1");
      Assert.AreEqual(0.22, _g7Utility.GetNeutralTintDensityTarget(tint));

      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 50, EDensityResponse.Visual, EStandardType.G7);
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_RANGE, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsTrue(G7Utility.IsValidNeutralTintPatch(tint), "Valid tint percent 2");
      Assert.AreEqual(0.5, _g7Utility.GetNeutralTintDensityTarget(tint));

      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 75, EDensityResponse.Visual, EStandardType.G7);
      Assert.AreEqual(EG7GrayBalancePatch.SHADOW_CONTRAST, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsTrue(G7Utility.IsValidNeutralTintPatch(tint), "Valid tint percent 3");
      Assert.AreEqual(0.9, _g7Utility.GetNeutralTintDensityTarget(tint));

      //tint percent is incorrect
      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 24, EDensityResponse.Visual, EStandardType.G7);
      // 24 is one below highlight contrast. The tint is INVALID, not valid, and has a density
      // target of 0, so failure is shown by values and not by exceptions.
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsFalse(G7Utility.IsValidNeutralTintPatch(tint), "Wrong tint percentage");
      Assert.AreEqual(0, _g7Utility.GetNeutralTintDensityTarget(tint));


      //response is incorrect
      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 25, EDensityResponse.Status_T, EStandardType.G7);
      // The same 25% tint fails with the Status_T response, so the response is part of validity.
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsFalse(G7Utility.IsValidNeutralTintPatch(tint), "Wrong response");
      Assert.AreEqual(0, _g7Utility.GetNeutralTintDensityTarget(tint));

      //This does not have a G7 standard
      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 25, EDensityResponse.Visual, EStandardType.ISO);
      // An ISO standard fails even though the percentage and response are correct.
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsFalse(G7Utility.IsValidNeutralTintPatch(tint), "Wrong standard");
      Assert.AreEqual(0, _g7Utility.GetNeutralTintDensityTarget(tint));

      //This is a gray balance, not the right type of color! We need a gray tint
      tint = TargetColor.CreateGrayBalance("My Group",
                          "Solid 2", "The Solids", _colorData, 75, EStandardType.G7,
                          "Solid 3", "The Solids", _colorData, 66, EStandardType.G7,
                          "Solid 4", "The Solids", _colorData, 66, EStandardType.G7);
      // A gray balance with a valid shadow contrast triple is still INVALID here, because only
      // single tints qualify.
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(tint));
      Assert.IsFalse(G7Utility.IsValidNeutralTintPatch(tint), "Wrong color type");
      Assert.AreEqual(0, _g7Utility.GetNeutralTintDensityTarget(tint));
    }

    [Test]
    public void Test_GetNeutralTintPatchType()
    {
      var tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 25, EDensityResponse.Visual, EStandardType.G7);
      // The integer overload looks only at the percentage, so response and standard play no part
      // in this mapping.
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_CONTRAST, G7Utility.GetNeutralTintPatchType(tint.TintPercent1));

      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 50, EDensityResponse.Visual, EStandardType.G7);
      Assert.AreEqual(EG7GrayBalancePatch.HIGHLIGHT_RANGE, G7Utility.GetNeutralTintPatchType(tint.TintPercent1));

      tint = TargetColor.CreateTint("My Color", "My Group", _colorData, 75, EDensityResponse.Visual, EStandardType.G7);
      Assert.AreEqual(EG7GrayBalancePatch.SHADOW_CONTRAST, G7Utility.GetNeutralTintPatchType(tint.TintPercent1));

      // Values that are not exactly 25, 50 or 75 give INVALID, including 0 and 100.
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(0));
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(33));
      Assert.AreEqual(EG7GrayBalancePatch.INVALID, G7Utility.GetNeutralTintPatchType(100));
    }

    [Test]
    public void Test_GetGrayTintPatchName()
    {
      // Gray-balance patch names are the patch abbreviation followed by _CMY.
      Assert.AreEqual("HC_CMY",_g7Utility.GetGrayTintPatchName(EG7GrayBalancePatch.HIGHLIGHT_CONTRAST));
      Assert.AreEqual("HR_CMY",_g7Utility.GetGrayTintPatchName(EG7GrayBalancePatch.HIGHLIGHT_RANGE));
      Assert.AreEqual("SC_CMY", _g7Utility.GetGrayTintPatchName(EG7GrayBalancePatch.SHADOW_CONTRAST));
    }

    [Test]
    [ExpectedException(typeof(ApplicationException))]
    public void Test_GetGrayTintPatchName_Invalid()
    {
      // INVALID has no name, and the method throws rather than returning an empty string.
      _g7Utility.GetGrayTintPatchName(EG7GrayBalancePatch.INVALID);
    }

    [Test]
    public void Test_GetNeutralTintPatchName()
    {
      // A default signature with only ITintPercent1 set is enough, so the neutral name comes from
      // that percentage alone: 25 gives HC_K, 50 gives HR_K, 75 gives SC_K.
      ColorBar.TPatchSignature sig = new ColorBar.TPatchSignature();
      sig.ITintPercent1 = 25;
      Assert.AreEqual("HC_K", _g7Utility.GetNeutralTintPatchName(sig));

      sig.ITintPercent1 = 50;
      Assert.AreEqual("HR_K", _g7Utility.GetNeutralTintPatchName(sig));

      sig.ITintPercent1 = 75;
      Assert.AreEqual("SC_K", _g7Utility.GetNeutralTintPatchName(sig));

    }

    [Test]
    [ExpectedException(typeof(ApplicationException))]
    public void Test_GetNeutralTintPatchName_Invalid()
    {
      ColorBar.TPatchSignature sig = new ColorBar.TPatchSignature();
      // 47 maps to no neutral patch, so the name lookup throws ApplicationException.
      sig.ITintPercent1 = 47;
      _g7Utility.GetNeutralTintPatchName(sig);
    }




  }
}
