using System;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings.Messages;

namespace Melnotro.LayerStackManager.Component
{
    public partial class LayerStackManagerComponent
    {
        private EventHandler settingsChanged;

        /// <summary>
        /// Raised when a settings section of the component changes (told by the component's
        /// messenger); listens only while it has subscribers.
        /// </summary>
        public event EventHandler SettingsChanged
        {
            add
            {
                if (settingsChanged == null)
                    SettingsMessenger?.Register<SettingsSectionChangedMessage>(this, OnSettingsSectionChanged);
                settingsChanged += value;
            }
            remove
            {
                settingsChanged -= value;
                if (settingsChanged == null)
                    SettingsMessenger?.Unregister<SettingsSectionChangedMessage>(this, OnSettingsSectionChanged);
            }
        }

        private IMessenger SettingsMessenger => ComponentContainer?.TryResolve<IMessenger>();

        private void OnSettingsSectionChanged(SettingsSectionChangedMessage message)
        {
            settingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
