using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace PelriNo.Base.Win.Controls {
    /// <summary>
    /// Turns grid columns into check box columns.
    /// </summary>
    public class CheckColumnProvider {
        /// <summary>
        /// Shows the column as check boxes, editable as asked; a null caption keeps the column's own.
        /// </summary>
        public void SetCheckBoxColumn(GridView view, GridColumn column, string caption, bool allowEdit) {
            column.ColumnEdit = new RepositoryItemCheckEdit();
            column.OptionsColumn.AllowEdit = allowEdit;
            if (caption != null) column.Caption = caption;
        }
    }
}
