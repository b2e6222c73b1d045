/*
 * Shows a detail view of a document with a DocDate and clicks the Plus button of its DocDate
 * editor. The click opens a window over a DocDateObject that starts with the document's date, and
 * accepting that window writes the chosen date back to the document; when the editor is read-only,
 * no window opens.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors.Controls;
using PelriNo.Accounting.BO;
using PelriNo.BO;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class DocDateEditorTests : AccountingTestBase {
        readonly AccountDoc doc;
        readonly DetailView view;

        public DocDateEditorTests() {
            doc = Doc("C1", 10m, 0m);
            doc.DocDate = new DateTime(2026, 1, 10);
            view = application.CreateDetailView(objectSpace, doc, true);
        }

        DateTimeEdit ShowAndClickPlus() {
            Show(view);
            DateTimeEdit edit = (DateTimeEdit)view.FindItem("DocDate").Control;
            // Single throws unless the editor has exactly one Plus button.
            edit.PerformClick(edit.Properties.Buttons.Single(button => button.Kind == ButtonPredefines.Plus));
            return edit;
        }

        [Fact]
        public void PlusOpensDateViewWhoseAcceptedDateIsTaken() {
            Assert.False(ShowAndClickPlus().CanShowPopupOnEnter);
            // The date window is the last one shown, after the document's own window.
            Frame dateWindow = application.ShowViewStrategy.Windows.Last();
            DocDateObject date = (DocDateObject)dateWindow.View.CurrentObject;
            Assert.Equal(doc.DocDate, date.DocDate);
            date.DocDate = new DateTime(2026, 2, 1);
            dateWindow.GetController<DialogController>().AcceptAction.DoExecute();
            Assert.Equal(new DateTime(2026, 2, 1), doc.DocDate);
        }

        [Fact]
        public void ReadOnlyEditorOpensNoDateView() {
            ((DXPropertyEditor)view.FindItem("DocDate")).AllowEdit.SetItemValue("Locked", false);
            ShowAndClickPlus();
            // Only the document's own window is open.
            Assert.Single(application.ShowViewStrategy.Windows);
        }
    }
}
