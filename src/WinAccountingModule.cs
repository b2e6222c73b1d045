/*
 * Windows Forms accounting module that brings the knockoff grid controllers and the date and
 * pay-for property editors into an XAF application. It declares the three editors as regular types
 * and lists seven controllers. It exports no business types and supplies one database updater.
 * InitializeComponent adds the Windows Forms system module and the accounting module as required
 * modules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Updating;
using DevExpress.ExpressApp.Win;
using DevExpress.XtraEditors.Repository;
using PelriNo.Accounting.Win.Controllers;
using PelriNo.Accounting.Win.Controllers.Knockoff;
using PelriNo.Accounting.Win.Editors;

namespace PelriNo.Accounting.Win {
    public sealed class WinAccountingModule : ModuleBase {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public WinAccountingModule() {
            InitializeComponent();
        }

        /// <summary>
        /// Listing the editors here lets XAF read their PropertyEditor attributes, so models can
        /// choose them by name.
        /// </summary>
        protected override IEnumerable<Type> GetRegularTypes() {
            return new Type[] {
                typeof(DocDatePropertyEditor),
				typeof(PayForProjectPropertyEditor),
				typeof(PayForAccountPropertyEditor)
			};
        }

        /// <summary>
        /// Empty, so this module adds no exported types of its own.
        /// </summary>
        protected override IEnumerable<Type> GetDeclaredExportedTypes() {
            return new Type[] { };
        }

        protected override IEnumerable<Type> GetDeclaredControllerTypes() {
            return new Type[] {
                typeof(WinBatchKnockoffItemListViewController),
                typeof(WinKnockoffDetailItemListViewController),
                typeof(WinDepositOutstandingItemListViewController),
                typeof(WinInheritedBatchKnockoffItemListViewController),
                typeof(WinKnockoffPaymentViewController),
                typeof(BatchKnockoffDetailViewSpacingController),
                typeof(BatchKnockoffItemDetailViewSpacingController)
            };
        }

        /// <summary>
        /// Returns a single Updater built from the given object space and database version.
        /// </summary>
        public override IEnumerable<ModuleUpdater> GetModuleUpdaters(IObjectSpace objectSpace, Version versionFromDB) {
            ModuleUpdater updater = new DatabaseUpdate.Updater(objectSpace, versionFromDB);
            return new ModuleUpdater[] { updater };
        }

        public override void Setup(XafApplication application) {
            base.Setup(application);
        }

        /// <summary>
        /// Disposes the designer container only when disposing from code and it exists, then lets
        /// the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify         
        /// </summary>
        private void InitializeComponent() {
            // 
            // WinAccountingModule
            // 
            this.RequiredModuleTypes.Add(typeof(DevExpress.ExpressApp.Win.SystemModule.SystemWindowsFormsModule));
            this.RequiredModuleTypes.Add(typeof(AccountingModule));
        }
        #endregion
    }
}
