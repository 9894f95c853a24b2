/*
 * Shows the text of a simulation model for a component. The constructor turns a lazy
 * component-details load into the lazy list of simulation previews that the base class expects, so
 * details are fetched only when first awaited. ShowAsync loads once: it takes the first simulation
 * preview, reads the model content by that preview's revision GUID, sets ModelText, and turns
 * IsVisible on only when the text is non-empty. Failures end up in Error.
 */
using Melnotro.Common.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.X2.SimModelSupport;
using Melnotro.Edp.UI.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class SimModelPreviewViewModel : BasePreviewViewModel<SimPreview>
    {
        private bool isVisible;
        private string modelText;

        public bool IsVisible { get { return isVisible; } set { Set(ref isVisible, value); } }
        public override bool IsConfiguredVisible { get; set; } = true;
        public override double HostHeight { get; set; }
        /// <summary>
        /// Get-only with no initializer, so it is always 0.
        /// </summary>
        public override int SelectedIndex { get; }

        public string ModelText
        {
            get{ return modelText; }
            set
            {
                modelText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When lazyGetDetails is null, the base receives no loader and LoadModelInfoAsync returns
        /// without loading; a null details result yields a null list, which is handled the same way
        /// as an empty one.
        /// </summary>
        public SimModelPreviewViewModel(AsyncLazy<ComponentDetails> lazyGetDetails, bool isManaged, bool isServerModel, ISelectedPinsHost selectedPinsHost, Action updatePreviews, ICommand startDragDropCommand, SharedAppearanceViewModel sharedAppearance)
            : base(lazyGetDetails != null
                    ? new AsyncLazy<System.Collections.Generic.IList<SimPreview>>(async () => (await lazyGetDetails)?.Simulations)
                    : null,
                isManaged,
                isServerModel,
                selectedPinsHost,
                updatePreviews,
                startDragDropCommand)
        { }

        public override async void Show()
        {
            // Gives callers that cannot await a way to start the same load.
            await ExecuteTaskAsync(ShowAsync);
        }

        public override async Task ShowAsync()
        {
            // Returns early after the first completed show. LoadModelInfoAsync catches its own
            // exceptions, so IsLoaded also becomes true after a failed or empty load, and later
            // calls do not retry.
            if (IsLoaded)
            {
                return;
            }

            await ExecuteTaskAsync(LoadModelInfoAsync, nameof(LoadModelInfoAsync), true);

            IsLoaded = true;
        }

        private async Task LoadModelInfoAsync()
        {
            try
            {
                if (GetPreviewsAsync == null)
                {
                    return;
                }
                var filesInfo = await GetPreviewsAsync.ConfigureAwait(true);
                // A null or empty list leaves HasModels and IsVisible false.
                if (filesInfo == null || filesInfo.Count == 0)
                {
                    return;
                }

                // Only the first simulation entry is shown; later entries are ignored.
                var modelInfo = filesInfo.First();
                ModelText = SimModelFile.ReadServerSimModelContent("B7D15EC3-160A-466F-A46C-7801FE6295A7",
                    modelInfo.RevisionInfo.RevisionGuid);

                // Null or empty model text hides the view, yet HasModels is still set because a
                // simulation entry exists.
                IsVisible = !string.IsNullOrEmpty(ModelText);
                HasModels = true;
            }
            catch (Exception e)
            {
                // Exceptions from loading or reading the model are turned into the Error text
                // instead of propagating.
                Error = e.GetErrorMessage();
            }
        }

        /// <summary>
        /// Holds no subscriptions, so there is nothing to release.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
