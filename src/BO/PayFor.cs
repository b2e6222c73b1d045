using System.Collections.Generic;
using System.Linq;

namespace PelriNo.BO {
    /// <summary>
    /// How a knockoff line's payment is split by project.
    /// </summary>
    public class PayForProject {
        public List<PayForProjectLine> Lines { get; } = new List<PayForProjectLine>();
        public decimal TotalPayment => Lines.Sum(line => line.Amount);
    }

    public class PayForProjectLine {
        public string Project { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// How a knockoff line's payment is split by account.
    /// </summary>
    public class PayForAccount {
        public List<PayForAccountLine> Lines { get; } = new List<PayForAccountLine>();
        public decimal TotalPayment => Lines.Sum(line => line.Amount);
    }

    public class PayForAccountLine {
        public string Account { get; set; }
        public decimal Amount { get; set; }
    }
}
