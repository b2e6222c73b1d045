/*
 * Shows a splash screen while the knockoff behind a knockoff-payment detail view refreshes. The
 * controller targets views whose object is an IKnockoffPayment and subscribes to the Refreshing
 * and Refreshed events of that payment's KnockoffObj. It moves those subscriptions whenever the
 * view's current object changes. Refreshing starts the splash and posts a status message, and
 * Refreshed stops it. OnDeactivated removes the view and knockoff subscriptions.
 */
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Win;
using PelriNo.BO;
using System;

namespace PelriNo.Accounting.Win.Controllers.Knockoff
{
    public class WinKnockoffPaymentViewController : ViewController<DetailView>
    {
        /// <summary>
        /// Holds the knockoff whose events are subscribed, so that same instance can be
        /// unsubscribed later even after the view's object has changed.
        /// </summary>
        private PelriNo.BO.Knockoff knockoffObj;
        public WinKnockoffPaymentViewController()
          : base()
        {
            this.TargetObjectType = typeof(PelriNo.Interfaces.IKnockoffPayment);
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            this.View.CurrentObjectChanged += View_CurrentObjectChanged;


            var knObj = this.View.CurrentObject as PelriNo.Interfaces.IKnockoffPayment;
            if (knObj != null)
            {
                knockoffObj = knObj.KnockoffObj;
                if (knockoffObj != null)
                {
                    knockoffObj.Refreshing += KnockoffObj_Refreshing;
                    knockoffObj.Refreshed += KnockoffObj_Refreshed;
                }
            }
        }

        private void View_CurrentObjectChanged(object sender, EventArgs e)
        {
            // The handlers are removed from the previous knockoff first; otherwise it would keep
            // starting and stopping the splash for a view that no longer shows it.
            if (knockoffObj != null)
            {
                knockoffObj.Refreshing -= KnockoffObj_Refreshing;
                knockoffObj.Refreshed -= KnockoffObj_Refreshed;
            }
            var knObj = this.View.CurrentObject as PelriNo.Interfaces.IKnockoffPayment;
            if (knObj != null)
            {
                knockoffObj = knObj.KnockoffObj;
                if (knockoffObj != null)
                {
                    knockoffObj.Refreshing += KnockoffObj_Refreshing;
                    knockoffObj.Refreshed += KnockoffObj_Refreshed;
                }
            }
        }

        private void KnockoffObj_Refreshed(object sender, EventArgs e)
        {
            StopSplash();
        }

        private void KnockoffObj_Refreshing(object sender, EventArgs e)
        {
            StartSplash();
            this.Application.UpdateStatus("KnockoffPayment Refresh Data", "Please Wait", "Processing knock off data...");
        }

        protected override void OnDeactivated()
        {
            // Detaching here means that neither the view nor the knockoff keeps a handler pointing
            // at this controller after deactivation.
            this.View.CurrentObjectChanged -= View_CurrentObjectChanged;
            if (knockoffObj != null)
            {
                knockoffObj.Refreshing -= KnockoffObj_Refreshing;
                knockoffObj.Refreshed -= KnockoffObj_Refreshed;
            }
            base.OnDeactivated();
        }
        private void StartSplash()
        {
            ((WinApplication)Application).StartSplash();
        }

        private void StopSplash()
        {
            ((WinApplication)Application).StopSplash();
        }
    }
}
