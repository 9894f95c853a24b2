/*
 * Tab view info that enlarges each page's client area by 4 pixels on every side. A base area of
 * 100x50 at (10,10) becomes 108x58 at (6,6).
 */
using System.Drawing;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Drawing;
using DevExpress.XtraTab.ViewInfo;

namespace Melnotro.Controls.TabControl
{
    public class MelnotroTabViewInfo : WindowsXPTabControlViewInfo
    {
        public MelnotroTabViewInfo(IXtraTab tabControl) : base(tabControl) { }

        protected override Rectangle CalcPageClientBounds()
        {
            var baseBounds = base.CalcPageClientBounds();

            return new Rectangle(baseBounds.X - 4, baseBounds.Y - 4, baseBounds.Width + 8, baseBounds.Height + 8);
        }
    }
}
