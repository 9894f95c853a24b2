using System;
using System.ComponentModel.Composition;
using Melnotro.Controls.Wpf;
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.ViewModels
{
    /// <summary>
    /// Base of the options view models: gets its composition service through MEF and hands it on
    /// to the child view models it creates.
    /// </summary>
    public abstract class MultiboardViewModelBase : NotifyPropertyChangedBase
    {
        [Import]
        public IComponentCompositionService ComponentCompositionService { get; set; }

        public double MinHeight { get; set; }

        public abstract void Reload();

        protected T CreateViewModel<T>(Func<T> create)
        {
            var viewModel = create();
            ComponentCompositionService.SatisfyImportsOnce(viewModel);
            return viewModel;
        }
    }
}
