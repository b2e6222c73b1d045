/*
 * Currency editor for a knockoff detail item's pay-for-account amount, with a button that opens
 * the breakdown in a modal dialog and writes the saved total back. SetupRepositoryItem sets the
 * mask and wires the Enter, ButtonClick, EditValueChanged and Disposed handlers. Enter and value
 * changes keep the button enabled only when there is an amount and editing is allowed. A click
 * finds the detail item and checks that it is matched and that its owner's payment is a receipt,
 * payment or journal detail. It then shows the PayForAccount in a nested object space, and
 * committing that space copies its TotalPayment back to the editor.
 */
using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win.Core;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.Persistent.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using PelriNo.BO;
using PelriNo.BO.AP;
using PelriNo.BO.AR;
using PelriNo.BO.GL;
using PelriNo.Base.Win.Editors;

namespace PelriNo.Accounting.Win.Editors {
    [PropertyEditor(typeof(Decimal), "PayForAccountPropertyEditor", false)]
    public class PayForAccountPropertyEditor : DXPropertyEditor, IComplexViewItem {
        DevExpress.ExpressApp.XafApplication application;
        IObjectSpace objectSpace;
        /// <summary>
        /// Identifies the open button in the click handler; clicks on any other button are ignored.
        /// </summary>
        const string OpenButtonTag = "OpenButtonTag";
        /// <summary>
        /// Detail view of the most recently opened popup; the commit handler reads its current
        /// object.
        /// </summary>
        View popupObjectView;

        public PayForAccountPropertyEditor(Type objectType, IModelMemberViewItem item)
            : base(objectType, item) {
        }
        #region IComplexViewItem Members
        /// <summary>
        /// Keeps the object space that popups are nested under and the application that creates and
        /// shows them.
        /// </summary>
        void IComplexViewItem.Setup(IObjectSpace objectSpace, DevExpress.ExpressApp.XafApplication application) {
            this.application = application;
            this.objectSpace = objectSpace;
        }
        #endregion

        protected override object CreateControlCore() {
            return new ButtonEditEx();
        }
        protected override RepositoryItem CreateRepositoryItem() {
            return new RepositoryItemButtonEditEx();
        }
        protected override void SetupRepositoryItem(RepositoryItem item) {
            base.SetupRepositoryItem(item);
            RepositoryItemButtonEditEx properties = (RepositoryItemButtonEditEx)item;
            properties.Mask.MaskType = MaskType.Numeric;
            properties.Mask.UseMaskAsDisplayFormat = true;
            properties.Mask.EditMask = "C";
            properties.Enter += properties_Enter;
            properties.ButtonClick += properties_ButtonClick;
            properties.EditValueChanged += properties_EditValueChanged;
            properties.Disposed += properties_Disposed;
            EditorButton openButton = properties.Buttons[0];
            openButton.Tag = OpenButtonTag;
            // Starts enabled only when editing is allowed; UpdateButtons also requires a value
            // once the editor is entered or changed.
            openButton.Enabled = AllowEdit.ResultValue;
            openButton.ToolTip = "Open Pay For Account Details (The function is available in Customer Receive Payment & Supplier Pay Bill only)";
        }
        void properties_Disposed(object sender, EventArgs e) {
            RepositoryItemButtonEditEx properties = (RepositoryItemButtonEditEx)sender;
            properties.Enter -= properties_Enter;
            properties.ButtonClick -= properties_ButtonClick;
            properties.EditValueChanged -= properties_EditValueChanged;
            // Detaches all four handlers attached in SetupRepositoryItem, this one included, when
            // the repository item is disposed.
            properties.Disposed -= properties_Disposed;
        }
        void properties_EditValueChanged(object sender, EventArgs e) {
            ButtonEditEx edit = (ButtonEditEx)sender;
            UpdateButtons(edit);
        }
        /// <summary>
        /// The open button is enabled only while there is a value and the editor allows editing, so
        /// neither an empty amount nor a read-only one can open the breakdown.
        /// </summary>
        void UpdateButtons(ButtonEditEx edit) {
            bool hasValue = edit.EditValue != null && edit.EditValue != DBNull.Value;
            edit.Properties.Buttons[0].Enabled = hasValue && AllowEdit.ResultValue;
        }
        void properties_Enter(object sender, EventArgs e) {
            ButtonEditEx edit = (ButtonEditEx)sender;
            UpdateButtons(edit);
        }
        void properties_ButtonClick(object sender, ButtonPressedEventArgs e) {
            ButtonEditEx edit = (ButtonEditEx)sender;
            string tag = Convert.ToString(e.Button.Tag);
            if (tag == OpenButtonTag) {
                OpenCurrentObject(edit);
            }
        }
        protected virtual void OpenCurrentObject(ButtonEditEx edit) {
            KnockoffDetailItem detailItem = CurrentObject as KnockoffDetailItem;
            // Used in place inside a grid, the editor takes the row being edited when
            // CurrentObject is not a knockoff detail item.
            if (detailItem == null) detailItem = (edit as IGridInplaceEdit).GridEditingObject as KnockoffDetailItem;
            if (detailItem != null
                && detailItem.Match
                && (detailItem.Owner?.Payment is ARReceipt || detailItem.Owner?.Payment is APPayment || detailItem.Owner?.Payment is JournalDetail)) {
                PayForAccount payForAccount = detailItem.PayForAccount;
                if (payForAccount != null) ShowPayForAccountPopup(edit, payForAccount);
            }
        }

        #region popup view
        private void ShowPayForAccountPopup(ButtonEditEx edit, PayForAccount payForAccount) {
            ShowViewParameters svp = new ShowViewParameters() { TargetWindow = TargetWindow.NewModalWindow };
            // The nested space keeps popup edits apart from the parent until the dialog commits
            // them. The object must be fetched into it before the view can show it.
            IObjectSpace popupObjectSpace = objectSpace.CreateNestedObjectSpace();
            PayForAccount popupObject = popupObjectSpace.GetObject<PayForAccount>(payForAccount);
            // Returns quietly, releasing the nested space, when the object cannot be loaded into it.
            if (popupObject == null) {
                popupObjectSpace.Dispose();
                return;
            }

            // After the nested space commits, the editor shows the TotalPayment of the object in
            // the popup view.
            EventHandler committedEventHandler = (s, e) => {
                if (popupObjectView != null) {
                    edit.EditValue = ((PayForAccount)popupObjectView.CurrentObject).TotalPayment;
                }
            };
            EventHandler disposedEventHandler = null;
            // Unhooks both handlers from the nested space when it is disposed.
            disposedEventHandler = (s, e) => {
                IObjectSpace objectSpace = (IObjectSpace)s;
                objectSpace.Disposed -= disposedEventHandler;
                objectSpace.Committed -= committedEventHandler;
            };
            popupObjectSpace.Committed += committedEventHandler;
            popupObjectSpace.Disposed += disposedEventHandler;

            popupObjectView = application.CreateDetailView(popupObjectSpace, popupObject, true);
            svp.CreatedView = popupObjectView;
            DialogController dc = application.CreateController<DialogController>();
            // Cancel is deactivated and Accept saves, so accepting commits the nested space and
            // fires the handler above.
            dc.CancelAction.Active.SetItemValue("Enable", false);
            dc.SaveOnAccept = true;
            svp.Controllers.Add(dc);
            application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
        #endregion

        /// <summary>
        /// Exposes the control as the ButtonEditEx type that CreateControlCore returns.
        /// </summary>
        public new ButtonEditEx Control {
            get { return (ButtonEditEx)base.Control; }
        }
    }
}
