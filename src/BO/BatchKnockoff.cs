using System.Collections.Generic;
using PelriNo.Interfaces;

namespace PelriNo.BO {
    /// <summary>
    /// Knocks off the documents of several payments at once.
    /// </summary>
    public class BatchKnockoff {
        public List<BatchKnockoffItem> BatchKnockoffItems { get; } = new List<BatchKnockoffItem>();
    }

    /// <summary>
    /// One payment of a batch knockoff; its knockoff's lines show nested in its detail view.
    /// </summary>
    public class BatchKnockoffItem : IKnockoffPayment {
        public Knockoff KnockoffObj { get; set; }
        public List<KnockoffDetailItem> Details => KnockoffObj?.Details;
    }
}
