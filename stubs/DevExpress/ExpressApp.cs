// Stand-in for the XAF framework (DevExpress.ExpressApp): not the real library. It holds only what the
// accounting module calls, and the host's part that sets modules up, keeps objects in memory, shows
// views in windows and runs the controllers that fit them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Updating;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraLayout;

namespace DevExpress.Persistent.Base {
    [AttributeUsage(AttributeTargets.Property)]
    public class EditorAliasAttribute : Attribute {
        public EditorAliasAttribute(string alias) { Alias = alias; }
        public string Alias { get; }
    }
}

namespace DevExpress.ExpressApp.Model {
    public interface IModelMemberViewItem {
        string PropertyName { get; }
    }
}

namespace DevExpress.ExpressApp.Updating {
    public class ModuleUpdater {
        /// <summary>
        /// This stub discards the object space and the version, unlike XAF, whose ModuleUpdater
        /// keeps them as ObjectSpace and CurrentDBVersion.
        /// </summary>
        public ModuleUpdater(IObjectSpace objectSpace, Version currentDBVersion) { }
        public virtual void UpdateDatabaseAfterUpdateSchema() { }
    }
}

namespace DevExpress.ExpressApp.Layout {
    public class LayoutManager {
        public object Container { get; internal set; }
    }
}

namespace DevExpress.ExpressApp.Actions {
    public class SimpleAction {
        /// <summary>
        /// This stub ignores the owner, the id and the category, unlike XAF, which gives the action
        /// this id and adds it to the owner controller's Actions.
        /// </summary>
        public SimpleAction(Controller owner, string id, string category) { }
        public BoolList Active { get; } = new BoolList();
        public event EventHandler Execute;
        public void DoExecute() {
            if (Active.ResultValue) Execute?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.ExpressApp {
    public enum Nesting { Any, Root, Nested }
    public enum TargetWindow { Default, NewWindow, NewModalWindow }

    public class BoolList {
        readonly Dictionary<string, bool> items = new Dictionary<string, bool>();
        public void SetItemValue(string key, bool value) { items[key] = value; }
        public bool ResultValue => items.Values.All(value => value);
    }

    public interface IObjectSpaceLink {
        IObjectSpace ObjectSpace { get; set; }
    }

    public interface IObjectSpace : IDisposable {
        event EventHandler Committed;
        event EventHandler Disposed;
        T CreateObject<T>();
        IList<T> GetObjects<T>();
        IList GetObjects(Type objectType);
        T GetObjectByKey<T>(object key);
        T GetObject<T>(T obj);
        IObjectSpace CreateNestedObjectSpace();
        void CommitChanges();
    }

    // Every object space of an application works on the application's one in-memory store, so
    // objects are shared between spaces, not copied.
    class ObjectSpace : IObjectSpace {
        readonly List<object> store;
        public ObjectSpace(List<object> store) { this.store = store; }
        public event EventHandler Committed;
        public event EventHandler Disposed;
        public T CreateObject<T>() {
            T obj = Activator.CreateInstance<T>();
            if (obj is IObjectSpaceLink link) link.ObjectSpace = this;
            store.Add(obj);
            return obj;
        }
        public IList<T> GetObjects<T>() => store.OfType<T>().ToList();
        public IList GetObjects(Type objectType) => store.Where(objectType.IsInstanceOfType).ToList();
        public T GetObjectByKey<T>(object key) =>
            GetObjects<T>().FirstOrDefault(obj => Equals(obj.GetType().GetProperty("Oid")?.GetValue(obj), key));
        /// <summary>
        /// This stub returns the same instance, unlike XAF, which returns the object's counterpart
        /// loaded in this object space.
        /// </summary>
        public T GetObject<T>(T obj) => obj;
        /// <summary>
        /// This stub's nested space shares the parent's store, so its objects are the parent's own
        /// and edits show at once. In XAF a nested space works on its own copies and passes them to
        /// the parent only on commit.
        /// </summary>
        public IObjectSpace CreateNestedObjectSpace() => new ObjectSpace(store);
        /// <summary>
        /// This stub only raises Committed, unlike XAF, which saves the pending changes and raises
        /// Committing before Committed.
        /// </summary>
        public void CommitChanges() => Committed?.Invoke(this, EventArgs.Empty);
        public void Dispose() => Disposed?.Invoke(this, EventArgs.Empty);
    }

    public class ModuleBase : Component {
        public List<Type> RequiredModuleTypes { get; } = new List<Type>();
        protected virtual IEnumerable<Type> GetRegularTypes() => Type.EmptyTypes;
        protected virtual IEnumerable<Type> GetDeclaredExportedTypes() => Type.EmptyTypes;
        protected virtual IEnumerable<Type> GetDeclaredControllerTypes() => Type.EmptyTypes;
        public virtual IEnumerable<ModuleUpdater> GetModuleUpdaters(IObjectSpace objectSpace, Version versionFromDB) => new ModuleUpdater[0];
        public virtual void Setup(XafApplication application) { }

        internal void SetupIn(XafApplication application) {
            Setup(application);
            application.ControllerTypes.AddRange(GetDeclaredControllerTypes());
            foreach (Type type in GetRegularTypes())
                foreach (PropertyEditorAttribute attribute in type.GetCustomAttributes(typeof(PropertyEditorAttribute), false))
                    application.EditorTypes[attribute.Alias] = type;
            // This stub runs the updaters during Setup with a fixed version, unlike XAF, which
            // runs them when it updates the database, with the version read from the database.
            foreach (ModuleUpdater updater in GetModuleUpdaters(application.CreateObjectSpace(), new Version(1, 0)))
                updater.UpdateDatabaseAfterUpdateSchema();
        }
    }

    public class XafApplication {
        readonly List<object> store = new List<object>();
        public XafApplication() { ShowViewStrategy = new ShowViewStrategy(this); }
        public List<ModuleBase> Modules { get; } = new List<ModuleBase>();
        public List<Type> ControllerTypes { get; } = new List<Type>();
        public Dictionary<string, Type> EditorTypes { get; } = new Dictionary<string, Type>();
        public ShowViewStrategy ShowViewStrategy { get; }
        public string Status { get; private set; }

        // Adds the modules that the given ones require, then sets each up once.
        public void Setup() {
            for (int i = 0; i < Modules.Count; i++)
                foreach (Type type in Modules[i].RequiredModuleTypes)
                    if (!Modules.Any(module => module.GetType() == type)) Modules.Add((ModuleBase)Activator.CreateInstance(type));
            foreach (ModuleBase module in Modules) module.SetupIn(this);
        }
        public IObjectSpace CreateObjectSpace() => new ObjectSpace(store);
        public ListView CreateListView(IObjectSpace objectSpace, Type objectType, bool isRoot) =>
            new ListView(this, objectSpace, objectType, objectSpace.GetObjects(objectType), isRoot, objectType.Name + "_ListView");
        public DetailView CreateDetailView(IObjectSpace objectSpace, object obj, bool isRoot) => new DetailView(this, objectSpace, obj, isRoot);
        public T CreateController<T>() where T : Controller, new() => new T { Application = this };
        /// <summary>
        /// This stub only records the message, unlike XAF, which shows it on the splash screen.
        /// </summary>
        public void UpdateStatus(string context, string title, string message) { Status = message; }
    }

    public class ShowViewParameters {
        public TargetWindow TargetWindow { get; set; }
        public View CreatedView { get; set; }
        public List<Controller> Controllers { get; } = new List<Controller>();
    }

    public class ShowViewSource {
        public ShowViewSource(Frame sourceFrame, SimpleAction sourceAction) { }
    }

    // Every shown view gets a window of its own, listed until it is closed.
    public class ShowViewStrategy {
        readonly XafApplication application;
        internal ShowViewStrategy(XafApplication application) { this.application = application; }
        public List<Frame> Windows { get; } = new List<Frame>();
        public void ShowView(ShowViewParameters parameters, ShowViewSource showViewSource) {
            // This stub ignores TargetWindow and the source, so a NewModalWindow view is not shown
            // as a modal dialog here, unlike XAF.
            Windows.Add(new Frame(application, parameters.CreatedView, parameters.Controllers));
        }
    }

    // Creates the registered controllers that fit the view and the given ones, activates them,
    // creates the view's controls and tells the controllers.
    public class Frame {
        readonly XafApplication application;
        internal Frame(XafApplication application, View view, IEnumerable<Controller> controllers) {
            this.application = application;
            View = view;
            Controllers = application.ControllerTypes.Select(type => (Controller)Activator.CreateInstance(type))
                .Where(controller => ((ViewController)controller).Fits(view)).Concat(controllers).ToList();
            foreach (Controller controller in Controllers) {
                controller.Application = application;
                controller.Frame = this;
                if (controller is ViewController viewController) viewController.View = view;
            }
            foreach (Controller controller in Controllers) controller.Activate();
            view.CreateControls();
            foreach (ViewController controller in Controllers.OfType<ViewController>()) controller.RaiseViewControlsCreated();
        }
        public View View { get; }
        public List<Controller> Controllers { get; }
        public T GetController<T>() where T : Controller => Controllers.OfType<T>().FirstOrDefault();
        public void Close() {
            application.ShowViewStrategy.Windows.Remove(this);
            foreach (Controller controller in Controllers) controller.Deactivate();
            View.ObjectSpace.Dispose();
        }
    }

    public class Controller {
        public XafApplication Application { get; internal set; }
        public Frame Frame { get; internal set; }
        protected virtual void OnActivated() { }
        protected virtual void OnDeactivated() { }
        internal void Activate() => OnActivated();
        internal void Deactivate() => OnDeactivated();
    }

    public class ViewController : Controller {
        public Type TargetObjectType { get; set; }
        public Type TypeOfView { get; set; }
        public Nesting TargetViewNesting { get; set; }
        public View View { get; internal set; }
        public event EventHandler ViewControlsCreated;
        protected virtual void OnViewControlsCreated() => ViewControlsCreated?.Invoke(this, EventArgs.Empty);
        internal void RaiseViewControlsCreated() => OnViewControlsCreated();
        internal virtual bool Fits(View view) =>
            (TypeOfView == null || TypeOfView.IsInstanceOfType(view))
            && (TargetObjectType == null || view is ObjectView objectView && TargetObjectType.IsAssignableFrom(objectView.ObjectType))
            && (TargetViewNesting == Nesting.Any || (TargetViewNesting == Nesting.Root) == view.IsRoot);
    }

    public class ViewController<TView> : ViewController where TView : View {
        public ViewController() { TypeOfView = typeof(TView); }
        public new TView View => (TView)base.View;
        internal override bool Fits(View view) => view is TView && base.Fits(view);
    }

    public class ObjectViewController<TView, TObject> : ViewController<TView> where TView : ObjectView {
        public ObjectViewController() { TargetObjectType = typeof(TObject); }
    }

    public abstract class View {
        object currentObject;
        internal View(XafApplication application, IObjectSpace objectSpace, bool isRoot, string id) {
            Application = application;
            ObjectSpace = objectSpace;
            IsRoot = isRoot;
            Id = id;
        }
        internal XafApplication Application { get; }
        public IObjectSpace ObjectSpace { get; }
        public bool IsRoot { get; }
        public string Id { get; }
        public event EventHandler CurrentObjectChanged;
        public virtual object CurrentObject {
            get { return currentObject; }
            set { currentObject = value; CurrentObjectChanged?.Invoke(this, EventArgs.Empty); }
        }
        internal abstract void CreateControls();
    }

    public abstract class ObjectView : View {
        internal ObjectView(XafApplication application, IObjectSpace objectSpace, Type objectType, bool isRoot, string id)
            : base(application, objectSpace, isRoot, id) {
            ObjectType = objectType;
        }
        public Type ObjectType { get; }
    }

    public class ListView : ObjectView {
        internal ListView(XafApplication application, IObjectSpace objectSpace, Type objectType, IList collection, bool isRoot, string id)
            : base(application, objectSpace, objectType, isRoot, id) {
            Editor = new GridListEditor(collection);
        }
        public ListEditor Editor { get; }
        GridListEditor Grid => (GridListEditor)Editor;
        public override object CurrentObject => Grid.GridView?.GetFocusedRow();
        public IList SelectedObjects => Grid.GridView.GetSelectedRows().Select(Grid.GridView.GetRow).ToList();
        internal override void CreateControls() => Grid.CreateControls(this);
    }

    // One property editor for each property with an editor alias and one nested list view for each
    // collection property, laid out as items of one layout control.
    public class DetailView : ObjectView {
        internal DetailView(XafApplication application, IObjectSpace objectSpace, object obj, bool isRoot)
            : base(application, objectSpace, obj.GetType(), isRoot, obj.GetType().Name + "_DetailView") {
            CurrentObject = obj;
            foreach (PropertyInfo property in ObjectType.GetProperties()) {
                if (typeof(IList).IsAssignableFrom(property.PropertyType)) {
                    Items.Add(new ListPropertyEditor(this, property));
                    continue;
                }
                DXPropertyEditor editor = DXPropertyEditor.Create(this, property);
                if (editor == null) continue;
                editor.CurrentObject = obj;
                Items.Add(editor);
            }
        }
        public List<ViewItem> Items { get; } = new List<ViewItem>();
        public LayoutManager LayoutManager { get; } = new LayoutManager();
        public ViewItem FindItem(string id) => Items.FirstOrDefault(item => item.Id == id);
        internal override void CreateControls() {
            LayoutControl layout = new LayoutControl();
            foreach (ViewItem item in Items) {
                item.CreateControl();
                layout.Items.Add(new LayoutControlItem { Control = item.Control });
            }
            LayoutManager.Container = layout;
        }
    }
}

namespace DevExpress.ExpressApp.Editors {
    [AttributeUsage(AttributeTargets.Class)]
    public class PropertyEditorAttribute : Attribute {
        /// <summary>
        /// This stub drops propertyType and isDefaultEditor, unlike XAF, which keeps them on the
        /// attribute.
        /// </summary>
        public PropertyEditorAttribute(Type propertyType, string alias, bool isDefaultEditor) { Alias = alias; }
        public string Alias { get; }
    }

    public interface IComplexViewItem {
        void Setup(IObjectSpace objectSpace, XafApplication application);
    }

    public interface IViewHolder {
        View View { get; }
    }

    public abstract class ViewItem {
        public string Id { get; protected set; }
        public object Control { get; protected set; }
        internal abstract void CreateControl();
    }

    public abstract class ListEditor {
        public object Control { get; protected set; }
        public event EventHandler ControlsCreated;
        protected void OnControlsCreated() => ControlsCreated?.Invoke(this, EventArgs.Empty);
    }

    // Hosts the nested list view of a collection property, in a nested frame of its own.
    public class ListPropertyEditor : ViewItem, IViewHolder {
        readonly DetailView owner;
        readonly PropertyInfo property;
        internal ListPropertyEditor(DetailView owner, PropertyInfo property) {
            this.owner = owner;
            this.property = property;
            Id = property.Name;
        }
        public View View { get; private set; }
        internal override void CreateControl() {
            View = new ListView(owner.Application, owner.ObjectSpace, property.PropertyType.GetGenericArguments()[0],
                (IList)property.GetValue(owner.CurrentObject) ?? new ArrayList(), false, owner.ObjectType.Name + "_" + property.Name + "_ListView");
            new Frame(owner.Application, View, new Controller[0]);
            Control = this;
        }
    }
}

namespace DevExpress.ExpressApp.SystemModule {
    public class DialogController : Controller {
        public DialogController() {
            AcceptAction = new SimpleAction(this, "DialogOK", "PopupActions");
            CancelAction = new SimpleAction(this, "DialogCancel", "PopupActions");
            AcceptAction.Execute += (sender, e) => {
                if (SaveOnAccept) Frame.View.ObjectSpace.CommitChanges();
                Frame.Close();
            };
            CancelAction.Execute += (sender, e) => Frame.Close();
        }
        public SimpleAction AcceptAction { get; }
        public SimpleAction CancelAction { get; }
        /// <summary>
        /// This defaults to false in this stub, unlike XAF's DialogController, where SaveOnAccept
        /// is true by default.
        /// </summary>
        public bool SaveOnAccept { get; set; }
    }

    public class CustomProcessListViewSelectedItemEventArgs : HandledEventArgs { }

    public class ListViewProcessCurrentObjectController : ViewController<ListView> {
        public ListViewProcessCurrentObjectController() {
            ProcessCurrentObjectAction = new SimpleAction(this, "ListViewShowObject", "ListView");
            ProcessCurrentObjectAction.Execute += (sender, e) => {
                CustomProcessListViewSelectedItemEventArgs args = new CustomProcessListViewSelectedItemEventArgs();
                CustomProcessSelectedItem?.Invoke(this, args);
                if (args.Handled || View.CurrentObject == null) return;
                IObjectSpace objectSpace = Application.CreateObjectSpace();
                ShowViewParameters parameters = new ShowViewParameters { CreatedView = Application.CreateDetailView(objectSpace, objectSpace.GetObject(View.CurrentObject), true) };
                Application.ShowViewStrategy.ShowView(parameters, new ShowViewSource(Frame, ProcessCurrentObjectAction));
            };
        }
        public SimpleAction ProcessCurrentObjectAction { get; }
        public event EventHandler<CustomProcessListViewSelectedItemEventArgs> CustomProcessSelectedItem;
    }
}
