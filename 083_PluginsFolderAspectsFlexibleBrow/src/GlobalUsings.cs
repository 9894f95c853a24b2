// The view model names the explorer's IRefreshable without importing its namespace.
global using IRefreshable = VaultExplorer.Common.Interfaces.IDataProviders.IRefreshable;
