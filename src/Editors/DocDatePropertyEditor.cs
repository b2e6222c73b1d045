/*
 * Date editor for document dates that adds a plus button beside the usual date drop-down and stops
 * the calendar popup from opening on Enter. CreateControlCore builds the base date control and
 * attaches the button. Pressing the button on an editable editor validates the typed text first,
 * then calls ShowDateEditView. Setup stores the object space and application and hooks
 * ControlCreated, where the Enter behaviour is turned off.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.Persistent.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using PelriNo.Accounting.BO;
using PelriNo.Base.Win.Editors;
using PelriNo.BO;

namespace PelriNo.Accounting.Win.Editors {
    [PropertyEditor(typeof(DateTime), "DocDatePropertyEditor", false)]
    public partial class DocDatePropertyEditor : SysaVelDatePropertyEditor, IComplexViewItem {
        DevExpress.ExpressApp.XafApplication application;
        IObjectSpace objectSpace;

        public DocDatePropertyEditor(Type objectType, IModelMemberViewItem model) : base(objectType, model) { }

        protected override object CreateControlCore() {
            DateEdit dateEdit = (DateEdit)base.CreateControlCore();
            AddDateEditButton(dateEdit.Properties);
            return dateEdit;
        }
        void DocDatePropertyEditor_ControlCreated(object sender, EventArgs e) {
            DXPropertyEditor dxPropertyEditor = (DXPropertyEditor)sender;
            if (dxPropertyEditor != null) {
                DateTimeEdit dateTimeEdit = dxPropertyEditor.Control as DateTimeEdit;
                if (dateTimeEdit != null) {
                    dateTimeEdit.CanShowPopupOnEnter = false;
                }
            }
        }
        void AddDateEditButton(RepositoryItemDateEdit dateEditItem) {
            // The tag marks this as the button added here; the click handler checks it before
            // acting.
            dateEditItem.Buttons.Add(new EditorButton(ButtonPredefines.Plus) { Tag = "DocDatePropertyEditor" });
            dateEditItem.ButtonClick += new ButtonPressedEventHandler(dateEditItem_ButtonClick);
        }

        protected override void SetRepositoryItemReadOnly(RepositoryItem item, bool readOnly) {
            base.SetRepositoryItemReadOnly(item, readOnly);
        }

        void dateEditItem_ButtonClick(object sender, ButtonPressedEventArgs e) {
            // Needs the plus kind, a writable editor and this editor's tag, so clicks on other
            // buttons or on a read-only date do nothing. DoValidate runs first so a freshly typed
            // date is posted before the next call.
            if ((e.Button.Kind == ButtonPredefines.Plus) && !((DateEdit)sender).Properties.ReadOnly
                && Object.Equals(e.Button.Tag, "DocDatePropertyEditor")) {
                ((DateEdit)sender).DoValidate();
                ShowDateEditView();
            }
        }

        #region IComplexViewItem Members
        public void Setup(IObjectSpace objectSpace, DevExpress.ExpressApp.XafApplication application) {
            this.objectSpace = objectSpace;
            this.application = application;

            this.ControlCreated += DocDatePropertyEditor_ControlCreated;
        }
        #endregion
    }
}
