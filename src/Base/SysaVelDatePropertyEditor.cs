using System;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Win.Editors;

namespace PelriNo.Base.Win.Editors {
    /// <summary>
    /// Date property editor whose control is a DateTimeEdit.
    /// </summary>
    public class SysaVelDatePropertyEditor : DXPropertyEditor {
        public SysaVelDatePropertyEditor(Type objectType, IModelMemberViewItem model) : base(objectType, model) { }

        protected override object CreateControlCore() {
            return new DateTimeEdit();
        }
    }
}
