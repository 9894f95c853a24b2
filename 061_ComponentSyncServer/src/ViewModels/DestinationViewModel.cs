using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using ComponentSync.Core.Configuration;

namespace ComponentSync.Server.ViewModels
{
    /// <summary>
    /// The server a configuration synchronizes to, compared with the server the host is signed in
    /// to: whether they are the same and whether that server supports and allows component
    /// synchronization. A new configuration takes the current server.
    /// </summary>
    public class DestinationViewModel : NotifyPropertyChangedBase
    {
        private readonly SynchronizationConfiguration configuration;
        private readonly IX2Interactor x2Interactor;
        private DestinationState destinationState = DestinationState.DestinationIsNotConnected;

        public DestinationViewModel(SynchronizationConfiguration configuration, IX2Interactor x2Interactor)
        {
            this.configuration = configuration;
            this.x2Interactor = x2Interactor;
            ChangeDestinationCommand = new SimpleCommand(() => ChangeDestinationRequested?.Invoke(this, EventArgs.Empty));
            RefreshDataCommand = new SimpleCommand(() => RefreshDataRequested?.Invoke(this, EventArgs.Empty));
        }

        public event EventHandler ChangeDestinationRequested;

        public event EventHandler RefreshDataRequested;

        public ICommand ChangeDestinationCommand { get; }

        public ICommand RefreshDataCommand { get; }

        public string DestinationName => configuration.Destination?.ToString() ?? string.Empty;

        public DestinationState DestinationState
        {
            get { return destinationState; }
            private set { Set(ref destinationState, value); }
        }

        public void Initialize()
        {
            var current = x2Interactor.GetServerInfo();
            if (current == null)
            {
                DestinationState = DestinationState.DestinationIsNotConnected;
                return;
            }

            if (configuration.Destination == null)
            {
                configuration.Destination = current.ServerInfo;
                RaisePropertyChanged(nameof(DestinationName));
            }

            if (!IsSameServer(configuration.Destination, current.ServerInfo))
            {
                DestinationState = DestinationState.DestinationIsDifferent;
            }
            else if (!current.IsComponentSyncFeatureSupported)
            {
                DestinationState = DestinationState.DestinationIsNotSupported;
            }
            else if (!current.IsComponentSyncFeatureAllowed)
            {
                DestinationState = DestinationState.DestinationIsNotAllowed;
            }
            else
            {
                DestinationState = DestinationState.Consistent;
            }
        }

        public void NotifyDestinationHasLoadingDataError()
        {
            DestinationState = DestinationState.DestinationHasDataLoadingError;
        }

        /// <summary>
        /// The configuration now synchronizes to the server the host is signed in to.
        /// </summary>
        public void SetDestinationToCurrentServer()
        {
            configuration.Destination = x2Interactor.GetServerInfo()?.ServerInfo;
            RaisePropertyChanged(nameof(DestinationName));
        }

        private static bool IsSameServer(ServerInfo destination, ServerInfo current)
        {
            return string.Equals(destination.Address, current.Address, StringComparison.OrdinalIgnoreCase)
                && string.Equals(destination.Name, current.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
