using System.Windows.Controls;
using System.Windows.Data;

namespace MultiBoardAssembly.DocumentPanel.Views
{
    /// <summary>
    /// The View Configuration panel of an assembly document:
    /// shows the configuration view model it is given.
    /// </summary>
    public class MultiboardAssemblyViewConfigurationControl : UserControl
    {
        public MultiboardAssemblyViewConfigurationControl()
        {
            var presenter = new ContentPresenter();
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding());
            Content = presenter;
        }
    }
}
