/*
 * Exposes a LayerModel as a bindable layer row. Getters read straight from the model. Each setter
 * sends IgnoreUpdateLayersNotificationMessage(true), writes the model, sends (false), then raises
 * its own property change. Changing visibility also sends VisibilityChangedMessage with this row,
 * after the change is raised. Update re-raises IsEnabled, IsVisible and Color so the view re-reads
 * the model after outside changes. Name feeds ToString, the search text and the snapshot.
 */
using System.Windows.Media;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class OtherLayerViewModel : LayerViewModelBase<LayerModel>, ILayerViewModel, ILayerTreeItem
    {
        private readonly IMessenger messenger;

        public OtherLayerViewModel(LayerModel model, IMessenger messenger) : base(model)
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
            // A new brush is built on every read, so two reads never return the same object.
            get => new SolidColorBrush(Model.Color.PcbToWpfColor());
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                // The value must be a SolidColorBrush: any other brush makes the as-cast null, and
                // reading Color then throws NullReferenceException.
                Model.Color = (value as SolidColorBrush).Color.WpfToPcbColor();
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        public virtual string Name => Model.Name;

        public bool IsUsed => Model.IsUsed;

        public override string ToString()
        {
            return Name;
        }

        public void Update()
        {
            RaisePropertyChanged(nameof(IsEnabled));
            RaisePropertyChanged(nameof(IsVisible));
            RaisePropertyChanged(nameof(Color));
        }

        public string DisplayableTextForSearch => Name;

        public int GetItemSnapshot()
        {
            // The null fallbacks keep the helper from receiving a null name or brush.
            return ViewModelHelper.GetViewItemSnapshot(Name ?? string.Empty, ModelId, (Color ?? Brushes.Transparent).ToString(), IsVisible);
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
