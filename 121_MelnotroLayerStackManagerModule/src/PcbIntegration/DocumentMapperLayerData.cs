/*
 * Presents an ILayer as read-only ILayerData by forwarding every member to the wrapped layer on
 * each read, which lets MergeCooperPlatingLayers pass right's layer to UpdateLayer. The
 * constructor accepts null; a null layer fails only when a member is read.
 */
using Melnotro.ExtensibleLibraries;
using System.Collections.Generic;
using System;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public partial class DocumentMapperLayerData : ILayerData
    {
        private readonly ILayer layer;

        public DocumentMapperLayerData(ILayer layer)
        {
            this.layer = layer;
        }

        public Guid Id => layer.Id;

        public Guid TypeId => layer.TypeId;

        public Guid RevisionId => layer.RevisionId;

        public DateTime RevisionDate => layer.RevisionDate;

        public IReadOnlyDictionary<string, object> Properties => layer.Properties;

        public string Name => layer.Name;

        public bool IsEnabled => layer.IsEnabled;

        public bool HasPrimitives => layer.HasPrimitives;
    }
}
