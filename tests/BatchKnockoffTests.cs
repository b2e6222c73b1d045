/*
 * Builds a BatchKnockoff with one item whose knockoff is for party C1, after a document of 100 for
 * that party exists. The tests check that the nested item and line lists sit with no layout
 * spacing, that the nested items grid highlights the focused row but not the focused cell while a
 * root list grid still highlights the cell, and that the RefreshKnockoff action shows the splash
 * while the knockoff refreshes and hides it afterwards, also when the refresh throws.
 */
using System;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using PelriNo.Accounting.Win.Controllers.Knockoff;
using PelriNo.BO;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class BatchKnockoffTests : AccountingTestBase {
        /// <summary>
        /// Created with new, not through the object space.
        /// </summary>
        readonly BatchKnockoff batch = new BatchKnockoff();
        readonly BatchKnockoffItem item;

        public BatchKnockoffTests() {
            // Made before the knockoff is created, so the knockoff starts with this document.
            Doc("C1", 100m, 0m);
            item = objectSpace.CreateObject<BatchKnockoffItem>();
            item.KnockoffObj = NewKnockoff(item, "C1");
            batch.BatchKnockoffItems.Add(item);
        }

        DetailView ShowDetail(object obj) {
            return (DetailView)Show(application.CreateDetailView(objectSpace, obj, true)).View;
        }

        static LayoutControlItem LayoutItem(DetailView view, string id) {
            // Matches the layout item by the view item's control; Single throws unless exactly one
            // layout item holds it.
            return ((LayoutControl)view.LayoutManager.Container).Items.Single(layoutItem => layoutItem.Control == view.FindItem(id).Control);
        }

        [Fact]
        public void BatchKnockoffNestedItemsSitFlush() {
            // The stub's default spacing is 2, so 0 shows the module changed it.
            Assert.Equal(0, LayoutItem(ShowDetail(batch), "BatchKnockoffItems").Spacing.All);
        }

        [Fact]
        public void BatchKnockoffItemNestedLinesSitFlush() {
            Assert.Equal(0, LayoutItem(ShowDetail(item), "Details").Spacing.All);
        }

        [Fact]
        public void NestedItemsGridHighlightsFocusedRowNotCell() {
            GridView nested = Grid(((IViewHolder)ShowDetail(batch).FindItem("BatchKnockoffItems")).View);
            Assert.True(nested.OptionsSelection.EnableAppearanceFocusedRow);
            Assert.False(nested.OptionsSelection.EnableAppearanceFocusedCell);
            GridView root = Grid(Show(application.CreateListView(objectSpace, typeof(BatchKnockoffItem), true)).View);
            Assert.True(root.OptionsSelection.EnableAppearanceFocusedCell);
        }

        [Fact]
        public void RefreshKnockoffRunsBehindSplashEvenWhenItFails() {
            Frame window = Show(application.CreateListView(objectSpace, typeof(BatchKnockoffItem), true));
            // The action runs with the one item's row selected.
            Grid(window.View).SelectRow(0);
            // A second document for C1, so a refresh that picks it up gives two details.
            Doc("C1", 50m, 0m);
            bool splashDuringRefresh = false;
            // Records whether the splash is up at the moment the knockoff starts refreshing.
            item.KnockoffObj.Refreshing += (s, e) => splashDuringRefresh = application.SplashShown;
            var controller = window.GetController<WinInheritedBatchKnockoffItemListViewController>();

            controller.RefreshKnockoff.DoExecute();
            Assert.True(splashDuringRefresh);
            Assert.False(application.SplashShown);
            Assert.Equal(2, item.KnockoffObj.Details.Count);

            // With no object space the refresh throws NullReferenceException, and the splash must
            // still be hidden afterwards.
            item.KnockoffObj.ObjectSpace = null;
            Assert.Throws<NullReferenceException>(() => controller.RefreshKnockoff.DoExecute());
            Assert.False(application.SplashShown);
        }
    }
}
