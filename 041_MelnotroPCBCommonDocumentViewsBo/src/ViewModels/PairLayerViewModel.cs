/*
 * Base for layer rows that come as a top and bottom pair. A derived class supplies
 * TopOrBottomQualifier, and this class detects, strips and re-adds that word in the layer name.
 * Model writes follow the same IgnoreUpdateLayersNotificationMessage bracket as the other layer
 * rows, with VisibilityChangedMessage sent after a visibility change. Mechanical details come from
 * an as-cast to MechanicalLayerModel and fall back to an empty string or 0 for any other model.
 */
using System.Windows.Media;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public abstract class PairLayerViewModel : LayerViewModelBase<LayerModel>, ILayerViewModel
    {
        /// <summary>
        /// Equals the name of the Id property below.
        /// </summary>
        public const string SortPropertyName = "Id";

        private readonly IMessenger messenger;

        public PairLayerViewModel(LayerModel model, IMessenger messenger): base(model)
        {
            this.messenger = messenger;
        }

        public bool IsEnabled => Model.IsToggleAllowed;

        public bool IsVisible
        {
            get => Model.IsVisible;
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                Model.IsVisible = value;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
                messenger.Send(new VisibilityChangedMessage(this));
            }
        }

        public Brush Color
        {
            get => new SolidColorBrush(Model.Color.PcbToWpfColor());
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                Model.Color = (value as SolidColorBrush).Color.WpfToPcbColor();
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        public string ViewShortName => (Model as MechanicalLayerModel)?.ViewShortName ?? string.Empty;

        public string ShortName => (Model as MechanicalLayerModel)?.ShortName ?? string.Empty;

        public int LayerNumber => (Model as MechanicalLayerModel)?.IndexInFamily ?? 0;

        public uint Id => Model.Id;

        public string Name
        {
            get => Model.Name;
            set
            {
                Model.Name = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSingle
        {
            get => Model.IsSingle;
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                Model.IsSingle = value;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        public bool IsMechanical => Model?.IsMechanical ?? false;

        /// <summary>
        /// Matching is on the raw name with no separator, so "Bottomside" also counts as starting
        /// with "Bottom".
        /// </summary>
        private bool StartsWithQualifier => Name.StartsWith(TopOrBottomQualifier);
        private bool EndsWithQualifier => Name.EndsWith(TopOrBottomQualifier);

        public bool HasQualifier => StartsWithQualifier || EndsWithQualifier;

        public string NameWithoutQualifier
        {
            get
            {
                // The prefix is checked first, so with "Top" the name "Top Paste Top" becomes
                // "Paste Top".
                if (StartsWithQualifier)
                {
                    return Name.Substring(TopOrBottomQualifier.Length).TrimStart();
                }

                if (EndsWithQualifier)
                {
                    // With "Bottom", "Overlay Bottom" loses six characters plus the trailing
                    // spaces and gives "Overlay".
                    return Name.Substring(0, Name.Length - TopOrBottomQualifier.Length).TrimEnd();
                }

                return Name;
            }
            set
            {
                // Keeps the qualifier where it was. With "Top", a name "Paste Top" set to "Mask"
                // becomes "Mask Top". Any other name, including one without the qualifier, becomes
                // "Top Mask". Setting Name here also raises Name.
                Name = EndsWithQualifier
                    ? value + " " + TopOrBottomQualifier
                    : TopOrBottomQualifier + " " + value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Derived classes return the word that is matched and added, such as "Top" or "Bottom".
        /// </summary>
        protected abstract string TopOrBottomQualifier { get; }

        public bool IsUsed => Model.IsUsed;

        public override string ToString()
        {
            // Non-mechanical models have no short name, so this returns an empty string for them.
            return ViewShortName;
        }

        public void Update()
        {
            // Only IsEnabled is re-raised; other properties are not refreshed here.
            RaisePropertyChanged(nameof(IsEnabled));
        }
    }
}
