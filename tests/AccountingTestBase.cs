/*
 * Gives each test a WinApplication with WinAccountingModule set up and one object space, plus
 * helpers that create documents and knockoffs in that object space, show views through the
 * application's show-view strategy and drive a list view's grid the way a user would. Typing into
 * a cell goes through ShowEditor, which focuses the row and column and opens the cell's editor,
 * then through EditValue and CloseEditor, which posts the value to the row.
 */
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using PelriNo.Accounting.Win;
using PelriNo.BO;
using PelriNo.Interfaces;
using Xunit;

// ViewHelper keeps the one application of the process, so tests with applications of their own run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelriNo.Accounting.Win.Tests {
    /// <summary>
    /// An application with the module set up, and the user's ways into it.
    /// </summary>
    public abstract class AccountingTestBase {
        protected readonly WinApplication application = new WinApplication();
        protected readonly IObjectSpace objectSpace;

        /// <summary>
        /// Setup runs after the module is added so that the module's controllers and editors are
        /// part of every view created afterwards.
        /// </summary>
        protected AccountingTestBase() {
            application.Modules.Add(new WinAccountingModule());
            application.Setup();
            objectSpace = application.CreateObjectSpace();
        }

        /// <summary>
        /// The view is shown with no source frame, and the frame it lands in is taken as the
        /// strategy's last window.
        /// </summary>
        protected Frame Show(View view) {
            application.ShowViewStrategy.ShowView(new ShowViewParameters { CreatedView = view }, new ShowViewSource(null, null));
            return application.ShowViewStrategy.Windows.Last();
        }

        /// <summary>
        /// The document is created in the shared object space, so knockoffs and list views created
        /// later from that object space can find it.
        /// </summary>
        protected AccountDoc Doc(string party, decimal amount, decimal paidAmt) {
            AccountDoc doc = objectSpace.CreateObject<AccountDoc>();
            doc.Party = party;
            doc.Amount = amount;
            doc.PaidAmt = paidAmt;
            return doc;
        }

        protected Knockoff NewKnockoff(IKnockoffPayment payment, string party) {
            Knockoff knockoff = objectSpace.CreateObject<Knockoff>();
            knockoff.Payment = payment;
            knockoff.Party = party;
            return knockoff;
        }

        /// <summary>
        /// Throws InvalidCastException unless the view is a ListView whose editor is a
        /// GridListEditor.
        /// </summary>
        protected static GridView Grid(View listView) {
            return ((GridListEditor)((ListView)listView).Editor).GridView;
        }

        /// <summary>
        /// An unknown field name gives a null column, and ShowEditor then throws. When the column
        /// does not allow editing, no editor opens and ActiveEditor keeps its last value, which is
        /// null after a CloseEditor.
        /// </summary>
        protected static BaseEdit ShowEditor(GridView grid, int rowHandle, string fieldName) {
            grid.FocusedRowHandle = rowHandle;
            grid.FocusedColumn = grid.Columns[fieldName];
            grid.ShowEditor();
            return grid.ActiveEditor;
        }

        /// <summary>
        /// When EditValueChanging cancels the value, the edit stays unmodified and CloseEditor
        /// posts nothing, so the row keeps its old value.
        /// </summary>
        protected static void Type(GridView grid, int rowHandle, string fieldName, object value) {
            ShowEditor(grid, rowHandle, fieldName).EditValue = value;
            grid.CloseEditor();
        }
    }
}
