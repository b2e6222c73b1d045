/*
 * Builds a Windows application around the accounting module and seeds its in-memory store with
 * three documents, each with one deposit outstanding row. It then opens the rows in a list and
 * prints what the opened window ended up with. Setup has to run first, because it registers the
 * controller types and editor aliases that the frame and the grid read when the list is shown.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraGrid.Columns;
using PelriNo.Accounting.Win;
using PelriNo.BO;

namespace Example {
    /// <summary>
    /// Does the host's part: loads the module, fills an object space with a few documents and their
    /// deposit rows, opens the deposit outstanding list and prints what the module set up on it.
    /// </summary>
    static class Program {
        static void Main() {
            WinApplication application = new WinApplication();
            application.Modules.Add(new WinAccountingModule());
            application.Setup();

            IObjectSpace objectSpace = application.CreateObjectSpace();
            // Each tuple is a document number, an amount and a paid amount. The documents still
            // owe 150, 150 (200 − 50) and 60 (80 − 20).
            foreach (var (docNo, amount, paidAmt) in new[] { ("INV-001", 150m, 0m), ("INV-002", 200m, 50m), ("INV-003", 80m, 20m) }) {
                AccountDoc doc = objectSpace.CreateObject<AccountDoc>();
                doc.DocNo = docNo;
                doc.DocDate = DateTime.Today;
                doc.Party = "C001";
                doc.Amount = amount;
                doc.PaidAmt = paidAmt;
                // Id and InvDate are read through AccountDoc, so a row reads them safely only once
                // this link is set.
                DepositOutstandingItem item = objectSpace.CreateObject<DepositOutstandingItem>();
                item.AccountDoc = doc;
                item.DocumentDate = DateTime.Today;
            }

            // The list collects every DepositOutstandingItem in the shared store, so it shows the
            // three rows made above.
            ListView view = application.CreateListView(objectSpace, typeof(DepositOutstandingItem), true);
            application.ShowViewStrategy.ShowView(new ShowViewParameters { CreatedView = view }, new ShowViewSource(null, null));
            // ShowView appends the new window, so the last one is the window that holds this list.
            Frame window = application.ShowViewStrategy.Windows.Last();

            Console.WriteLine("Active controllers on " + view.Id + ":");
            foreach (Controller controller in window.Controllers)
                Console.WriteLine("  " + controller.GetType().Name);
            Console.WriteLine("Editable columns:");
            // GridView exists only after ShowView has created the view's controls, so this has to
            // come after the window is shown.
            foreach (GridColumn column in ((GridListEditor)view.Editor).GridView.Columns)
                if (column.OptionsColumn.AllowEdit)
                    Console.WriteLine("  " + column.FieldName);
        }
    }
}
