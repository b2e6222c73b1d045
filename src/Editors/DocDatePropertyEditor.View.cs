/*
 * Edits the document date through a popup detail view that works on a nested object space. The
 * chosen date comes back to the editor only when that space commits.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.XtraEditors;
using PelriNo.Accounting.BO;

namespace PelriNo.Accounting.Win.Editors {
    public partial class DocDatePropertyEditor {
        /// <summary>
        /// Shows the date in a modal view; accepting it puts the chosen date into the editor.
        /// </summary>
        void ShowDateEditView() {
            DateEdit dateEdit = (DateEdit)Control;
            IObjectSpace popupObjectSpace = objectSpace.CreateNestedObjectSpace();
            DocDateObject popupObject = popupObjectSpace.CreateObject<DocDateObject>();
            // A value that is not a DateTime, such as null, leaves DocDate at its default.
            if (dateEdit.EditValue is DateTime) popupObject.DocDate = (DateTime)dateEdit.EditValue;
            // The dialog below has SaveOnAccept set, so accepting commits the space and fires this
            // handler. Cancel closes the popup without committing, so the editor keeps its old
            // value.
            popupObjectSpace.Committed += (s, e) => dateEdit.EditValue = popupObject.DocDate;

            ShowViewParameters svp = new ShowViewParameters() { TargetWindow = TargetWindow.NewModalWindow };
            svp.CreatedView = application.CreateDetailView(popupObjectSpace, popupObject, true);
            DialogController dc = application.CreateController<DialogController>();
            dc.SaveOnAccept = true;
            svp.Controllers.Add(dc);
            application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
    }
}
