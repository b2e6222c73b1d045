/*
 * Makes the focused row of nested batch knockoff item grids show its highlight across the whole
 * row, without styling the focused cell apart. Two routes lead to the same grid change. Views
 * whose id ends in BatchKnockoffItems_ListView get a handler on ViewControlsCreated. The exact
 * ARMatchedData view id is also handled in OnViewControlsCreated. Either route applies the change
 * at once if the grid control exists, and otherwise waits for the editor's ControlsCreated event.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraGrid.Views.Grid;
using PelriNo.BO;

namespace PelriNo.Accounting.Win.Controllers {
    public class WinBatchKnockoffItemListViewController : ViewController<ListView> {
        public WinBatchKnockoffItemListViewController() {
            TypeOfView = typeof(ObjectView);
            // Limits the controller to list views shown inside another view, such as a collection
            // in a detail view.
            TargetViewNesting = Nesting.Nested;
        }
        protected override void OnActivated() {
            if (View != null && View.Id.EndsWith("BatchKnockoffItems_ListView")) {
                ViewControlsCreated += WinBatchKnockoffItemListViewController_ViewControlsCreated;
            }
            base.OnActivated();
        }
        protected override void OnDeactivated() {
            ViewControlsCreated -= WinBatchKnockoffItemListViewController_ViewControlsCreated;
            base.OnDeactivated();
        }
        void WinBatchKnockoffItemListViewController_ViewControlsCreated(object sender, EventArgs e) {
            if (View.Editor.Control == null) {
                View.Editor.ControlsCreated += Editor_ControlsCreated;
            } else CustomizeGridView(View.Editor as GridListEditor);
        }
        protected override void OnViewControlsCreated() {
            if (View != null && View.Id == "[ARMatchedData]_BatchKnockoffItems_ListView") {
                if (View.Editor.Control == null) {
                    View.Editor.ControlsCreated += Editor_ControlsCreated;
                } else CustomizeGridView(View.Editor as GridListEditor);
            }
            base.OnViewControlsCreated();
        }
        void Editor_ControlsCreated(object sender, EventArgs e) {
            CustomizeGridView(View.Editor as GridListEditor);
        }
        void CustomizeGridView(GridListEditor listEditor) {
            if (listEditor != null) {
                listEditor.GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
                // With the cell appearance off, the focused cell looks like the rest of its
                // highlighted row.
                listEditor.GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            }
        }
    }
}
