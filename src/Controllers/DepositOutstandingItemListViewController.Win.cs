/*
 * Customizes the Windows grid for outstanding deposit items so that the check box and the entered
 * amount stay consistent. Once the view controls exist, every column except TakenAmt and
 * ForexPostingDate is locked, the cell-change handler is hooked, and Checked becomes a check-box
 * column. The handler keeps TakenAmt between zero and the row's maximum valid amount and derives
 * Checked from whether TakenAmt is positive. It then fills an unset ForexPostingDate for checked
 * rows whose document rate exceeds 1, or clears the date for unchecked rows.
 */
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using PelriNo.Accounting.Controllers;
using PelriNo.Base.Win.Controls;
using PelriNo.Sys.Helpers;
using System;
using Control = System.Windows.Forms.Control;
using PelriNo.Interfaces;

namespace PelriNo.Accounting.Win.Controllers
{
    public class WinDepositOutstandingItemListViewController : DepositOutstandingItemListViewController
    {
        protected override void OnViewControlsCreated()
        {
            base.OnViewControlsCreated();
            // The cast assumes the list view uses a GridListEditor; any other editor throws
            // InvalidCastException here.
            GridListEditor editor = (GridListEditor)View.Editor;
            GridView gridView = editor.GridView;

            Setup(gridView);
            var cp = new CheckColumnProvider();
            cp.SetCheckBoxColumn(gridView, gridView.Columns["Checked"], null, true);
        }

        public void Setup(GridView view)
        {
            foreach (GridColumn col in view.Columns)
            {
                // Every other column becomes read-only, and that includes Checked.
                if (col.FieldName !="TakenAmt" && col.FieldName != "ForexPostingDate")
                col.OptionsColumn.AllowEdit = false;
                
            }
            view.CellValueChanged += gridView_CellValueChanged;
        }
        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            IDepositOutstandingItem focusedRow = (IDepositOutstandingItem)view.GetRow(e.RowHandle);
            if (e.Column.FieldName == "Checked")
            {
                // Checking a row takes the full valid amount: a maximum of 250 puts 250 into
                // TakenAmt.
                if (Equals(e.Value, true))
                {
                    var maxAmt = GetMaxValidAmt(focusedRow);
                    focusedRow.TakenAmt = maxAmt;
                }
                else
                {
                    // A transferred row keeps its TakenAmt when unchecked. Checked is then
                    // recomputed from TakenAmt, so the row stays checked only while that amount is
                    // positive.
                    if (focusedRow.IsTransferred)
                        focusedRow.Checked = true;
                    else focusedRow.TakenAmt = 0m;
                }
                focusedRow.Checked = focusedRow.TakenAmt > 0;
                view.RefreshRow(e.RowHandle);
            }
            else if (e.Column.FieldName == "TakenAmt")
            {
                decimal amt = 0m;
                // Any value that is not a boxed decimal counts as zero and clears the amount. With
                // a maximum of 100, an entry of 150 is cut to 100, -5 becomes 0, and 60 stays as
                // typed.
                if (e.Value is decimal)
                    amt = (decimal)e.Value;
                var maxAmt = GetMaxValidAmt(focusedRow);
                if (amt <= 0)
                    focusedRow.TakenAmt = 0m;
                else if (maxAmt < amt)
                    focusedRow.TakenAmt = maxAmt;
                focusedRow.Checked = focusedRow.TakenAmt > 0;
            }
            // DATE UPDATE  

            if (focusedRow.Checked && focusedRow.ForexPostingDate == DateTime.MinValue && focusedRow.AccountDoc.CurrencyRate > 1m)
                focusedRow.ForexPostingDate = focusedRow.DocumentDate > focusedRow.InvDate ? focusedRow.DocumentDate : focusedRow.InvDate;
            else if (!focusedRow.Checked && focusedRow.ForexPostingDate != DateTime.MinValue)
                focusedRow.ForexPostingDate = DateTime.MinValue;
        }
        
        protected override void ProccessCurrentItem(CustomProcessListViewSelectedItemEventArgs e)
        {
            var obj = View.CurrentObject as IDepositOutstandingItem;
            if (obj != null)
            {
                // Opening an item shows the document looked up by the item's Id. Nothing happens
                // when the current object is not an IDepositOutstandingItem.
                var key = obj.Id;
                ViewHelper.ShowDocumentByKeyOrCode(key);
            }
        }
    }
}
