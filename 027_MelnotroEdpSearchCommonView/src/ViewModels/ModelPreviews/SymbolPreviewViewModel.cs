/*
 * Backs the schematic symbol preview of a component, showing only the first symbol preview it
 * receives. The constructors wrap either a preview list or component details in a lazy loader;
 * ShowAsync loads once, copying name, guid and description, creating a revision-aware or plain
 * symbol view model and loading its preview image. Visibility and height are stored in the shared
 * appearance object, and height changes made there are relayed until Dispose detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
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
    public class SymbolPreviewViewModel : BasePreviewViewModel<SchPreview>
    {

        /// <summary>
        /// Shared appearance state: reads and writes of visibility and height go through it, and
        /// its height notifications are forwarded.
        /// </summary>
        private readonly SharedAppearanceViewModel sharedAppearance;

        public bool IsVisible
        {
            get { return isVisible; }
            set { Set(ref isVisible, value); }
        }
        private bool isVisible = true;

        public SymbolPreviewViewModel(AsyncLazy<IList<SchPreview>> lazyGetPreviews,
            bool isManaged,
            bool isServerModel,
            ISelectedPinsHost selectedPinsHost,
            Action updatePreviews,
            bool isPcbLib,
            bool canEdit,
            Action edit,
            ICommand startDragDropCommand,
            SharedAppearanceViewModel sharedAppearance,
            bool isVisible)
            : base(lazyGetPreviews,
                  isManaged,
                  isServerModel,
                  selectedPinsHost,
                  updatePreviews,
                  startDragDropCommand)
        {
            this.IsPcbLib = isPcbLib;
            this.CanEdit = canEdit;
            // The edit action takes no argument, unlike the footprint panel, since only one symbol
            // is shown.
            this.EditSelectedCommand = new SimpleCommand(edit);
            this.sharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));

            sharedAppearance.PropertyChanged += this.SharedAppearance_PropertyChanged;
            this.IsVisible = isVisible;
        }

        /// <summary>
        /// This constructor leaves CanEdit false and EditSelectedCommand null, and keeps IsVisible
        /// at its default of true; a null details loader gives the base a null loader, which makes
        /// loading a no-op.
        /// </summary>
        public SymbolPreviewViewModel(AsyncLazy<ComponentDetails> lazyGetDetails,
            bool isManaged,
            bool isServerModel,
            ISelectedPinsHost selectedPinsHost,
            Action updatePreviews,
            bool isPcbLib,
            ICommand startDragDropCommand,
            SharedAppearanceViewModel sharedAppearance)
           : base(lazyGetDetails == null ? null : new AsyncLazy<IList<SchPreview>>(async () => (await lazyGetDetails)?.Symbols),
                 isManaged,
                 isServerModel,
                 selectedPinsHost,
                 updatePreviews,
                 startDragDropCommand)
        {
            this.IsPcbLib = isPcbLib;
            this.sharedAppearance = sharedAppearance ?? throw new ArgumentNullException(nameof(sharedAppearance));
            sharedAppearance.PropertyChanged += this.SharedAppearance_PropertyChanged;
        }

        public SchSymbolViewModel SymbolViewModel
        {
            get { return this.symbolViewModel; }
            set { Set(ref this.symbolViewModel, value); }
        }
        private SchSymbolViewModel symbolViewModel;

        public string Name
        {
            get { return this.name; }
            set { Set(ref this.name, value); }
        }
        private string name;

        /// <summary>
        /// The index is the selected part of a multi-part symbol, and 0 before a symbol is loaded.
        /// </summary>
        public override int SelectedIndex => this.SymbolViewModel?.SelectedPartIndex ?? 0;

        public bool IsPcbLib { get; }

        public bool CanEdit { get; }

        public string Guid { get; private set; }
        public string Description { get; private set; }

        public ICommand EditSelectedCommand { get; }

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

            await this.ExecuteTaskAsync(this.LoadSymbolAsync, nameof(this.LoadSymbolAsync), true);
            this.IsLoaded = true;
        }

        public override void Dispose()
        {
            this.sharedAppearance.PropertyChanged -= this.SharedAppearance_PropertyChanged;
        }

        private async Task LoadSymbolAsync()
        {
            try
            {
                if (this.GetPreviewsAsync == null)
                {
                    return;
                }
                var previews = await this.GetPreviewsAsync
                                         .ConfigureAwait(true);

                if (previews == null || previews.Count == 0)
                {
                    return;
                }
                // Further previews are ignored; the panel shows one symbol.
                var preview = previews.First();

                this.Name = preview.Name;
                this.Guid = preview.Guid;
                this.Description = preview.Description;

                // Managed components get a view model that also carries revision details built
                // from the preview's RevisionInfo.
                if (IsManaged)
                {
                    this.SymbolViewModel = new SchSymbolRevisionViewModel(new RevisionInfoViewModel(preview.RevisionInfo));
                }
                else
                {
                    this.SymbolViewModel = new SchSymbolViewModel();
                }
                // Pins are assigned before the preview loads, so the loaded image can use the
                // current pin selection.
                this.SymbolViewModel.SelectedPins = this.SelectedPins;

                // ConfigureAwait(false) lets HasModels be set on a thread-pool thread rather than
                // the captured context.
                await this.SymbolViewModel.LoadPreviewAsync(new PreviewInfo(preview.Pattern, preview.FilePath))
                                          .ConfigureAwait(false);

                this.HasModels = true;
            }
            catch (Exception e)
            {
                this.Error = e.GetErrorMessage();
            }
        }

        public override bool IsConfiguredVisible
        {
            get { return this.sharedAppearance.ShowSymbol; }
            set
            {
                // The value is written to the shared object only on change, so any other view
                // model holding the same object sees it.
                if (this.sharedAppearance.ShowSymbol != value)
                {
                    this.sharedAppearance.ShowSymbol = value;
                    this.OnPropertyChanged(nameof(IsConfiguredVisible));
                }
            }
        }

        public override double HostHeight
        {
            get
            {
                return this.sharedAppearance.SymbolHostHeight;
            }
            set
            {
                if (this.sharedAppearance.SymbolHostHeight != value)
                {
                    this.sharedAppearance.SymbolHostHeight = value;
                    this.OnPropertyChanged(nameof(this.HostHeight));
                }
            }
        }

        private void SharedAppearance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only height changes are relayed; a change of ShowSymbol made elsewhere raises
                // nothing for IsConfiguredVisible here.
                case nameof(this.sharedAppearance.SymbolHostHeight):
                    this.OnPropertyChanged(nameof(this.HostHeight));
                    break;
                default:
                    break;
            }
        }
    }
}
