using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Model
{
    /// <summary>
    /// A design model object for a schematic object the compiled model does not hold (an object a
    /// violation names, found in no compiled document): it carries only what locates the object.
    /// </summary>
    public class FakeDMAdapter : IDMObject
    {
        private readonly string documentPath;
        private readonly TWorkspaceObjectId objectKind;
        private readonly string descriptor;
        private readonly string crossProbeString;
        private readonly string partId;
        private readonly int? definitionKind;
        private readonly string schHandle;

        public FakeDMAdapter(string documentPath, TWorkspaceObjectId objectKind, string descriptor, string crossProbeString = null,
            string partId = null, int? definitionKind = null, string schHandle = null)
        {
            this.documentPath = documentPath;
            this.objectKind = objectKind;
            this.descriptor = descriptor ?? string.Empty;
            this.crossProbeString = crossProbeString;
            this.partId = partId;
            this.definitionKind = definitionKind;
            this.schHandle = schHandle ?? string.Empty;
        }

        public string DM_PrimaryCrossProbeString() => crossProbeString ?? descriptor;

        public string DM_FullCrossProbeString()
        {
            string result = $"DocumentPath={documentPath ?? string.Empty}|{DM_PrimaryCrossProbeString()}";
            if (!string.IsNullOrEmpty(partId))
                result += $"|PartId={partId}";
            if (definitionKind.HasValue)
                result += $"|DefinitionKind={Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString((TWorkspaceObjectId)definitionKind.Value)}";
            return result;
        }

        public int DM_ImageIndex() => Melnotro.Sch.Base.Utils.BasicTypes.GetImageIndicesForObjects(objectKind);
        public bool DM_IsInferredObject() => false;
        public string DM_LongDescriptorString() => descriptor;
        public TWorkspaceObjectId DM_ObjectKind() => objectKind;
        public string DM_ObjectKindString() => Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(objectKind);
        public IDocument DM_OwnerDocument() => null;
        public string DM_OwnerDocumentFullPath() => documentPath ?? string.Empty;
        public string DM_OwnerDocumentName() => System.IO.Path.GetFileName(documentPath ?? string.Empty);
        public int DM_ParameterCount() => 0;
        public IParameter DM_Parameters(int argIndex) => null;
        public string DM_SchHandle() => schHandle;
    }

    public partial class ObjectsResolver
    {
        /// <summary>Whether one of the signal's connection links holds the connection.</summary>
        private bool FindConnection(SignalInfo signal, Layer2Id connectionId)
        {
            foreach (ObjectInfo item in signal.Objects)
            {
                if (item.Value is ConnectionLink link && link.Contains(connectionId))
                    return true;
            }

            return false;
        }
    }
}

namespace Melnotro.Sch.Compilation.Model
{
    public partial class ObjectsOccurrencesCollector
    {
        /// <summary>
        /// Indexes the handle of every connection of the link to the link, so a wire, bus or harness
        /// found by its handle leads to the link's occurrences. Each link is handled once.
        /// </summary>
        private void CollectConnectionsHandles(ConnectionLink connectionLink, Rt_Schematic.TObjectId objectType)
        {
            if (!processedObjectsIds.Add(connectionLink.Id) || !schematics.TryGet(connectionLink.GetSchematicId(), out SchematicData schematic))
            {
                return;
            }

            foreach (Connection connection in connectionLink.GetConnections(schematic.GetCoreObject))
            {
                var handle = connection.GetSchData()?.GetHandle();
                if (!string.IsNullOrEmpty(handle))
                {
                    objectHandleToObjectDetails[handle] = (connectionLink.Id, objectType);
                }
            }
        }
    }
}
