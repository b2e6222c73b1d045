using System;
using System.Collections.Generic;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using PelriNo.Interfaces;

namespace PelriNo.BO {
    /// <summary>
    /// The documents of a party that a payment can knock off, one line a document that still owes.
    /// </summary>
    public class Knockoff : IObjectSpaceLink {
        string party;
        public IObjectSpace ObjectSpace { get; set; }
        public IKnockoffPayment Payment { get; set; }
        public List<KnockoffDetailItem> Details { get; } = new List<KnockoffDetailItem>();
        public event EventHandler Refreshing;
        public event EventHandler Refreshed;

        /// <summary>
        /// A new party brings its own documents, so setting it refreshes the lines.
        /// </summary>
        public string Party {
            get { return party; }
            set { party = value; Refresh(); }
        }

        /// <summary>
        /// Rebuilds the lines from the party's documents that still owe; Refreshed is raised even
        /// when the rebuild fails.
        /// </summary>
        public void Refresh() {
            Refreshing?.Invoke(this, EventArgs.Empty);
            try {
                Details.Clear();
                foreach (AccountDoc doc in ObjectSpace.GetObjects<AccountDoc>()) {
                    if (doc.Party != Party || doc.Amount <= doc.PaidAmt) continue;
                    Details.Add(new KnockoffDetailItem {
                        Owner = this, AccountDoc = doc, TotalPayForAmount = doc.Amount, TotalPaid = doc.PaidAmt,
                        PayForProject = new PayForProject(), PayForAccount = new PayForAccount()
                    });
                }
            } finally {
                Refreshed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// One document of a knockoff and what the payment pays of it.
    /// </summary>
    public class KnockoffDetailItem {
        public Knockoff Owner { get; set; }
        public AccountDoc AccountDoc { get; set; }
        public bool Match { get; set; }
        public decimal Payment { get; set; }
        public decimal TotalPayForAmount { get; set; }
        public decimal TotalPaid { get; set; }
        public PayForProject PayForProject { get; set; }
        public PayForAccount PayForAccount { get; set; }
        [EditorAlias("PayForProjectPropertyEditor")]
        public decimal PayForProjectAmt { get; set; }
        [EditorAlias("PayForAccountPropertyEditor")]
        public decimal PayForAccountAmt { get; set; }
    }
}
