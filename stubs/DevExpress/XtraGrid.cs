// Stand-in for the XtraGrid grid (DevExpress.XtraGrid): not the real library. A grid view over a list
// of rows that takes input the way a user gives it: focus a row and a column, show the editor, set its
// value, close the editor to post the value to the row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DevExpress.ExpressApp.Win.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns {
    public class OptionsColumn {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public RepositoryItem ColumnEdit { get; set; }
    }

    public class GridColumnCollection : List<GridColumn> {
        public GridColumn this[string fieldName] => Find(column => column.FieldName == fieldName);
    }
}

namespace DevExpress.XtraGrid.Views.Base {
    public class CellValueChangedEventArgs : EventArgs {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid {
    public class GridOptionsSelection {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridView {
        readonly IList rows;
        readonly List<int> selectedRows = new List<int>();
        internal GridView(IList rows) { this.rows = rows; }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public int FocusedRowHandle { get; set; }
        public GridColumn FocusedColumn { get; set; }
        public BaseEdit ActiveEditor { get; private set; }
        public event CellValueChangedEventHandler CellValueChanged;

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public void SelectRow(int rowHandle) => selectedRows.Add(rowHandle);
        public int[] GetSelectedRows() => selectedRows.ToArray();
        // Cells are read from the rows whenever they are shown, so there is nothing to repaint.
        public void RefreshRow(int rowHandle) { }

        PropertyInfo FocusedProperty => GetFocusedRow().GetType().GetProperty(FocusedColumn.FieldName);

        // Opens the focused cell's editor, unless its column does not allow editing.
        public void ShowEditor() {
            if (!FocusedColumn.OptionsColumn.AllowEdit) return;
            RepositoryItem item = FocusedColumn.ColumnEdit ?? new RepositoryItem();
            BaseEdit edit = item.CreateEditor();
            edit.Properties = item;
            if (edit is IGridInplaceEdit inplaceEdit) inplaceEdit.GridEditingObject = GetFocusedRow();
            edit.editValue = FocusedProperty.GetValue(GetFocusedRow());
            ActiveEditor = edit;
            edit.Focus();
        }

        // Posts the editor's value to the row when it was changed, then raises CellValueChanged.
        public void CloseEditor() {
            BaseEdit edit = ActiveEditor;
            ActiveEditor = null;
            if (edit == null || !edit.IsModified) return;
            PropertyInfo property = FocusedProperty;
            object value = edit.EditValue == null ? null : Convert.ChangeType(edit.EditValue, property.PropertyType, CultureInfo.InvariantCulture);
            property.SetValue(GetFocusedRow(), value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(FocusedRowHandle, FocusedColumn, value));
        }
    }
}
