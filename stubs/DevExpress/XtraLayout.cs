// Stand-in for the XtraLayout layout control (DevExpress.XtraLayout): not the real library. It keeps
// the items of a detail view's layout and the spacing of each.
using System.Collections.Generic;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils {
    public struct Padding {
        public Padding(int all) { All = all; }
        public int All { get; }
    }
}

namespace DevExpress.XtraLayout {
    public class LayoutControlItem {
        public object Control { get; set; }
        public Padding Spacing { get; set; } = new Padding(2);
    }

    public class LayoutControl {
        public List<LayoutControlItem> Items { get; } = new List<LayoutControlItem>();
    }
}
