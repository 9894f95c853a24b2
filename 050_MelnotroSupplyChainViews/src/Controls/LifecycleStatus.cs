using System.Windows.Controls;
using System.Windows.Data;

namespace Melnotro.SupplyChain.Views.Controls
{
    /// <summary>
    /// The lifecycle status of the part in context (its LifecycleStatus view model): short name,
    /// with the full name as tool tip.
    /// </summary>
    public class LifecycleStatus : TextBlock
    {
        public LifecycleStatus()
        {
            SetBinding(TextProperty, new Binding("LifecycleStatus.ShortName"));
            SetBinding(ToolTipProperty, new Binding("LifecycleStatus.FullName"));
        }
    }
}
