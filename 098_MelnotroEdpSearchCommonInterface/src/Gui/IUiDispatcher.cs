using System;
using System.Threading.Tasks;

namespace Melnotro.Edp.Search.Common.Interfaces.Gui
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IUiDispatcher
    {
        void Invoke(Action action);

        void BeginInvoke(Action action);
    }

    /// <summary>
    /// A model preview panel (symbol, footprints, simulation) of a found component.
    /// </summary>
    public interface IPreviewViewModel
    {
        bool IsConfiguredVisible { get; set; }

        double HostHeight { get; set; }

        int SelectedIndex { get; }

        bool IsLoaded { get; }

        bool HasModels { get; }

        void Show();

        Task ShowAsync();
    }
}
