/*
 * Backs the footprint preview panel of a component, with one entry for each PCB preview and one
 * marked as current. The constructors wrap either a preview list or component details in a lazy
 * loader; ShowAsync runs the load once, building a revision view model per preview, filling
 * Footprints on the dispatcher and picking the default or first footprint as current. Each
 * footprint asks back through GetIsCurrent and is told when the current one changes. Panel
 * visibility and height live in the shared appearance object, whose height change notifications
 * are relayed until Dispose detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.UI.Classes;
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.Interfaces;
using Melnotro.Edp.UI.ViewModels;

namespace Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews
{
    public class FootprintsPreviewViewModel : BasePreviewViewModel<PcbPreview>
    {
        private readonly SharedAppearanceViewModel sharedAppearance;
        /// <summary>
        /// Static, so it holds the dispatcher of whichever thread first initializes the type;
        /// Footprints is always replaced through it.
        /// </summary>
        private static readonly Dispatcher Dispatcher = Dispatcher.CurrentDispatcher;

        private PcbFootprintRevisionViewModel currentFootprint;

        public bool IsVisible
        {
            get { return isVisible; }
            set { Set(ref isVisible, value); }
        } private bool isVisible = true;


        public ObservableCollectionEx<PcbFootprintRevisionViewModel> Footprints { get; } =
            new ObservableCollectionEx<PcbFootprintRevisionViewModel>();

        public FootprintsPreviewViewModel(AsyncLazy<IList<PcbPreview>> lazyGetPreviews,
            bool isManaged,
            bool isServerModel,
            ISelectedPinsHost selectedPinsHost,
            Action updatePreviews,
            bool isSchLib,
            bool canEdit,
            Action<string> edit,
            ICommand startDragDropCommand,
            SharedAppearanceViewModel sharedAppearance,
            bool isVisible) :
            base(lazyGetPreviews,
                 isManaged,
                 isServerModel,
                 selectedPinsHost,
                 updatePreviews,
                 startDragDropCommand)
        {
            this.IsSchLib = isSchLib;
            this.CanEdit = canEdit;
            // The lambda reads SelectedGuid when the command runs, so it edits whichever footprint
            // is current then, or passes null when none is.
            this.EditSelectedCommand = new SimpleCommand(() => edit(this.SelectedGuid));
            this.sharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));

            sharedAppearance.PropertyChanged += this.SharedAppearance_PropertyChanged;
            this.IsVisible = isVisible;
        }

        /// <summary>
        /// This constructor leaves CanEdit false and EditSelectedCommand null, and keeps IsVisible
        /// at its default of true; a null details loader gives the base a null loader, which makes
        /// loading a no-op.
        /// </summary>
        public FootprintsPreviewViewModel(AsyncLazy<ComponentDetails> lazyGetDetails,
            bool isManaged,
            bool isServerModel,
            ISelectedPinsHost selectedPinsHost,
            Action updatePreviews,
            bool isSchLib,
            ICommand startDragDropCommand,
            SharedAppearanceViewModel sharedAppearance) :
            base(lazyGetDetails == null ? null : new AsyncLazy<IList<PcbPreview>>(async () => (await lazyGetDetails)?.Footprints),
                 isManaged,
                 isServerModel,
                 selectedPinsHost,
                 updatePreviews,
                 startDragDropCommand)
        {
            this.IsSchLib = isSchLib;
            this.sharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));
            sharedAppearance.PropertyChanged += this.SharedAppearance_PropertyChanged;
        }


        public PcbFootprintRevisionViewModel CurrentFootprint
        {
            get { return this.currentFootprint; }
            set { SetAndRun(ref this.currentFootprint, value, OnCurrentChanged); }
        }
        public event EventHandler CurrentChanged;

        /// <summary>
        /// IndexOf yields -1 when no footprint is current, so SelectedIndexDisplay shows 0; with
        /// the second of three current it is 1 and displays 2.
        /// </summary>
        public override int SelectedIndex => this.Footprints.IndexOf(this.CurrentFootprint);
        public int SelectedIndexDisplay => this.SelectedIndex + 1;

        public string SelectedGuid { get { return this.CurrentFootprint?.FootprintData.Guid; } }
        public string SelectedName { get { return this.CurrentFootprint?.Name; } }
        public bool HasMoreThanOne { get { return this.Footprints.Count > 1; } }

        public bool IsSchLib { get; }

        public ICommand EditSelectedCommand { get; }

        public bool CanEdit { get; }

        public override async void Show()
        {
            await this.ExecuteTaskAsync(this.ShowAsync);
        }

        public override async Task ShowAsync()
        {
            // IsLoaded is set after the load even when it found no previews or caught an error, so
            // later calls do not retry.
            if (this.IsLoaded)
                return;

            await this.ExecuteTaskAsync(this.LoadFootprintsAsync, nameof(this.LoadFootprintsAsync), true);
            this.IsLoaded = true;
        }

        public override void Dispose()
        {
            this.sharedAppearance.PropertyChanged -= this.SharedAppearance_PropertyChanged;
        }

        private async Task LoadFootprintsAsync()
        {
            IList<PcbPreview> previews;
            try
            {
                if (this.GetPreviewsAsync == null)
                {
                    return;
                }
                // ConfigureAwait(true) resumes on the captured context, so the work after the
                // await runs there when one exists.
                previews = await this.GetPreviewsAsync
                                     .ConfigureAwait(true);

                if (previews == null || previews.Count == 0)
                {
                    return;
                }
                var footprints = new List<PcbFootprintRevisionViewModel>();

                foreach (var item in previews)
                {
                    var footprint = new PcbFootprintRevisionViewModel(
                        new PcbFootprintData
                        {
                            PcbPreviewModel = new PreviewInfo(item.Pattern, item.FilePath),
                            Name = item.Name,
                            Description = item.Description,
                            Guid = item.Guid,
                            SelectedPins = this.SelectedPins
                        },
                        GetIsCurrent,

                        IsManaged ? new RevisionInfoViewModel(item.RevisionInfo) : null,
                        item.IsDefault);

                    footprints.Add(footprint);
                }

                // Footprints is replaced in one call on the dispatcher thread, which owns the
                // bound collection.
                Dispatcher.Invoke(() => this.Footprints.ReplaceAll(footprints));

                // The empty case returned earlier, so First cannot throw; setting CurrentFootprint
                // runs OnCurrentChanged for the new items.
                this.CurrentFootprint = footprints.FirstOrDefault(fp => fp.IsDefault)
                    ?? footprints.First();

                this.HasModels = true;
                // HasMoreThanOne is computed on read, so its change must be raised by hand after
                // the collection is replaced.
                RaisePropertyChanged(nameof(this.HasMoreThanOne));
            }
            catch (Exception e)
            {
                this.Error = e.GetErrorMessage();
            }
        }

        /// <summary>
        /// Passed to every footprint so it can compare itself with the current one without holding
        /// its own flag.
        /// </summary>
        private bool GetIsCurrent(PcbFootprintViewModel footprint)
        {
            return footprint.Equals(this.currentFootprint);
        }

        private void OnCurrentChanged()
        {
            // ToList iterates a snapshot, so a handler that changes Footprints does not break the
            // loop.
            foreach (var footprint in this.Footprints.ToList())
            {
                footprint.OnCurrentChanged();
            }

            this.CurrentChanged?.Invoke(this, EventArgs.Empty);
            this.RaisePropertyChanged(nameof(this.SelectedIndex));
            this.RaisePropertyChanged(nameof(this.SelectedIndexDisplay));
        }

        public override bool IsConfiguredVisible
        {
            get { return this.sharedAppearance.ShowFootprints; }
            set
            {
                // The value is written to the shared object only on change, so any other view
                // model holding the same object sees it.
                if (this.sharedAppearance.ShowFootprints != value)
                {
                    this.sharedAppearance.ShowFootprints = value;
                    this.OnPropertyChanged(nameof(IsConfiguredVisible));
                }
            }
        }

        public override double HostHeight
        {
            get
            {
                return this.sharedAppearance.FootprintHostHeight;
            }
            set
            {
                if (this.sharedAppearance.FootprintHostHeight != value)
                {
                    this.sharedAppearance.FootprintHostHeight = value;
                    this.OnPropertyChanged(nameof(this.HostHeight));
                }
            }
        }

        private void SharedAppearance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only height changes are relayed; a change of ShowFootprints made elsewhere
                // raises nothing for IsConfiguredVisible here.
                case nameof(this.sharedAppearance.FootprintHostHeight):
                    this.OnPropertyChanged(nameof(this.HostHeight));
                    break;
                default:
                    break;
            }
        }

    }
}
