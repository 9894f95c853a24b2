/*
 * Exposes a SignalAndPlaneLayerModel as a bindable layer row, with the same write pattern as the
 * other layer rows: IgnoreUpdateLayersNotificationMessage true and false around each model write,
 * then the property change, and a VisibilityChangedMessage after visibility changes.
 * PositionAndName builds the row label from the layer's position in its collection, and that label
 * feeds both the search text and the snapshot.
 */
using System.Windows.Media;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class SignalAndPlaneLayerViewModel : LayerViewModelBase<SignalAndPlaneLayerModel>, ILayerViewModel, ILayerTreeItem
    {
        private readonly IMessenger messenger;

        public SignalAndPlaneLayerViewModel(SignalAndPlaneLayerModel model, IMessenger messenger) : base(model)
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
                // The value must be a SolidColorBrush; any other brush leaves the as-cast null,
                // and the Color access then throws NullReferenceException.
                Model.Color = (value as SolidColorBrush).Color.WpfToPcbColor();
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        public string Name => Model.Name;
        public string Type => Model.Type;

        public bool IsUsed => Model.IsUsed;

        public int PositionInLayerStack => Model.PositionInLayerStack;

        public int PositionInCollection => Model.PositionInCollection;

        public int CollectionItemsCount => Model.CollectionItemsCount;

        public string PositionAndName
        {
            get
            {
                var lowerLetter = PositionInCollection.ToString();
                // Positions up to 9 get a " (n)" suffix and later ones get none. Then position 1
                // gets " (T)" and the last position gets " (B)"; in a one-item collection both
                // apply and " (B)" wins.
                lowerLetter = PositionInCollection > 9 ? string.Empty : string.Format(" ({0})", PositionInCollection);
                if (PositionInCollection == 1)
                {
                    lowerLetter = " (T)";
                }
                if (PositionInCollection == CollectionItemsCount)
                {
                    lowerLetter = " (B)";
                }
                // For example, position 3 of 12 named "Mid" gives "[3] Mid (3)", 12 of 12 gives
                // "[12] Mid (B)", and 10 of 12 gives "[10] Mid".
                return $"[{PositionInCollection}] {Name}{lowerLetter}";                
            }
        }        

        public override string ToString()
        {
            return Name;
        }

        public void Update()
        {
            // Only IsEnabled is re-raised here.
            RaisePropertyChanged(nameof(IsEnabled));
        }

        /// <summary>
        /// The label and the type are joined with a NUL character between them.
        /// </summary>
        public string DisplayableTextForSearch => PositionAndName + "\0" + Type;

        public int GetItemSnapshot()
        {            
            return ViewModelHelper.GetViewItemSnapshot(PositionAndName ?? string.Empty, ModelId, (Color ?? Brushes.Transparent).ToString(), IsVisible);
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
    }
}
