/*
 * Fits batch knockoff screens into the Windows UI. Two detail-view controllers, one for
 * BatchKnockoff and one for BatchKnockoffItem, run the same step once the controls exist. Each
 * layout item whose control is an IViewHolder gets zero spacing, while other items keep theirs. A
 * list-view subclass routes the splash start and stop calls to the WinApplication.
 */
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Layout;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using PelriNo.Accounting.Controllers;
using PelriNo.BO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelriNo.Interfaces;

namespace PelriNo.Accounting.Win.Controllers.Knockoff
{
    public class BatchKnockoffDetailViewSpacingController : ObjectViewController<DetailView, PelriNo.BO.BatchKnockoff>
    {
        protected override void OnViewControlsCreated()
        {
            var layout = this.View.LayoutManager.Container as LayoutControl;
            // Only a LayoutControl container is handled; any other layout container leaves the
            // view untouched.
            if (layout == null)
                return;

            RemoveSpacing(layout);
        }
        static void RemoveSpacing(LayoutControl layoutControl)
        {
            if (layoutControl == null)
                return;

            // OfType skips groups and other layout items that are not LayoutControlItem, so only
            // items able to host a control are visited.
            foreach (var item in layoutControl.Items.OfType<LayoutControlItem>())
            {
                var ctrl = item.Control;
                if (ctrl is IViewHolder)
                {
                    item.Spacing = new DevExpress.XtraLayout.Utils.Padding (0);
                }
            }
        }
    }
    /// <summary>
    /// This applies the same spacing rule as the BatchKnockoff controller, but to BatchKnockoffItem
    /// detail views.
    /// </summary>
    public class BatchKnockoffItemDetailViewSpacingController : ObjectViewController<DetailView, PelriNo.BO.BatchKnockoffItem>
    {
        protected override void OnViewControlsCreated()
        {
            var layout = this.View.LayoutManager.Container as LayoutControl;
            if (layout == null)
                return;

            RemoveSpacing(layout);
        }
        static void RemoveSpacing(LayoutControl layoutControl)
        {
            if (layoutControl == null)
                return;

            foreach (var item in layoutControl.Items.OfType<LayoutControlItem>())
            {
                var ctrl = item.Control;
                if (ctrl is IViewHolder)
                {
                    item.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
                }
            }
        }
    }
    public class WinInheritedBatchKnockoffItemListViewController : BatchKnockoffItemListViewController
    {
        /// <summary>
        /// The casts assume the controller runs under a WinApplication; any other application type
        /// throws InvalidCastException.
        /// </summary>
        protected override void StartSplash()
        {
            ((WinApplication)Application).StartSplash();
        }

        protected override void StopSplash()
        {
            ((WinApplication)Application).StopSplash();
        }
    }
}
