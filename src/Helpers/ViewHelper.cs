using System.Linq;
using DevExpress.ExpressApp;
using PelriNo.BO;

namespace PelriNo.Sys.Helpers {
    /// <summary>
    /// Opens views from code that has no frame of its own.
    /// </summary>
    public static class ViewHelper {
        public static XafApplication Application { get; set; }

        /// <summary>
        /// Shows, in a new window, the document whose Oid is the key, or else whose DocNo is it.
        /// </summary>
        public static void ShowDocumentByKeyOrCode(object keyOrCode) {
            IObjectSpace objectSpace = Application.CreateObjectSpace();
            AccountDoc doc = objectSpace.GetObjectByKey<AccountDoc>(keyOrCode)
                ?? objectSpace.GetObjects<AccountDoc>().FirstOrDefault(d => d.DocNo == keyOrCode as string);
            if (doc == null) return;
            ShowViewParameters svp = new ShowViewParameters() { TargetWindow = TargetWindow.NewWindow };
            svp.CreatedView = Application.CreateDetailView(objectSpace, doc, true);
            Application.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
    }
}
