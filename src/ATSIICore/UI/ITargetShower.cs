/*
 * Declares the UI calls that open a modal editor for each kind of target, plus an error message
 * box. Each editor returns a DialogResult so the caller can tell how the dialog closed. Each
 * editor also takes three lists of attribute types, which separately control which target, action
 * tolerance and control tolerance fields may be edited.
 */
using System;
using System.Collections.Generic;
using ATSIICore.Targets;
using System.Windows.Forms;

namespace ATSIICore.UI
{
   public interface ITargetShower
   {
      /// <summary>
      /// Of the five editors, only the ink and paper editors take extra flags, such as whether the
      /// scan may be updated.
      /// </summary>
      DialogResult PopupTargetInkEditor(TargetInk targetInk, bool bAllowUpdateScan, bool allowSaveAndCreateAnother, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);
      DialogResult PopupTargetOverprintEditor(TargetOverprint targetOverprint, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);
      DialogResult PopupTarget3ColorOverprintEditor(Target3ColorOverprint target3ColorOverprint, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);
      DialogResult PopupTargetGrayBalanceEditor(TargetGrayBalance targetGrayBalance, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);
      DialogResult PopupTargetPaperEditor(TargetPaper targetPaper, bool allowLabChange, bool allowUpdateScan, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);
      void PopupErrorMessageBox(Exception ex);
   }
}
