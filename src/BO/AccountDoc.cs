using System;
using DevExpress.Persistent.Base;

namespace PelriNo.BO {
    /// <summary>
    /// An accounting document of a party: what it amounts to and what has been paid of it.
    /// </summary>
    public class AccountDoc {
        public Guid Oid { get; } = Guid.NewGuid();
        public string DocNo { get; set; }
        [EditorAlias("DocDatePropertyEditor")]
        public DateTime DocDate { get; set; }
        public string Party { get; set; }
        public decimal CurrencyRate { get; set; } = 1m;
        public decimal Amount { get; set; }
        public decimal PaidAmt { get; set; }
    }
}
