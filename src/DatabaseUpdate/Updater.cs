using System;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Updating;

namespace PelriNo.Accounting.Win.DatabaseUpdate {
    /// <summary>
    /// Database updater of the Windows accounting module.
    /// </summary>
    public class Updater : ModuleUpdater {
        public Updater(IObjectSpace objectSpace, Version currentDBVersion) : base(objectSpace, currentDBVersion) { }
    }
}
