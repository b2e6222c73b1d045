/*
 * Creates a batch knockoff item for party C1, whose one document is 100 with 30 paid, so 70 is
 * left. The tests work on the first line of its knockoff through the Details grid nested in the
 * item's detail view. Payments typed into the spin edit cell must lie within what is left. The
 * cell's button opens a PayForProject breakdown, and a receipt line's detail view opens a
 * PayForAccount breakdown; accepting either one takes its total. No breakdown opens for a line
 * that is not matched, for an empty value, for a locked editor or for the other kind of payment.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using PelriNo.Base.Win.Editors;
using PelriNo.BO;
using PelriNo.BO.AR;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class KnockoffLinesTests : AccountingTestBase {
        readonly KnockoffDetailItem line;
        readonly GridView grid;

        // The lines of a batch knockoff item's knockoff, nested in the item's detail view.
        public KnockoffLinesTests() {
            Doc("C1", 100m, 30m);
            BatchKnockoffItem payment = objectSpace.CreateObject<BatchKnockoffItem>();
            payment.KnockoffObj = NewKnockoff(payment, "C1");
            // The knockoff's line for the one C1 document.
            line = payment.KnockoffObj.Details[0];
            DetailView view = (DetailView)Show(application.CreateDetailView(objectSpace, payment, true)).View;
            grid = Grid(((IViewHolder)view.FindItem("Details")).View);
        }

        ButtonEditEx CellEditor(string fieldName) {
            // Throws InvalidCastException if the cell's editor is not a ButtonEditEx.
            return (ButtonEditEx)ShowEditor(grid, 0, fieldName);
        }

        // Clicks the open button; when a breakdown window opens, fills it and presses Accept.
        bool OpenAndAccept(ButtonEditEx edit, Action<object> fill) {
            // The window count taken before the click is the index a new popup window gets.
            int windows = application.ShowViewStrategy.Windows.Count;
            edit.PerformClick(edit.Properties.Buttons[0]);
            if (application.ShowViewStrategy.Windows.Count == windows) return false;
            Frame popup = application.ShowViewStrategy.Windows[windows];
            DialogController dialog = popup.GetController<DialogController>();
            // The breakdown can only be accepted; its Cancel action is not active.
            Assert.False(dialog.CancelAction.Active.ResultValue);
            fill(popup.View.CurrentObject);
            dialog.AcceptAction.DoExecute();
            // Accepting closes the popup, so the count is back to what it was before the click.
            Assert.Equal(windows, application.ShowViewStrategy.Windows.Count);
            return true;
        }

        [Fact]
        public void PaymentUpToWhatIsLeftIsPosted() {
            Assert.IsType<RepositoryItemSpinEdit>(grid.Columns["Payment"].ColumnEdit);
            // 70 is exactly 100 minus the 30 paid.
            Type(grid, 0, "Payment", "70");
            Assert.Equal(70m, line.Payment);
        }

        [Fact]
        public void NegativeOrExcessivePaymentIsRefused() {
            line.Payment = 20m;
            // "-5" is negative, "-" is not a number, and "71" is one more than the 70 left; each
            // one leaves the payment at 20.
            foreach (string typed in new[] { "-5", "-", "71" }) {
                Type(grid, 0, "Payment", typed);
                Assert.Equal(20m, line.Payment);
            }
        }

        [Fact]
        public void PayForProjectInGridTakesBreakdownTotal() {
            // Breakdowns open only on matched lines.
            line.Match = true;
            ButtonEditEx edit = CellEditor("PayForProjectAmt");
            Assert.True(OpenAndAccept(edit, breakdown => {
                ((PayForProject)breakdown).Lines.Add(new PayForProjectLine { Project = "P1", Amount = 10m });
                ((PayForProject)breakdown).Lines.Add(new PayForProjectLine { Project = "P2", Amount = 15m });
            }));
            // The editor holds 10 plus 15 while it is open, and the line only gets the total once
            // CloseEditor posts it.
            Assert.Equal(25m, edit.EditValue);
            grid.CloseEditor();
            Assert.Equal(25m, line.PayForProjectAmt);
        }

        // The detail view of a matched line of a receipt's knockoff.
        DetailView ReceiptLineView(out KnockoffDetailItem receiptLine) {
            // Created with new, not through the object space.
            ARReceipt receipt = new ARReceipt();
            receipt.KnockoffObj = NewKnockoff(receipt, "C1");
            receiptLine = receipt.KnockoffObj.Details[0];
            receiptLine.Match = true;
            return (DetailView)Show(application.CreateDetailView(objectSpace, receiptLine, true)).View;
        }

        [Fact]
        public void PayForAccountInReceiptLineDetailTakesBreakdownTotal() {
            DetailView view = ReceiptLineView(out KnockoffDetailItem receiptLine);
            ButtonEditEx edit = (ButtonEditEx)view.FindItem("PayForAccountAmt").Control;
            // An empty value opens no breakdown, while 0 does.
            edit.EditValue = null;
            Assert.False(OpenAndAccept(edit, null));
            edit.EditValue = 0m;
            Assert.True(OpenAndAccept(edit, breakdown =>
                ((PayForAccount)breakdown).Lines.Add(new PayForAccountLine { Account = "4000", Amount = 30m })));
            // In a detail view the editor is bound to the line, so the total reaches it without a
            // grid posting it.
            Assert.Equal(30m, receiptLine.PayForAccountAmt);
        }

        [Fact]
        public void LockedEditorOpensNoBreakdown() {
            DetailView view = ReceiptLineView(out _);
            foreach (string property in new[] { "PayForProjectAmt", "PayForAccountAmt" }) {
                DXPropertyEditor editor = (DXPropertyEditor)view.FindItem(property);
                editor.AllowEdit.SetItemValue("Locked", false);
                ButtonEditEx edit = (ButtonEditEx)editor.Control;
                // Focus raises the repository item's Enter before the click.
                edit.Focus();
                Assert.False(OpenAndAccept(edit, null));
            }
        }

        [Fact]
        public void UnmatchedLineOrOtherPaymentOpensNoBreakdown() {
            // The line is not matched yet.
            Assert.False(OpenAndAccept(CellEditor("PayForProjectAmt"), null));
            line.Match = true;
            // Even on a matched line, the batch item's line opens no PayForAccount breakdown,
            // unlike the receipt line.
            Assert.False(OpenAndAccept(CellEditor("PayForAccountAmt"), null));
        }
    }
}
