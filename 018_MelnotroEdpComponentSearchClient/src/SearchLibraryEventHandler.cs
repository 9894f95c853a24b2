/*
 * Adapts the integrated library's search events to delegates. HandleStart forwards to the start
 * action. HandleProgress turns each raw result into a SearchLibraryResult that pairs the library's
 * metadata, found by the result's library GUID, with a component info built by the supplied
 * factory. The whole batch then goes to the callback as one array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.ComponentSearch.ClientWrapper.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal class SearchLibraryResult
    {
        public SearchLibraryResult(ILibraryMetadata library, IComponentInfo component)
        {
            Library = library;
            Component = component;
        }

        public ILibraryMetadata Library { get; }

        public IComponentInfo Component { get; }
    }

    internal sealed class SearchLibraryEventHandler : ISearchLibraryEventHandler
    {
        private readonly Action handleStart;
        private readonly Action<SearchLibraryResult[]> callback;
        private readonly Func<ISearchComponentResult, ILibraryMetadata, IComponentInfo> getComponentInfo;

        public SearchLibraryEventHandler(Action handleStart, Action<SearchLibraryResult[]> callback,
            Func<ISearchComponentResult, ILibraryMetadata, IComponentInfo> getComponentInfo)
        {
            this.handleStart = handleStart;
            this.callback = callback;
            this.getComponentInfo = getComponentInfo;
        }

        public void HandleStart()
        {
            // A null start action is allowed and is simply skipped.
            handleStart?.Invoke();
        }

        public void HandleProgress(ISearchComponentResultList argResult, string argMessage)
        {
            var components = new List<SearchLibraryResult>();

            foreach (var c in argResult.GetEnumerable<ISearchComponentResult>())
            {
                // The metadata is looked up for each result through the current data reader. The
                // factory receives whatever that lookup returns.
                var library = LocalLibraryHelper.GetDataReader().GetMetadataByGUID(c.LibraryGUID());

                var component = getComponentInfo(c, library);
                components.Add(new SearchLibraryResult(library, component));
            }

            // Called once per progress event, with an empty array when there were no results. With
            // a null callback, the conversion work above still runs.
            callback?.Invoke(components.ToArray());
        }
    }
}
