/*
 * Exposes one visibility model's shown, draft and transparency settings for binding, converting
 * the model's opacity into a transparency fraction and a percent string. Each setter sends
 * IgnoreUpdateLayersNotificationMessage with true, writes the model, and sends it again with
 * false. It then raises change notification and broadcasts ObjectPropertyChangedMessage with the
 * property name. When there is no model, the getters report hidden, not draft, mixed, and zero
 * transparency.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    using System;
    using System.Windows.Input;
    using Melnotro.Controls.Wpf;
    using DevExpress.Mvvm;
    using Infra;
    using Messages;
    using Models;
    using DevExpress.Xpf.Editors;

    public class ObjectVisibilityViewModel : NotifyPropertyBase, ITransparentViewModel
    {
        /// <summary>
        /// Smallest transparency change the setter acts on; smaller moves are dropped without any
        /// notification.
        /// </summary>
        public const float TransparencyEpsilon = 0.01f;

        private readonly VisibilityModelBase model;
        private ICommand spinTransparency;

        protected readonly IMessenger Messenger;

        /// <summary>
        /// Lets subclasses exist without a model; the null-tolerant getters then return their
        /// defaults.
        /// </summary>
        protected ObjectVisibilityViewModel(IMessenger messenger)
        {
            Messenger = messenger;
        }

        public ObjectVisibilityViewModel(VisibilityModelBase model, IMessenger messenger)
            : this(messenger)
        {
            this.model = model;
        }

        public virtual bool IsVisible
        {
            get
            {
                return model?.IsVisible == true;
            }

            set
            {
                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.IsVisible = value;
                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged(nameof(IsVisible));
                this.Messenger.Send(new ObjectPropertyChangedMessage(nameof(IsVisible)));
            }
        }

        public virtual string Name
        {
            get
            {
                return model?.Name;
            }
        }

        public virtual float Transparency
        {
            get
            {
                if (model == null || IsMixed)
                {
                    return 0f;
                }

                // Transparency is the complement of opacity, rounded to three decimals: an opacity
                // of 0.7 reads as 0.3.
                return (float)Math.Round(1f - model.Opacity, 3);
            }

            set
            {
                // The comparison uses the getter, so a mixed state counts as 0. For example,
                // setting 0.305 while the value is 0.3 does nothing.
                if (Math.Abs(Transparency - value) < TransparencyEpsilon)
                {
                    return;
                }

                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.Opacity = 1f - value;
                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged(nameof(Transparency));
                // TransparencyText is derived from Transparency, so it is refreshed along with it.
                RaisePropertyChanged(nameof(TransparencyText));
                this.Messenger.Send(new ObjectPropertyChangedMessage(nameof(Transparency)));
            }
        }

        public virtual bool IsMixed
        {
            get
            {
                // A missing model counts as mixed, which also makes Transparency read 0.
                return model?.IsMixed ?? true;
            }
        }

        public string TransparencyText
        {
            get
            {
                return ViewModelHelper.ConvertToPercentString(Transparency * 100f);
            }

            set
            {
                float newValue;
                // Text that fails to parse or falls outside 0 to 100 is ignored. Otherwise "42"
                // becomes 0.42, rounded to two decimals, and passes through the Transparency
                // setter with its epsilon check.
                if (!ViewModelHelper.TryConvertBackFromPercentString(value, out newValue) ||
                    newValue < 0f ||
                    newValue > 100f)
                {
                    return;
                }

                Transparency = (float)Math.Round(newValue / 100f, 2);
            }
        }

        public virtual bool IsDraft
        {
            get
            {
                return model?.DraftMode == true;
            }

            set
            {
                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(true));
                model.DraftMode = value;
                this.Messenger.Send(new IgnoreUpdateLayersNotificationMessage(false));
                RaisePropertyChanged(nameof(IsDraft));
                Messenger.Send(new ObjectPropertyChangedMessage(nameof(IsDraft)));
            }
        }

        public void ResetState()
        {
            model.ResetDraftState();
        }

        public ICommand SpinTransparency
        {
            get
            {
                // The command is created on first read and reused afterwards.
                return spinTransparency ?? (spinTransparency = new RelayCommand<SpinEventArgs>(args =>
                {
                    // Spinning up adds 0.05 and spinning down subtracts it. For example, 0.98 spun
                    // up gives 1.03, which is clamped to 1.
                    var rawValue = Transparency - (args.IsSpinUp ? -0.05f : 0.05f);
                    Transparency = ViewModelHelper.Clamp(rawValue, 0.0f, 1.0f);
                }));
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        internal void Update()
        {
            // An empty property name is the INotifyPropertyChanged signal that every property may
            // have changed, so bindings re-read all values.
            this.RaisePropertyChanged(string.Empty);
        }

        public virtual bool IsAllObjectsVisibility
        {
            // Always false here; subclasses can override it because it is virtual.
            get { return false; }
        }
    }
}
