// Names StorageManagerViewModel takes from the WPF framework and the contracts without importing them.
global using Melnotro.Controls.Wpf;
global using INotificationVisibilityHandler = Melnotro.VersionControl.Contracts.Interfaces.Views.INotificationVisibilityHandler;
global using TVCSStatus = RT_VcsInterfaces.TVCSStatus;
global using TCreateKind = RT_VcsInterfaces.TCreateKind;
