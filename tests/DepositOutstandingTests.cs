/*
 * Shows a list of three outstanding rows over documents of party C1: plain owes 150, forex owes
 * 200 less 50 paid and has a currency rate, and transferred is already ticked with its full 80
 * taken. The tests check that only TakenAmt, Checked and ForexPostingDate can be edited, that
 * ticking takes what is owed and unticking gives it back, that typed amounts are held between zero
 * and what is owed, that a transferred row cannot be unticked, and that the forex row carries a
 * posting date only while ticked.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.XtraGrid.Views.Grid;
using PelriNo.BO;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class DepositOutstandingTests : AccountingTestBase {
        readonly DepositOutstandingItem plain, forex, transferred;
        readonly Frame window;
        readonly GridView grid;

        public DepositOutstandingTests() {
            plain = Row(Doc("C1", 150m, 0m), new DateTime(2026, 3, 1));
            forex = Row(Doc("C1", 200m, 50m), new DateTime(2026, 3, 9));
            // Only this row's document has a currency rate and a DocDate that differs from the
            // row's DocumentDate.
            forex.AccountDoc.CurrencyRate = 1.5m;
            forex.AccountDoc.DocDate = new DateTime(2026, 3, 5);
            transferred = Row(Doc("C1", 80m, 0m), new DateTime(2026, 3, 1));
            transferred.IsTransferred = true;
            transferred.TakenAmt = 80m;
            transferred.Checked = true;
            window = Show(application.CreateListView(objectSpace, typeof(DepositOutstandingItem), true));
            grid = Grid(window.View);
        }

        DepositOutstandingItem Row(AccountDoc doc, DateTime documentDate) {
            DepositOutstandingItem item = objectSpace.CreateObject<DepositOutstandingItem>();
            item.AccountDoc = doc;
            item.DocumentDate = documentDate;
            return item;
        }

        [Fact]
        public void TickingTakesWhatIsOwedAndOpeningShowsTheDocument() {
            // FocusedRowHandle is still 0 here, so each column is tried on the plain row; a column
            // counts as editable only when an editor opens for it, and the expected names follow
            // the grid's column order.
            Assert.Equal(new[] { "TakenAmt", "Checked", "ForexPostingDate" }, grid.Columns.Where(column => {
                grid.FocusedColumn = column;
                grid.ShowEditor();
                bool opened = grid.ActiveEditor != null;
                grid.CloseEditor();
                return opened;
            }).Select(column => column.FieldName));

            Type(grid, 0, "Checked", true);
            // 150 is the document's amount less nothing paid.
            Assert.Equal(150m, plain.TakenAmt);
            Assert.True(plain.Checked);
            Type(grid, 0, "Checked", false);
            Assert.Equal(0m, plain.TakenAmt);
            Assert.False(plain.Checked);

            grid.FocusedRowHandle = 1;
            // Opening the focused row shows the row's AccountDoc, not the row itself, in a second
            // window beside the list.
            window.GetController<ListViewProcessCurrentObjectController>().ProcessCurrentObjectAction.DoExecute();
            Assert.Same(forex.AccountDoc, ((DetailView)application.ShowViewStrategy.Windows.Last().View).CurrentObject);
            Assert.Equal(2, application.ShowViewStrategy.Windows.Count);
        }

        [Fact]
        public void TypedAmountStaysWithinWhatIsOwed() {
            // The stub converts "500" to decimal; the forex row owes 200 minus 50, so 150 is taken
            // and the row is ticked.
            Type(grid, 1, "TakenAmt", "500");
            Assert.Equal(150m, forex.TakenAmt);
            Assert.True(forex.Checked);
            // A negative amount becomes 0 and unticks the row.
            Type(grid, 1, "TakenAmt", "-5");
            Assert.Equal(0m, forex.TakenAmt);
            Assert.False(forex.Checked);
            Type(grid, 1, "TakenAmt", "40");
            Assert.Equal(40m, forex.TakenAmt);
            Assert.True(forex.Checked);
        }

        [Fact]
        public void TransferredRowStaysTicked() {
            // The untick is refused and the amount taken stays at 80.
            Type(grid, 2, "Checked", false);
            Assert.True(transferred.Checked);
            Assert.Equal(80m, transferred.TakenAmt);
        }

        [Fact]
        public void ForexRowGetsPostingDateWhileTicked() {
            Type(grid, 0, "Checked", true);
            // The plain row gets no posting date when ticked.
            Assert.Equal(DateTime.MinValue, plain.ForexPostingDate);
            Type(grid, 1, "Checked", true);
            // The posting date is the row's DocumentDate, not its document's DocDate.
            Assert.Equal(new DateTime(2026, 3, 9), forex.ForexPostingDate);
            Type(grid, 1, "Checked", false);
            Assert.Equal(DateTime.MinValue, forex.ForexPostingDate);
        }
    }
}
