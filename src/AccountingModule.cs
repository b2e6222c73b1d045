using DevExpress.ExpressApp;
using PelriNo.Sys.Helpers;

namespace PelriNo.Accounting {
    /// <summary>
    /// Platform-independent accounting module that the Windows layer requires; it hands the
    /// application to the view helper.
    /// </summary>
    public sealed class AccountingModule : ModuleBase {
        public override void Setup(XafApplication application) {
            base.Setup(application);
            ViewHelper.Application = application;
        }
    }
}
