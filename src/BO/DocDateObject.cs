using System;

namespace PelriNo.Accounting.BO {
    /// <summary>
    /// Holds the date edited in the document date view.
    /// </summary>
    public class DocDateObject {
        public DateTime DocDate { get; set; }
    }
}
