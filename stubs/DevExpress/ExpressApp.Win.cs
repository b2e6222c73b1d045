// Stand-in for the XAF Windows Forms layer (DevExpress.ExpressApp.Win): not the real library. It holds
// only what the accounting module calls: the application with its splash, the system module, the grid
// list editor and the base of the property editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.Persistent.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.ExpressApp.Win {
    public class WinApplication : XafApplication {
        public bool SplashShown { get; private set; }
        public void StartSplash() { SplashShown = true; }
        public void StopSplash() { SplashShown = false; }
    }
}

namespace DevExpress.ExpressApp.Win.SystemModule {
    public sealed class SystemWindowsFormsModule : ModuleBase {
        protected override IEnumerable<Type> GetDeclaredControllerTypes() => new[] { typeof(ListViewProcessCurrentObjectController) };
    }
}

namespace DevExpress.ExpressApp.Win.Core {
    public interface IGridInplaceEdit {
        object GridEditingObject { get; set; }
    }
}

namespace DevExpress.ExpressApp.Win.Editors {
    public class DateTimeEdit : DateEdit {
        public bool CanShowPopupOnEnter { get; set; } = true;
    }

    // One grid column for each public property; a property whose editor alias is registered gets
    // that editor's repository item as its column editor.
    public class GridListEditor : ListEditor {
        readonly IList collection;
        internal GridListEditor(IList collection) { this.collection = collection; }
        public GridView GridView { get; private set; }
        internal void CreateControls(ListView view) {
            GridView = new GridView(collection);
            foreach (PropertyInfo property in view.ObjectType.GetProperties()) {
                GridColumn column = new GridColumn { FieldName = property.Name, Caption = property.Name };
                column.ColumnEdit = DXPropertyEditor.Create(view, property)?.CreateColumnEdit();
                GridView.Columns.Add(column);
            }
            Control = GridView;
            OnControlsCreated();
        }
    }

    class ModelMemberViewItem : IModelMemberViewItem {
        public ModelMemberViewItem(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    // Creates its control, sets up the control's repository item and binds the control's value to
    // the property of the current object.
    public abstract class DXPropertyEditor : ViewItem {
        protected DXPropertyEditor(Type objectType, IModelMemberViewItem model) { Id = model.PropertyName; }
        public object CurrentObject { get; set; }
        public BoolList AllowEdit { get; } = new BoolList();
        public event EventHandler ControlCreated;
        protected abstract object CreateControlCore();
        protected virtual RepositoryItem CreateRepositoryItem() => null;
        protected virtual void SetupRepositoryItem(RepositoryItem item) { }
        protected virtual void SetRepositoryItemReadOnly(RepositoryItem item, bool readOnly) { item.ReadOnly = readOnly; }

        // The editor registered under the property's editor alias, or null when there is none.
        internal static DXPropertyEditor Create(ObjectView view, PropertyInfo property) {
            EditorAliasAttribute alias = property.GetCustomAttribute<EditorAliasAttribute>();
            if (alias == null || !view.Application.EditorTypes.TryGetValue(alias.Alias, out Type editorType)) return null;
            DXPropertyEditor editor = (DXPropertyEditor)Activator.CreateInstance(editorType, view.ObjectType, new ModelMemberViewItem(property.Name));
            if (!property.CanWrite) editor.AllowEdit.SetItemValue("ReadOnly", false);
            (editor as IComplexViewItem)?.Setup(view.ObjectSpace, view.Application);
            return editor;
        }
        void Setup(RepositoryItem item) {
            SetupRepositoryItem(item);
            SetRepositoryItemReadOnly(item, !AllowEdit.ResultValue);
        }
        internal RepositoryItem CreateColumnEdit() {
            RepositoryItem item = CreateRepositoryItem();
            if (item != null) Setup(item);
            return item;
        }
        internal override void CreateControl() {
            BaseEdit edit = (BaseEdit)CreateControlCore();
            Control = edit;
            Setup(edit.Properties);
            PropertyInfo property = CurrentObject.GetType().GetProperty(Id);
            edit.EditValue = property.GetValue(CurrentObject);
            edit.Properties.EditValueChanged += (sender, e) => {
                if (property.CanWrite) property.SetValue(CurrentObject, edit.EditValue);
            };
            ControlCreated?.Invoke(this, EventArgs.Empty);
        }
    }
}
