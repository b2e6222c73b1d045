// Stand-in for the XtraEditors controls (DevExpress.XtraEditors): not the real library. The edits are
// plain classes, not Windows Forms controls; they keep a value, raise their repository item's events
// with the edit as sender, and let a caller click their buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Mask {
    public enum MaskType { None, Numeric }

    public class MaskProperties {
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls {
    public enum ButtonPredefines { Ellipsis, Plus }

    public class EditorButton {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public string ToolTip { get; set; }
    }

    public class ButtonPressedEventArgs : EventArgs {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs {
        public ChangingEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}

namespace DevExpress.XtraEditors.Repository {
    public class RepositoryItem : Component {
        public bool ReadOnly { get; set; }
        public event EventHandler Enter;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        public virtual BaseEdit CreateEditor() => new BaseEdit();
        internal void RaiseEnter(BaseEdit edit) => Enter?.Invoke(edit, EventArgs.Empty);
        internal bool RaiseEditValueChanging(BaseEdit edit, object newValue) {
            ChangingEventArgs e = new ChangingEventArgs(newValue);
            EditValueChanging?.Invoke(edit, e);
            return !e.Cancel;
        }
        internal void RaiseEditValueChanged(BaseEdit edit) => EditValueChanged?.Invoke(edit, EventArgs.Empty);
    }

    public class RepositoryItemCheckEdit : RepositoryItem { }

    public class RepositoryItemButtonEdit : RepositoryItem {
        public RepositoryItemButtonEdit() { Buttons.Add(new EditorButton()); }
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public MaskProperties Mask { get; } = new MaskProperties();
        public event ButtonPressedEventHandler ButtonClick;
        public override BaseEdit CreateEditor() => new ButtonEdit();
        internal void RaiseButtonClick(ButtonEdit edit, EditorButton button) => ButtonClick?.Invoke(edit, new ButtonPressedEventArgs(button));
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit {
        public bool AllowMouseWheel { get; set; } = true;
        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit { }
}

namespace DevExpress.XtraEditors {
    public class BaseEdit {
        internal object editValue;
        public BaseEdit() : this(new RepositoryItem()) { }
        protected BaseEdit(RepositoryItem properties) { Properties = properties; }
        public RepositoryItem Properties { get; internal set; }
        internal bool IsModified { get; private set; }
        // A value that the repository item's EditValueChanging cancels is not taken.
        public object EditValue {
            get { return editValue; }
            set {
                if (!Properties.RaiseEditValueChanging(this, value)) return;
                editValue = value;
                IsModified = true;
                Properties.RaiseEditValueChanged(this);
            }
        }
        /// <summary>
        /// This stub returns nothing and raises Enter at once; the real edit's Focus comes from
        /// Control and returns whether focus was taken.
        /// </summary>
        public void Focus() => Properties.RaiseEnter(this);
        // Values are taken as they are set, so nothing typed is left to validate.
        public bool DoValidate() => true;
    }

    public class ButtonEdit : BaseEdit {
        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
        protected ButtonEdit(RepositoryItemButtonEdit properties) : base(properties) { }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public void PerformClick(EditorButton button) {
            if (button.Enabled) Properties.RaiseButtonClick(this, button);
        }
    }

    public class DateEdit : ButtonEdit {
        public DateEdit() : base(new RepositoryItemDateEdit()) { }
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
    }
}
