/*
 * Serves as the shared base for preview panels that load a list of previews of type T on demand.
 * The load is held as a lazy async value and exposed through GetPreviewsAsync, so each derived
 * class decides when to start it, typically from ShowAsync, and reports progress through IsLoaded,
 * HasModels and Error. ConfigureVisibleCommand writes IsConfiguredVisible and, when the panel ends
 * up visible, calls the supplied updatePreviews callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.UI.Interfaces;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public abstract class BasePreviewViewModel<T> : NotifyPropertyChangedBase, IPreviewViewModel, IDisposable
    where T : Preview
    {
        private readonly AsyncLazy<IList<T>> getPreviewsAsync;
        /// <summary>
        /// Null when the constructor received no loader, so derived classes must check for null
        /// before awaiting it.
        /// </summary>
        protected Task<IList<T>> GetPreviewsAsync => getPreviewsAsync?.Value;
        private readonly System.Action updatePreviews;
        private bool isLoaded;
        private bool hasModels;
        private string error;

        public abstract bool IsConfiguredVisible { get; set; }
        public abstract double HostHeight { get; set; }
        public abstract int SelectedIndex { get; }
        public abstract void Show();
        public abstract Task ShowAsync();
        public abstract void Dispose();

        public BasePreviewViewModel(AsyncLazy<IList<T>> getPreviewsAsync, bool isManaged, bool isServerModel, ISelectedPinsHost selectedPinsHost, System.Action updatePreviews, ICommand startDragDropCommand)
        {
            this.getPreviewsAsync = getPreviewsAsync;
            IsManaged = isManaged;
            IsServerModel = isServerModel;
            // SelectedPins stays null when no pins host is given.
            SelectedPins = selectedPinsHost?.SelectedPins;
            this.updatePreviews = updatePreviews;
            StartDragDropCommand = startDragDropCommand;
            // The command parameter is the requested visibility.
            ConfigureVisibleCommand = new RelayCommand<bool>(param => ConfigureVisible(param));
        }

        public bool IsLoaded { get { return isLoaded; } set { Set(ref isLoaded, value); } }
        public bool HasModels { get { return hasModels; } set { Set(ref hasModels, value); } }
        public string Error { get { return error; } set { Set(ref error, value); } }
        public ICommand ConfigureVisibleCommand { get; }
        public bool IsManaged { get; }
        public ObservableCollectionEx<string> SelectedPins { get; }
        public ICommand StartDragDropCommand { get; }
        public bool IsServerModel { get; }

        private void ConfigureVisible(bool value)
        {
            IsConfiguredVisible = value;
            // Reads the abstract property back rather than using value, so a derived setter that
            // stores something else decides the outcome; the callback runs only when the panel
            // ends up visible and a callback was supplied.
            if (updatePreviews != null && IsConfiguredVisible)
            {
                updatePreviews();
            }
        }
    }
}
