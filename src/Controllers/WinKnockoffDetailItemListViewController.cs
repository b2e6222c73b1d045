/*
 * Gives the Payment column of knockoff detail item grids a spin editor. The editor refuses amounts
 * below zero or above what is still unpaid on the focused row. The editor is built once the grid
 * control exists, and it waits for the editor's ControlsCreated event when the control is not
 * there yet.
 */
using DevExpress.ExpressApp;
using DevExpress.XtraGrid.Columns;
using PelriNo.BO;
using System;
using System.Linq;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace PelriNo.Accounting.Win.Controllers {
    public class WinKnockoffDetailItemListViewController : ViewController<ListView> {
        public WinKnockoffDetailItemListViewController() {
            this.TargetObjectType = typeof(KnockoffDetailItem);
        }
        protected override void OnViewControlsCreated() {
            if (View.Editor.Control != null) CustomizeListView();
            else View.Editor.ControlsCreated += Editor_ControlsCreated;

            base.OnViewControlsCreated();
        }

        void CustomizeListView() {
            GridListEditor gridListEditor = View.Editor as GridListEditor;
            GridView gridView = gridListEditor.GridView;
            GridColumn paymentColumn = gridView.Columns["Payment"];
            RepositoryItemSpinEdit editor = new RepositoryItemSpinEdit();
            editor.AllowMouseWheel = false;
            // No spin buttons and no mouse wheel, so the amount changes only by typing; the n2
            // mask also sets how it is displayed.
            editor.Buttons.Clear();
            editor.EditMask = "n2";
            editor.Mask.UseMaskAsDisplayFormat = true;
            // Cancels the change when the text has a minus sign or the amount is above
            // TotalPayForAmount minus TotalPaid. For example, 500 and 320 leave 180, so 200 is
            // refused and 150 kept. Text that does not parse leaves the amount at zero, and a null
            // value is let through.
            editor.EditValueChanging += (o, e) => {
                if (e.NewValue == null) return;
                decimal newValue = default(decimal);
                string inputString = e.NewValue.ToString();

                decimal.TryParse(inputString, out newValue);

                if (inputString.Contains('-') || newValue < 0) e.Cancel = true;

                KnockoffDetailItem knockoffDetailItem = gridView.GetFocusedRow() as KnockoffDetailItem;
                decimal knockoffAvailableAmount = knockoffDetailItem.TotalPayForAmount - knockoffDetailItem.TotalPaid;
                if (newValue > knockoffAvailableAmount) e.Cancel = true;
            };
            paymentColumn.ColumnEdit = editor;
        }

        void Editor_ControlsCreated(object sender, EventArgs e) {
            CustomizeListView();
        }
    }
}
