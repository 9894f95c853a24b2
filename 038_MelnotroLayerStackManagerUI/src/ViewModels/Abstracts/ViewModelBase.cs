using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    /// <summary>Base of the layer stack manager's own view models.</summary>
    public abstract class ViewModelBase : Melnotro.Infrastructure.Wpf.ViewModelBase
    {
        protected ViewModelBase(IDIContainer container, IViewModel parentViewModel = null)
            : base(container, parentViewModel)
        {
        }
    }
}
