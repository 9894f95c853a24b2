using System.Windows;
using System.Windows.Controls;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>The tab control of the editor dialogs; it keeps its own style key.</summary>
    public class TabControlEx : TabControl
    {
        static TabControlEx()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabControlEx), new FrameworkPropertyMetadata(typeof(TabControl)));
        }
    }
}
