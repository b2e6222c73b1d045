using PelriNo.Interfaces;

namespace PelriNo.BO.AR {
    /// <summary>
    /// Customer receipt that knocks off the customer's documents.
    /// </summary>
    public class ARReceipt : IKnockoffPayment {
        public Knockoff KnockoffObj { get; set; }
    }
}

namespace PelriNo.BO.AP {
    /// <summary>
    /// Supplier payment that knocks off the supplier's documents.
    /// </summary>
    public class APPayment : IKnockoffPayment {
        public Knockoff KnockoffObj { get; set; }
    }
}

namespace PelriNo.BO.GL {
    /// <summary>
    /// Journal line that knocks off the documents of its party.
    /// </summary>
    public class JournalDetail : IKnockoffPayment {
        public Knockoff KnockoffObj { get; set; }
    }
}
