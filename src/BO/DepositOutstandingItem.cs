using System;
using PelriNo.Interfaces;

namespace PelriNo.BO {
    /// <summary>
    /// A row of the deposit outstanding list: one source document and what the deposit takes of it.
    /// </summary>
    public class DepositOutstandingItem : IDepositOutstandingItem {
        public Guid Id => AccountDoc.Oid;
        public AccountDoc AccountDoc { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime InvDate => AccountDoc.DocDate;
        public decimal TakenAmt { get; set; }
        public bool Checked { get; set; }
        public bool IsTransferred { get; set; }
        public DateTime ForexPostingDate { get; set; }
    }
}
