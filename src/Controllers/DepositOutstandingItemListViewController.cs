using DevExpress.ExpressApp;
using DevExpress.ExpressApp.SystemModule;
using PelriNo.Interfaces;

namespace PelriNo.Accounting.Controllers {
    /// <summary>
    /// Deposit outstanding item lists: opening a row is handed to ProccessCurrentItem instead of
    /// showing the row's own detail view.
    /// </summary>
    public abstract class DepositOutstandingItemListViewController : ViewController<ListView> {
        ListViewProcessCurrentObjectController processCurrentObjectController;

        protected DepositOutstandingItemListViewController() {
            TargetObjectType = typeof(IDepositOutstandingItem);
        }
        protected override void OnActivated() {
            base.OnActivated();
            processCurrentObjectController = Frame.GetController<ListViewProcessCurrentObjectController>();
            if (processCurrentObjectController != null)
                processCurrentObjectController.CustomProcessSelectedItem += ProcessCurrentObjectController_CustomProcessSelectedItem;
        }
        protected override void OnDeactivated() {
            if (processCurrentObjectController != null)
                processCurrentObjectController.CustomProcessSelectedItem -= ProcessCurrentObjectController_CustomProcessSelectedItem;
            base.OnDeactivated();
        }
        void ProcessCurrentObjectController_CustomProcessSelectedItem(object sender, CustomProcessListViewSelectedItemEventArgs e) {
            e.Handled = true;
            ProccessCurrentItem(e);
        }

        protected abstract void ProccessCurrentItem(CustomProcessListViewSelectedItemEventArgs e);

        /// <summary>
        /// The most a row can take: what its document still owes.
        /// </summary>
        protected decimal GetMaxValidAmt(IDepositOutstandingItem item) {
            return item.AccountDoc.Amount - item.AccountDoc.PaidAmt;
        }
    }
}
