using System.Collections.Generic;
using System.Linq;
using rt_basic;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using TLookupDepth = RT_SchDataModel.TLookupDepth;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A schematic sheet document; everything it adds to a document lives in its data object.
    /// </summary>
    public class SchSheet : SchDocument, ISheet
    {
        private static readonly TSystemParameterKind[] SheetSystemParameters =
        {
            TSystemParameterKind.SystemParameterKind_Title,
            TSystemParameterKind.SystemParameterKind_Revision,
            TSystemParameterKind.SystemParameterKind_DrawnBy,
        };

        private bool isDeviceSheet;
        private bool harnessDefinitionsChanged;

        public SchDataSheet DataObject => GetDataObject() as SchDataSheet;

        protected SchSheet(SchDataSheet dataObject) : base(dataObject)
        {
        }

        public static SchSheet Create(SchDataSheet dataObject)
        {
            var sheet = new SchSheet(dataObject);
            sheet.Init();
            return sheet;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eDesign;

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }
    
        public void SetState_ShowHiddenPins(bool value) => DataObject.SetShowHiddenPins(value);
        public bool GetState_ShowHiddenPins() => DataObject.GetShowHiddenPins();
        public void SetState_IsDeviceSheet(bool value) => isDeviceSheet = value;
        public bool GetState_IsDeviceSheet() => isDeviceSheet;
        public bool GetState_HarnessDefinitionsChanged() => harnessDefinitionsChanged;
        public void Raise_HarnessDefinitionsChanged() => harnessDefinitionsChanged = true;

        /// <summary>
        /// Makes sure the sheet carries the title-block system parameters (title, revision, drawn
        /// by) that its strings refer to; missing ones are added with an empty value.
        /// </summary>
        public void RegisterSystemParameters()
        {
            foreach (var kind in SheetSystemParameters)
            {
                var name = RT_Workspace.Consts.cSystemParameterNames[kind];
                if (GetState_ParameterByName(name) == null)
                {
                    AddParameter(TParameterType.ePTString, name, string.Empty);
                }
            }
        }

        /// <summary>
        /// A sheet is linked to the vault when it carries the item revision it was released as.
        /// </summary>
        public bool LinkToVault() => !string.IsNullOrEmpty(GetState_ItemRevisionGUID());

        public IConnectionsArray GetState_WireConnections() => GetConnections(TObjectId.eWire);
        public IConnectionsArray GetState_BusConnections() => GetConnections(TObjectId.eBus);

        /// <summary>
        /// Locations where three or more wire ends meet, or a wire end meets another wire's
        /// vertex: the places that need a junction.
        /// </summary>
        private IConnectionsArray GetConnections(TObjectId wireKind)
        {
            var counts = new Dictionary<(int, int), int>();
            foreach (IWire wire in DataObject.GetObjects<IWire>(TLookupDepth.eAnyChild, wireKind))
            {
                int count = wire.GetState_VerticesCount();
                for (int i = 1; i <= count; i++)
                {
                    var location = wire.GetState_Vertex(i);
                    var key = (location.X, location.Y);
                    counts.TryGetValue(key, out var n);
                    // An inner vertex joins two segments of the same wire.
                    counts[key] = n + (i == 1 || i == count ? 1 : 2);
                }
            }
            var connections = new ConnectionsArray();
            foreach (var pair in counts.Where(p => p.Value >= 3))
            {
                var connection = new Connection(new TLocation { X = pair.Key.Item1, Y = pair.Key.Item2 });
                connection.SetState_ObjectsCount(pair.Value);
                connections.Add(connection);
            }
            return connections;
        }

        /// <summary>
        /// Wire ends that touch no other wire: where the wiring is left open.
        /// </summary>
        public ILocationArray GetState_OpenEndLocations()
        {
            var ends = new List<TLocation>();
            var all = new List<TLocation>();
            foreach (IWire wire in DataObject.GetObjects<IWire>(TLookupDepth.eAnyChild, TObjectId.eWire))
            {
                int count = wire.GetState_VerticesCount();
                for (int i = 1; i <= count; i++)
                {
                    all.Add(wire.GetState_Vertex(i));
                }
                if (count > 0)
                {
                    ends.Add(wire.GetState_Vertex(1));
                    ends.Add(wire.GetState_Vertex(count));
                }
            }
            var result = new LocationArray();
            foreach (var end in ends)
            {
                if (all.Count(l => l.X == end.X && l.Y == end.Y) == 1)
                {
                    result.AddLocation(end);
                }
            }
            return result;
        }

        /// <summary>
        /// "Connections: n" for the connection found at the location, or an empty string.
        /// </summary>
        public string ConnectionPopupString(TLocation location)
        {
            var connection = GetState_WireConnections().GetConnectionAt(location);
            return connection == null ? string.Empty : $"Connections: {connection.GetState_ObjectsCount()}";
        }

        /// <summary>
        /// Removes the junctions that are not locked, so automatic junctions can be recomputed.
        /// </summary>
        public void RemoveUnlockedJunctions()
        {
            foreach (IJunction junction in DataObject.GetObjects<IJunction>(TLookupDepth.eAnyChild, TObjectId.eJunction).ToList())
            {
                if (!junction.GetState_Locked())
                {
                    RemoveContainedObject(junction);
                }
            }
        }

        private class ConnectionsArray : IConnectionsArray
        {
            private readonly List<IConnection> connections = new List<IConnection>();

            public void Add(IConnection connection) => connections.Add(connection);

            public IConnection GetConnectionAt(TLocation location) =>
                connections.FirstOrDefault(c => c.GetState_Location().X == location.X && c.GetState_Location().Y == location.Y);

            public IConnection GetState_Connection(int index) => connections[index];

            public int GetState_ConnectionsCount() => connections.Count;
        }
    }
}
