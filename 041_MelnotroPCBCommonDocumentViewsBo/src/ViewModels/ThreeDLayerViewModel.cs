/*
 * Exposes one 3D layer model for binding, converting its PCB color and opacity into WPF brushes, a
 * transparency value and percent text. Each setter that writes the model sends
 * IgnoreUpdateLayersNotificationMessage true before the write and false after it. It then raises
 * property changes so bound views refresh. CanEditLayer combines a local edit flag, which follows
 * visibility, with the Available flag.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class ThreeDLayerViewModel : NotifyPropertyBase, ITransparentViewModel
    {
        private readonly Models.ThreeDLayerModelBase model;
        private readonly IMessenger messenger;
        private ICommand spinTransparency;
        private bool available = true;
        private bool canEditLayer = true;

        public ThreeDLayerViewModel(Models.ThreeDLayerModelBase model, IMessenger messenger)
        {
            this.model = model;
            this.messenger = messenger;
        }

        public bool CanBeHidden => model.CanBeHidden;

        public Brush Color
        {
            get => new SolidColorBrush(PcbHelper.PcbToWpfColor(model.Color));

            set
            {
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                // Only SolidColorBrush values are accepted; any other brush fails the cast.
                model.Color = PcbHelper.WpfToPcbColor(((SolidColorBrush) value).Color);
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged("Color");
            }
        }

        public float Transparency
        {
            // Transparency is the inverse of opacity rounded to three decimals, so an opacity of
            // 0.8 gives 0.2.
            get => (float) Math.Round(1 - model.Opacity, 3);

            set
            {
                // The comparison uses the rounded value, so assigning the current transparency
                // skips the model write, the messages and the notifications.
                if (Transparency == value)
                    return;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.Opacity = 1 - value;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged("Transparency");
                RaisePropertyChanged("TransparencyText");
            }
        }

        public string TransparencyText
        {
            get => ViewModelHelper.ConvertToPercentString(Transparency*100);

            set
            {
                float result;
                // The text is read as a percentage, so "25" becomes 0.25. Unparsable or
                // out-of-range input leaves the value unchanged.
                if(ViewModelHelper.TryConvertBackFromPercentString(value, out result) && result >= 0f && result <= 100f)
                {
                    Transparency = result/100;
                }

                // The change is raised even when the input is rejected, so the editor shows the
                // current value again.
                RaisePropertyChanged("TransparencyText");
            }
        }

        public ICommand SpinTransparency => spinTransparency ?? (spinTransparency = new RelayCommand<DevExpress.Xpf.Editors.SpinEventArgs>(delegate (DevExpress.Xpf.Editors.SpinEventArgs args)
        {
            // Spinning up lowers transparency by 0.05, raising opacity, and spinning down raises
            // it. For example, 0.2 spun up becomes 0.15, and the result is then clamped to 0..1.
            var newValue = Transparency - (args.IsSpinUp ? -0.05f : 0.05f);
            Transparency = (float)ViewModelHelper.Clamp(newValue, 0.0f, 1.0f);
        }));

        public string Name => model.Name;

        public bool IsVisible
        {
            get => model.IsVisible;

            set
            {
                if (IsVisible == value)
                    return;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.IsVisible = value;
                // Hiding the layer also disables editing, and showing it re-enables editing,
                // overriding any earlier CanEditLayer assignment.
                canEditLayer = value;
                messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged("IsVisible");
                RaisePropertyChanged("CanEditLayer");
            }
        }

        public bool CanEditLayer
        {
            get => canEditLayer && available;

            set
            {
                canEditLayer = value;
                RaisePropertyChanged("CanEditLayer");
            }
        }

        public bool Available
        {
            get => available;

            set
            {
                available = value;
                RaisePropertyChanged("Available");
                RaisePropertyChanged("CanEditLayer");
            }
        }

        public void Update()
        {
            // An empty property name is the INotifyPropertyChanged convention for all properties,
            // so bound views reread every value from the model.
            RaisePropertyChanged(string.Empty);
        }
    }
}
