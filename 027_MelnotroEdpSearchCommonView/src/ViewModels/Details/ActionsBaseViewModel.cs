/*
 * Base for the actions panel of a component brief; UpdateActions does nothing unless a derived
 * class overrides it.
 */
using System.Windows;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public abstract class ActionsBaseViewModel : NotifyPropertyChangedBase
    {
        public virtual void UpdateActions()
        {
        }
    }
}
