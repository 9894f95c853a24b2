/*
 * Loads the preview sources of a part and keeps one of them selected. On load, the sources are
 * appended to Sources and the first becomes SelectedSource, whose setter reports the change to the
 * notify target; with no sources, the target is told there is none. Only the task-based
 * constructor sets the notify target, so a loader built from a ready result never notifies anyone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class PreviewSourcesLoaderViewModel : LoaderViewModelBase<IEnumerable<PreviewSourceViewModel>>
    {
        private readonly IPreviewSourceSelectable sourceChangedNotifyTarget;
        private PreviewSourceViewModel selectedSource;

        public ObservableCollectionEx<PreviewSourceViewModel> Sources { get; } = new ObservableCollectionEx<PreviewSourceViewModel>();

        public PreviewSourcesLoaderViewModel(IEnumerable<PreviewSourceViewModel> result)
            : base(result)
        {
        }

        public PreviewSourcesLoaderViewModel(Func<Task<IEnumerable<PreviewSourceViewModel>>> resultTaskCreator, IPreviewSourceSelectable sourceChangedNotifyTarget)
              : base(resultTaskCreator)
        {
            this.sourceChangedNotifyTarget = sourceChangedNotifyTarget;
        }

        public PreviewSourceViewModel SelectedSource
        {
            get => selectedSource;
            set => SetAndRun(ref selectedSource, value, OnSourceChanged);
        }

        protected override void OnLoaded(IEnumerable<PreviewSourceViewModel> result)
        {
            if (result != null && result.Any())
            {
                // Appends without clearing, so Sources keeps anything that was added before.
                Sources.AddRange(result);
                // Goes through the property setter so that OnSourceChanged reports the new
                // selection.
                SelectedSource = Sources.First();
            }
            else
            {
                OnNoSource();
            }

            // Counts the collection rather than this result.
            HasResult = Sources.Any();
        }

        private void OnSourceChanged()
        {
            sourceChangedNotifyTarget?.OnPreviewSourceChanged(SelectedSource);
        }

        private void OnNoSource()
        {
            sourceChangedNotifyTarget?.OnNoPreviewSource();
        }
    }
}
