/*
 * Base for form panels holding a list of child view models. Each Reload first lets the composition
 * service satisfy every child's imports once, then runs the base reload.
 */
namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration
{
    public abstract class FormPanelViewModel : ItemsCollectionViewModel<MultiboardViewModelBase>
    {
        public bool IsSearchVisible { get; protected set; }

        protected FormPanelViewModel(params MultiboardViewModelBase[] viewModels)
        {
            SetViewModels(viewModels);
        }

        public override void Reload()
        {
            foreach (var item in Collection)
            {
                ComponentCompositionService.SatisfyImportsOnce(item);
            }
            base.Reload();
        }
    }
}
