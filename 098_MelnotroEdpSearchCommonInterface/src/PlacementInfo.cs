/*
 * Records what a placement is about to put down, and when it began: the component GUID, the chosen
 * symbol and its part index, and the chosen footprint. Three subclasses add where it came from: a
 * local library, a server component with its revision objects, or a server model that has no
 * component at all. All values are fixed at construction.
 */
using System;
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

namespace Melnotro.Edp.Search.Common.Interfaces
{
    public class PlacementInfo
    {
        public PlacementInfo(string componentGuid, SchPreview selectedSymbol, int symbolPartIndex,
            PcbPreview selectedFootprint, DateTime startTime)
        {
            StartTime = startTime;
            ComponentGuid = componentGuid;
            SelectedSymbol = selectedSymbol;
            SymbolPartIndex = symbolPartIndex;
            SelectedFootprint = selectedFootprint;
        }

        public DateTime StartTime { get; }
        public string ComponentGuid { get; }
        public SchPreview SelectedSymbol { get; }
        public PcbPreview SelectedFootprint { get; }
        public int SymbolPartIndex { get; }
        /// <summary>
        /// Derived on each read; null when no footprint was selected.
        /// </summary>
        public string FootprintGuid => SelectedFootprint?.Guid;
    }

    /// <summary>
    /// Adds the source library GUID and whether the search was file based.
    /// </summary>
    public class LocalLibraryPlacementInfo : PlacementInfo
    {
        public LocalLibraryPlacementInfo(string libraryGuid, string componentGuid, SchPreview selectedSymbol,
            int symbolPartIndex, PcbPreview selectedFootprint, bool fileBasedSearch, DateTime startTime)
            : base(componentGuid, selectedSymbol, symbolPartIndex, selectedFootprint, startTime)
        {
            LibraryGuid = libraryGuid;
            FileBasedSearch = fileBasedSearch;
        }

        public string LibraryGuid { get; }
        public bool FileBasedSearch { get; }
    }

    /// <summary>
    /// Revision data is held as untyped objects, so consumers must cast ComponentRevision,
    /// ChildRevisionLinks, ChildRevisions and ConfigVisibilityFolder to the types they expect.
    /// </summary>
    public class ServerPlacementInfo : PlacementInfo
    {
        /// <summary>
        /// Parameter names differ from the properties they fill: itemRevision goes to
        /// ComponentRevision, itemRevisionLinks to ChildRevisionLinks, itemRevisions to
        /// ChildRevisions and folder to ConfigVisibilityFolder; componentHrid precedes
        /// componentGuid, and both are strings, so swapping them compiles.
        /// </summary>
        public ServerPlacementInfo(string serverGuid, string serverName, string componentHrid,
            string componentGuid, string revisionGuid, SchPreview selectedSymbol, int symbolPartIndex,
            PcbPreview selectedFootprint, object itemRevision, IEnumerable<object> itemRevisionLinks,
            IEnumerable<object> itemRevisions, object folder, bool isOfflineMode, DateTime startTime)
            : base(componentGuid, selectedSymbol, symbolPartIndex, selectedFootprint, startTime)
        {
            ServerGuid = serverGuid;
            ServerName = serverName;
            RevisionGuid = revisionGuid;
            ComponentHrid = componentHrid;
            ComponentRevision = itemRevision;
            ChildRevisionLinks = itemRevisionLinks;
            ChildRevisions = itemRevisions;
            ConfigVisibilityFolder = folder;
            IsOfflineMode = isOfflineMode;
        }

        /// <summary>
        /// IsOfflineMode, ServerGuid and ServerName are declared separately here and in
        /// ServerModelPlacementInfo, so code holding a PlacementInfo must test for each subclass to
        /// read them.
        /// </summary>
        public bool IsOfflineMode { get; }
        public string ServerGuid { get; }
        public string ServerName { get; }
        public string RevisionGuid { get; }
        public string ComponentHrid { get; }
        public object ComponentRevision { get; }
        public object ConfigVisibilityFolder { get; }
        public IEnumerable<object> ChildRevisionLinks { get; }
        public IEnumerable<object> ChildRevisions { get; }
    }

    public class ServerModelPlacementInfo : PlacementInfo
    {
        /// <summary>
        /// Passes a null component GUID, null symbol, part index 0 and null footprint, so every
        /// base member except StartTime is empty and the model is described only by the members
        /// below.
        /// </summary>
        public ServerModelPlacementInfo(string serverGuid, string serverName, string modelRevisionGuid,
            object modelRevision, Preview modelPreview, bool isOfflineMode, string modelKind, DateTime startTime)
            : base(null, null, 0, null, startTime)
        {
            ServerGuid = serverGuid;
            ServerName = serverName;
            ModelRevisionGuid = modelRevisionGuid;
            ModelRevision = modelRevision;
            ModelPreview = modelPreview;
            IsOfflineMode = isOfflineMode;
            ModelKind = modelKind;
        }

        public string ServerGuid { get; }
        public string ServerName { get; }
        public string ModelRevisionGuid { get; }
        public object ModelRevision { get; }
        public Preview ModelPreview { get; }
        public bool IsOfflineMode { get; }
        public string ModelKind { get; }
    }
}
