using System.Windows.Controls;
using System.Windows.Data;

namespace MultiBoardAssembly.DocumentPanel.Views.MultiboardAssemblyConfiguration
{
    /// <summary>
    /// Options page view the MBA server builds around a configuration view model: shows the view
    /// model it is given.
    /// </summary>
    public class SystemPreferencesViewConfiguration : UserControl
    {
        public SystemPreferencesViewConfiguration()
        {
            var presenter = new ContentPresenter();
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding());
            Content = presenter;
        }
    }
}
