using System;
using PelriNo.BO;

namespace PelriNo.Interfaces {
    /// <summary>
    /// One outstanding source document offered for a deposit.
    /// </summary>
    public interface IDepositOutstandingItem {
        Guid Id { get; }
        AccountDoc AccountDoc { get; }
        DateTime DocumentDate { get; }
        DateTime InvDate { get; }
        decimal TakenAmt { get; set; }
        bool Checked { get; set; }
        bool IsTransferred { get; }
        DateTime ForexPostingDate { get; set; }
    }

    /// <summary>
    /// A payment that knocks off documents through its knockoff.
    /// </summary>
    public interface IKnockoffPayment {
        Knockoff KnockoffObj { get; }
    }
}
