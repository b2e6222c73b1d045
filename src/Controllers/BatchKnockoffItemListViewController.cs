/*
 * Lets a user refresh the knockoff lines of the chosen batch knockoff items at once. Subclasses
 * supply the splash through StartSplash and StopSplash.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using PelriNo.BO;

namespace PelriNo.Accounting.Controllers {
    /// <summary>
    /// Batch knockoff item lists: RefreshKnockoff refreshes the knockoff of each selected item
    /// while the platform's wait splash shows.
    /// </summary>
    public abstract class BatchKnockoffItemListViewController : ViewController<ListView> {
        protected BatchKnockoffItemListViewController() {
            // Fits tests this type with IsAssignableFrom, so the controller also serves lists of
            // BatchKnockoffItem subclasses.
            TargetObjectType = typeof(BatchKnockoffItem);
            RefreshKnockoff = new SimpleAction(this, "RefreshKnockoff", "View");
            RefreshKnockoff.Execute += RefreshKnockoff_Execute;
        }
        public SimpleAction RefreshKnockoff { get; }

        void RefreshKnockoff_Execute(object sender, EventArgs e) {
            StartSplash();
            try {
                foreach (BatchKnockoffItem item in View.SelectedObjects)
                    item.KnockoffObj?.Refresh();
            } finally {
                // This runs in finally, so the splash stops even when a Refresh throws. Items
                // whose KnockoffObj is null are skipped above.
                StopSplash();
            }
        }

        protected abstract void StartSplash();
        protected abstract void StopSplash();
    }
}
