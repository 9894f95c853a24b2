/*
 * Exposes a SystemColorModel as a bindable row with a visibility flag and two colors. Each setter
 * sends IgnoreUpdateLayersNotificationMessage(true), writes the model, sends (false) and then
 * raises its own property. A visibility change also sends VisibilityChangedMessage with this row.
 * Update raises PropertyChanged with an empty name, which by the INotifyPropertyChanged convention
 * tells bindings that every property may have changed.
 */
using System.Windows.Media;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class SystemColorViewModel : NotifyPropertyBase
    {
        private readonly SystemColorModel model;
        private readonly IMessenger messenger;

        public SystemColorViewModel(SystemColorModel model, IMessenger messenger)
        {
            this.model = model;
            this.messenger = messenger;
        }

        public string Name => model.Name;

        public bool IsVisible
        {
            get => model.IsVisible;
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.IsVisible = value;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
                messenger.Send(new VisibilityChangedMessage(this));
            }
        }

        public Brush Color1
        {
            get => new SolidColorBrush(model.Color1.PcbToWpfColor());
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                // The direct cast throws InvalidCastException for a brush that is not a
                // SolidColorBrush. A null value throws NullReferenceException when Color is read.
                model.Color1 = ((SolidColorBrush)value).Color.WpfToPcbColor();
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read from the model; the Color1 getter builds a brush whether or not this is true.
        /// </summary>
        public bool HasColor1 => model.HasColor1;

        public Brush Color2
        {
            get => new SolidColorBrush(model.Color2.PcbToWpfColor());
            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.Color2 = ((SolidColorBrush)value).Color.WpfToPcbColor();
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Virtual, so a derived class can override whether the row may be hidden.
        /// </summary>
        public virtual bool CanBeHidden => model.CanBeHidden;

        public override string ToString()
        {
            return Name;
        }

        internal void Update()
        {
            RaisePropertyChanged(string.Empty);
        }
    }
}
