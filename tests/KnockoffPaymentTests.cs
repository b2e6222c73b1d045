/*
 * Tests that refreshing a payment's knockoff shows the splash with a status only while that
 * payment is the current object of an open detail view. StatusDuring subscribes to the knockoff's
 * Refreshing event, records the splash state when the event fires, runs the refresh, then
 * unsubscribes.
 */
using System;
using DevExpress.ExpressApp;
using PelriNo.BO;
using PelriNo.BO.AR;
using Xunit;

namespace PelriNo.Accounting.Win.Tests {
    public class KnockoffPaymentTests : AccountingTestBase {
        /// <summary>
        /// Two receipts let the tests compare the knockoff of the view's current object with the
        /// knockoff of another object.
        /// </summary>
        readonly ARReceipt receipt = new ARReceipt(), other = new ARReceipt();

        public KnockoffPaymentTests() {
            receipt.KnockoffObj = NewKnockoff(receipt, null);
            other.KnockoffObj = NewKnockoff(other, null);
        }

        // The status shown while the splash is up during the refresh, or null when it is down.
        string StatusDuring(Knockoff knockoff, Action refresh) {
            string status = null;
            // The status is read when Refreshing fires, so it shows the splash state during the
            // refresh rather than after it.
            EventHandler record = (s, e) => status = application.SplashShown ? application.Status : null;
            knockoff.Refreshing += record;
            refresh();
            // Unsubscribing keeps later refreshes in the same test from overwriting the recorded
            // status.
            knockoff.Refreshing -= record;
            return status;
        }

        [Fact]
        public void SplashShowsWhileKnockoffRefreshesLines() {
            // Of these three documents, the assertions below expect only this one to become a line
            // once Party is set to "C1".
            AccountDoc owing = Doc("C1", 100m, 40m);
            Doc("C1", 60m, 60m);
            Doc("C2", 70m, 0m);
            Show(application.CreateDetailView(objectSpace, receipt, true));

            // Assigning Party is what starts the refresh here.
            Assert.Equal("Processing knock off data...", StatusDuring(receipt.KnockoffObj, () => receipt.KnockoffObj.Party = "C1"));
            Assert.False(application.SplashShown);
            KnockoffDetailItem line = Assert.Single(receipt.KnockoffObj.Details);
            Assert.Same(owing, line.AccountDoc);
            Assert.Equal(100m, line.TotalPayForAmount);
            Assert.Equal(40m, line.TotalPaid);
        }

        [Fact]
        public void OnlyTheCurrentPaymentsKnockoffDrivesTheSplash() {
            Frame window = Show(application.CreateDetailView(objectSpace, receipt, true));
            // Once the current object is switched, only the knockoff of other should drive the
            // splash.
            window.View.CurrentObject = other;
            Assert.Null(StatusDuring(receipt.KnockoffObj, receipt.KnockoffObj.Refresh));
            Assert.NotNull(StatusDuring(other.KnockoffObj, other.KnockoffObj.Refresh));
            window.Close();
            // After the window closes, no knockoff should raise the splash status.
            Assert.Null(StatusDuring(other.KnockoffObj, other.KnockoffObj.Refresh));
        }
    }
}
