// Stand-in for DevExpress.XtraTab and DevExpress.XtraBars (WinForms): plain tab control, bar manager and backstage view.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public interface IXtraTab
    {
        Rectangle Bounds { get; }
    }

    public class XtraTabControl : TabControl, IXtraTab, ISupportLookAndFeel
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string PaintStyleName { get; set; } = "Default";
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearancePage { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class BaseTabControlViewInfo
    {
        public BaseTabControlViewInfo(IXtraTab tabControl) { TabControl = tabControl; }
        public IXtraTab TabControl { get; }

        public Rectangle PageClientBounds => CalcPageClientBounds();

        protected virtual Rectangle CalcPageClientBounds() => new Rectangle(Point.Empty, TabControl.Bounds.Size);
    }
}

namespace DevExpress.XtraTab.Drawing
{
    public class WindowsXPTabControlViewInfo : BaseTabControlViewInfo
    {
        public WindowsXPTabControlViewInfo(IXtraTab tabControl) : base(tabControl) { }
    }
}

namespace DevExpress.XtraTab.Registrator
{
    public class WindowsXPViewInfoRegistrator
    {
        public virtual string ViewName => "WindowsXP";
        public virtual BaseTabControlViewInfo CreateViewInfo(IXtraTab tabControl) => new Drawing.WindowsXPTabControlViewInfo(tabControl);
    }
}

namespace DevExpress.XtraBars
{
    public class StateAppearances
    {
        public AppearanceObject Hovered { get; } = new AppearanceObject();
    }

    public class SubMenuAppearances
    {
        public StateAppearances AppearanceMenu { get; } = new StateAppearances();
    }

    public class BarControllerAppearances
    {
        public StateAppearances BarAppearance { get; } = new StateAppearances();
        public StateAppearances MainMenuAppearance { get; } = new StateAppearances();
        public SubMenuAppearances SubMenu { get; } = new SubMenuAppearances();
    }

    public class BarAndDockingController : Component
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BarControllerAppearances AppearancesBar { get; } = new BarControllerAppearances();
    }

    public class BarManager : Component
    {
        public BarAndDockingController Controller { get; set; }

        /// <summary>The manager's own controller, else the shared default one.</summary>
        public BarAndDockingController GetController() => Controller ?? DefaultController;

        private static readonly BarAndDockingController DefaultController = new BarAndDockingController();
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum BackstageViewPaintStyle { Default, Skin, Flat }

    public class BackstageViewItemBase
    {
    }

    public class BackstageViewTabItem : BackstageViewItemBase
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceSelected { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHover { get; } = new AppearanceObject();
    }

    public class BackstageViewControl : Control
    {
        public BackstageViewPaintStyle PaintStyle { get; set; }
        public List<BackstageViewItemBase> Items { get; } = new List<BackstageViewItemBase>();
    }

    public class BackstageViewClientControl : Panel
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
