using DevExpress.XtraTab.ViewInfo;

namespace Melnotro.Controls.TabControl
{
    /// <summary>
    /// Registers a tab paint style under the view name "Melnotro". Tabs using that name get
    /// MelnotroTabViewInfo.
    /// </summary>
    public class MelnotroTabControlRegistrator : DevExpress.XtraTab.Registrator.WindowsXPViewInfoRegistrator
    {
        public override string ViewName
        {
            get
            {
                return "Melnotro";
            }
        }

        public override BaseTabControlViewInfo CreateViewInfo(DevExpress.XtraTab.IXtraTab tabControl)
        {
            return new MelnotroTabViewInfo(tabControl);
        }
    }
}
