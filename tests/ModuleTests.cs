/*
 * Checks that the application from the test base loads the accounting and Windows Forms modules
 * and registers the expected controllers and property editors.
 */
using System.Linq;
using DevExpress.ExpressApp.Win.SystemModule;
using PelriNo.Accounting.Win.Controllers;
using PelriNo.Accounting.Win.Controllers.Knockoff;
using PelriNo.Accounting.Win.Editors;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class ModuleTests : AccountingTestBase {
        [Fact]
        public void SetupBringsRequiredModulesControllersAndEditors() {
            Assert.Contains(application.Modules, module => module is AccountingModule);
            Assert.Contains(application.Modules, module => module is SystemWindowsFormsModule);
            // Assert.Equal compares the sequences in order, so a reordered, missing or extra
            // controller from the Win accounting assembly fails this test. Controllers from other
            // assemblies are filtered out first.
            Assert.Equal(new[] {
                typeof(WinBatchKnockoffItemListViewController), typeof(WinKnockoffDetailItemListViewController),
                typeof(WinDepositOutstandingItemListViewController), typeof(WinInheritedBatchKnockoffItemListViewController),
                typeof(WinKnockoffPaymentViewController), typeof(BatchKnockoffDetailViewSpacingController),
                typeof(BatchKnockoffItemDetailViewSpacingController)
            }, application.ControllerTypes.Where(type => type.Assembly == typeof(WinAccountingModule).Assembly));
            // Each editor type is looked up by its registered name.
            Assert.Equal(typeof(DocDatePropertyEditor), application.EditorTypes["DocDatePropertyEditor"]);
            Assert.Equal(typeof(PayForProjectPropertyEditor), application.EditorTypes["PayForProjectPropertyEditor"]);
            Assert.Equal(typeof(PayForAccountPropertyEditor), application.EditorTypes["PayForAccountPropertyEditor"]);
        }
    }
}
