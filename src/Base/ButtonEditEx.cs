using DevExpress.ExpressApp.Win.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace PelriNo.Base.Win.Editors {
    /// <summary>
    /// Button edit that, in a grid cell, knows the row it edits.
    /// </summary>
    public class ButtonEditEx : ButtonEdit, IGridInplaceEdit {
        public ButtonEditEx() : base(new RepositoryItemButtonEditEx()) { }
        public object GridEditingObject { get; set; }
    }

    /// <summary>
    /// Repository item whose in-place editor is a ButtonEditEx.
    /// </summary>
    public class RepositoryItemButtonEditEx : RepositoryItemButtonEdit {
        public override BaseEdit CreateEditor() {
            return new ButtonEditEx();
        }
    }
}
