/*
 * Contract for the children export service: Initialize registers the handler for processed data,
 * and LoadData takes column names and revision nodes.
 */
namespace Plugins.RevisionAspects.BaseDetails.Wpf.Interfaces
{
    using System.Collections.Generic;

    using VaultExplorer.Common.EventArguments;
    using VaultExplorer.Common.Classes;

    internal interface IExportChildrenDataService
    {
        void Initialize(System.EventHandler<DataSourceEventArgs> processDataEventHandler);

        void LoadData(List<string> argColumns, IList<ItemRevisionNode> nodes);
    }
}
