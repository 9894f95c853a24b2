/*
 * Keeps one schematic sheet's objects in id-keyed indexes, alongside its connection linker, its
 * collectors for net labels, cross-sheet connectors, ports, power objects, compile masks and
 * hidden pins, and its sheet size, grid and unit settings. AddObject and RemoveObject keep the
 * indexes in step: every object goes into coreObjects, top-level objects also into schObjects, and
 * sheet symbols and blankets also into their own typed maps. There are three constructors: a new
 * sheet, a deep copy that copies each object and collector, and a protected shallow copy that
 * shares every index and collector with its source. Masking queries are handed to the
 * compile-masks collector, with GetCoreObject as the id resolver. DataChanged stamps the change
 * time and notifies the owning project.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.Router;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.Interfaces.Design;
using NLog;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    [DebuggerDisplay("{GetFileName()}")]
    public class SchematicData : CoreObject, IMaskingDataProvider, IDataProvider, IComplexObject<SchematicObject>, IRouteCanvas
    {
        #region Private fields

        /// <summary>
        /// Holds top-level objects and the children of complex objects, so GetCoreObject can
        /// resolve child ids that GetObject cannot.
        /// </summary>
        private readonly Dictionary<Layer2Id, CoreObject> coreObjects = new Dictionary<Layer2Id, CoreObject>();
        /// <summary>
        /// Only objects added through AddObject; children of complex objects are never put here.
        /// </summary>
        private readonly Dictionary<Layer2Id, SchematicObject> schObjects = new Dictionary<Layer2Id, SchematicObject>();
        /// <summary>
        /// Subset of schObjects that are sheet symbols, kept in step by AddObjectInternal and
        /// RemoveObject.
        /// </summary>
        private readonly ConcurrentDictionary<Layer2Id, SheetSymbol> sheetSymbols = new ConcurrentDictionary<Layer2Id, SheetSymbol>();
        private readonly ConcurrentDictionary<Layer2Id, Blanket> blankets = new ConcurrentDictionary<Layer2Id, Blanket>();
        private readonly ConnectionLinker connectionLinker;
        private readonly NetLabelsCollector netLabelsCollector;
        private readonly CrossSheetConnectorsCollector crossSheetConnectorsCollector;
        private readonly PortsCollector portsCollector;
        private readonly PowerObjectsCollector powerObjectsCollector;
        private readonly CompileMasksCollector compileMasksCollector;
        private readonly HiddenPinsCollector hiddenPinsCollector;
        private string filePath;
        private string name;
        /// <summary>
        /// Stays at the enum default until ChangeDisplayUnit sets it; it decides the connectivity
        /// tolerance.
        /// </summary>
        private TUnitSystem displaySystem;

        #endregion

        public ISchDataSheet SchData { get; }

        /// <summary>
        /// Stores the date time of last change made to the schematic.
        /// </summary>
        public DateTime LastChangeTime { get; private set; } = DateTime.UtcNow;
        /// <summary>
        /// The deep-copy constructor sets Parsed, and the shallow-copy constructor sets whatever
        /// state it is given.
        /// </summary>
        public SchematicDataState State { get; set; }
        public Guid SchDataInstanceId { get; set; } = Guid.NewGuid();
        public string SchHandle { get; set; }
        public int SheetSizeX { get; set; }
        public int SheetSizeY { get; set; }
        public bool SnapGridOn { get; set; }
        public int SnapGridSize { get; set; }
        public int CustomXZones { get; set; }
        public int CustomYZones { get; set; }
        public bool IsDeviceSheet { get; set; }
        public ISchDataParameter SheetNumberParameter { get; set; }
        /// <summary>
        /// Neither copy constructor copies this, so copies start with the empty default list.
        /// </summary>
        public IReadOnlyList<UniqueIdMappingInfo> UniqueIdMappingInfos { get; set; } = UniqueIdConsistencyStrategy.EmptyMappingInfos;
        public IIdGenerator IdGenerator { get; }

        /// <summary>
        /// Routing bounds run from the origin to the sheet size, matching IsInRange and
        /// GetBoundingBox.
        /// </summary>
        public int Grid => SnapGridSize;
        public int MinX => 0;
        public int MaxX => SheetSizeX;
        public int MinY => 0;
        public int MaxY => SheetSizeY;

        /// <summary>
        /// A null schData throws ArgumentNullException before any collector is built. Every
        /// collector except the compile-masks one is keyed by the sheet id, and SetFilePath derives
        /// the name from the path.
        /// </summary>
        public SchematicData(Layer2Id id, ISchDataSheet schData, IIdGenerator idGenerator, string filePath) : base(id)
        {
            SchData = schData ?? throw new ArgumentNullException(nameof(schData));
            IdGenerator = idGenerator;
            connectionLinker = new ConnectionLinker(this);
            netLabelsCollector = new NetLabelsCollector(id);
            crossSheetConnectorsCollector = new CrossSheetConnectorsCollector(id);
            portsCollector = new PortsCollector(id);
            powerObjectsCollector = new PowerObjectsCollector(id);
            compileMasksCollector = new CompileMasksCollector();
            hiddenPinsCollector = new HiddenPinsCollector(id);
            SetFilePath(filePath);

            // A placeholder parameter with no container, so GetSheetNumber has something to read
            // before a real parameter is assigned.
            SheetNumberParameter = new DataModel.Objects.SchDataParameter((ISch_BasicContainer)default, TObjectId.eSheetNumberParameter);
        }

        /// <summary>
        /// Makes a deep copy with its own indexes. Objects are copied one by one, collectors
        /// through their copy constructors, and the sheet-number parameter reference is shared
        /// rather than duplicated.
        /// </summary>
        public SchematicData(SchematicData schematicData) : base(schematicData)
        {
            SchData = schematicData.SchData;
            SchDataInstanceId = schematicData.SchDataInstanceId;
            State = SchematicDataState.Parsed;
            SchHandle = schematicData.SchHandle;
            IdGenerator = schematicData.IdGenerator;

            foreach (var obj in schematicData.schObjects.Values)
            {
                // Re-adding each copy rebuilds coreObjects and the typed maps and makes this sheet
                // the copy's owner.
                AddObject(obj.MakeCopy());
            }

            // The linker copy is bound to the new sheet rather than to the source.
            connectionLinker = new ConnectionLinker(schematicData.connectionLinker, this);
            netLabelsCollector = new NetLabelsCollector(schematicData.netLabelsCollector);
            crossSheetConnectorsCollector = new CrossSheetConnectorsCollector(schematicData.crossSheetConnectorsCollector);
            portsCollector = new PortsCollector(schematicData.portsCollector);
            powerObjectsCollector = new PowerObjectsCollector(schematicData.powerObjectsCollector);
            compileMasksCollector = new CompileMasksCollector(schematicData.compileMasksCollector);
            // The cast selects the HiddenPinsCollector constructor overload that takes a
            // BaseCollector.
            hiddenPinsCollector = new HiddenPinsCollector((BaseCollector)schematicData.hiddenPinsCollector);

            filePath = schematicData.filePath;
            name = schematicData.name;
            SheetNumberParameter = schematicData.SheetNumberParameter;
            displaySystem = schematicData.displaySystem;

            SheetSizeX = schematicData.SheetSizeX;
            SheetSizeY = schematicData.SheetSizeY;
            SnapGridOn = schematicData.SnapGridOn;
            SnapGridSize = schematicData.SnapGridSize;
            CustomXZones = schematicData.CustomXZones;
            CustomYZones = schematicData.CustomYZones;
            CopyData(schematicData);
        }

        /// <summary>
        /// Makes a shallow copy: the readonly index and collector fields point at the source's
        /// instances, so an object added or removed through either instance shows up in both. Only
        /// the owner and State differ.
        /// </summary>
        protected SchematicData(SchematicData schematicData, ProjectData projectOwner, SchematicDataState state) : base(schematicData)
        {
            // Setting the new owner makes GetProject and DataChanged report to this project rather
            // than to the source's.
            SetOwner(projectOwner);

            SchData = schematicData.SchData;
            SchDataInstanceId = schematicData.SchDataInstanceId;
            State = state;
            SchHandle = schematicData.SchHandle;
            IdGenerator = schematicData.IdGenerator;

            coreObjects = schematicData.coreObjects;
            schObjects = schematicData.schObjects;
            sheetSymbols = schematicData.sheetSymbols;
            blankets = schematicData.blankets;
            connectionLinker = schematicData.connectionLinker;
            netLabelsCollector = schematicData.netLabelsCollector;
            crossSheetConnectorsCollector = schematicData.crossSheetConnectorsCollector;
            portsCollector = schematicData.portsCollector;
            powerObjectsCollector = schematicData.powerObjectsCollector;
            compileMasksCollector = schematicData.compileMasksCollector;
            hiddenPinsCollector = schematicData.hiddenPinsCollector;

            filePath = schematicData.filePath;
            name = schematicData.name;
            SheetNumberParameter = schematicData.SheetNumberParameter;
            displaySystem = schematicData.displaySystem;

            SheetSizeX = schematicData.SheetSizeX;
            SheetSizeY = schematicData.SheetSizeY;
            SnapGridOn = schematicData.SnapGridOn;
            SnapGridSize = schematicData.SnapGridSize;
            CustomXZones = schematicData.CustomXZones;
            CustomYZones = schematicData.CustomYZones;
            CopyData(schematicData);
        }

        /// <summary>
        /// Both copy constructors call this; the only value it copies is IsDeviceSheet.
        /// </summary>
        public void CopyData(SchematicData other)
        {
            IsDeviceSheet = other.IsDeviceSheet;
        }

        /// <summary>
        /// Returns null for an unknown id. It is also passed as the resolver delegate when checking
        /// masks.
        /// </summary>
        public CoreObject GetCoreObject(Layer2Id id)
        {
            coreObjects.TryGetValue(id, out CoreObject coreObject);
            return coreObject;
        }

        /// <summary>
        /// Filters a snapshot by runtime type and returns a new list, so later adds or removes do
        /// not change the result.
        /// </summary>
        public IEnumerable<T> GetCoreObjectsByType<T>() where T : CoreObject
        {
            var coreObjectsList = new List<T>();
            foreach (var coreObject in GetCoreObjects())
            {
                if (coreObject is T obj)
                {
                    coreObjectsList.Add(obj);
                }
            }

            return coreObjectsList;
        }

        /// <summary>
        /// Returns a copy, so callers may add or remove objects while they iterate over it.
        /// </summary>
        public IEnumerable<CoreObject> GetCoreObjects()
        {
            return new List<CoreObject>(coreObjects.Values);
        }

        public SchematicObject GetObject(Layer2Id id)
        {
            schObjects.TryGetValue(id, out SchematicObject schematicObject);
            return schematicObject;
        }

        /// <summary>
        /// Returns null both when the id is unknown and when the object is not of type T.
        /// </summary>
        public T GetObject<T>(Layer2Id id) where T : SchematicObject
        {
            schObjects.TryGetValue(id, out var schematicObject);
            return schematicObject as T;
        }

        public IEnumerable<SchematicObject> GetObjects()
        {
            return new List<SchematicObject>(schObjects.Values);
        }

        public IEnumerable<SheetSymbol> GetSheetSymbols() => sheetSymbols.Values;
        public IEnumerable<SheetSymbol> GetSheetSymbols(bool useCompileMask)
        {
            if (!useCompileMask)
            {
                return GetSheetSymbols();
            }
            // The filter is lazy, so masking is evaluated at each enumeration. The cast selects
            // the SchematicObject overload of IsMasked.
            return sheetSymbols.Values.Where(ss => !IsMasked((SchematicObject)ss));
        }

        public IEnumerable<Blanket> GetBlankets() => blankets.Values;

        public ConnectionLinker GetConnectionLinker()
        {
            return connectionLinker;
        }

        /// <summary>
        /// Looks a link up by the id of a connection it covers, whereas GetConnectionLinkByItsId
        /// uses the link's own id.
        /// </summary>
        public ConnectionLink GetConnectionLink(Layer2Id connectionId)
        {
            return connectionLinker.GetConnectionLink(connectionId);
        }

        public ConnectionLink GetConnectionLinkByItsId(Layer2Id connectionLinkId)
        {
            return connectionLinker.GetConnectionLinkByItsId(connectionLinkId);
        }

        public IEnumerable<ConnectionLink> GetConnectionLinksByType(ConnectionType connectionsType)
        {
            return connectionLinker.GetConnectionLinksByType(connectionsType);
        }

        public IEnumerable<ConnectionLink> GetConnectionLinks()
        {
            return connectionLinker.GetConnectionLinks();
        }

        /// <summary>
        /// The collector getters return the live instances, which a shallow copy shares with its
        /// source.
        /// </summary>
        public NetLabelsCollector GetNetLabelsCollector()
        {
            return netLabelsCollector;
        }

        public CrossSheetConnectorsCollector GetCrossSheetConnectorsCollector()
        {
            return crossSheetConnectorsCollector;
        }

        public PortsCollector GetPortsCollector()
        {
            return portsCollector;
        }

        public PowerObjectsCollector GetPowerObjectsCollector()
        {
            return powerObjectsCollector;
        }

        public CompileMasksCollector GetCompileMasksCollector()
        {
            return compileMasksCollector;
        }

        public HiddenPinsCollector GetHiddenPinsCollector()
        {
            return hiddenPinsCollector;
        }

        public string GetFilePath()
        {
            return filePath;
        }

        /// <summary>
        /// Also used by the DebuggerDisplay attribute on the class.
        /// </summary>
        public string GetFileName()
        {
            return PathHelper.GetFileName(filePath);
        }

        public string GetName()
        {
            return name;
        }

        public TUnitSystem GetDisplaySystem()
        {
            return displaySystem;
        }

        /// <summary>
        /// The tolerance depends only on the current unit system, so it can change after
        /// ChangeDisplayUnit.
        /// </summary>
        public int GetConnectivityTolerance()
        {
            return SchematicUtils.GetConnectivityTolerance(displaySystem);
        }

        /// <summary>
        /// A duplicate id makes Dictionary.Add throw, which is why UpdateObject removes the old
        /// entry first.
        /// </summary>
        public void AddObject(SchematicObject obj)
        {
            AddObjectInternal(obj);

            schObjects.Add(obj.Id, obj);
        }

        /// <summary>
        /// TryAdd leaves a typed map unchanged when the id is already there. Children of complex
        /// objects go into coreObjects only, and the owner is set last, after every index has been
        /// updated.
        /// </summary>
        private void AddObjectInternal(CoreObject obj)
        {
            coreObjects.Add(obj.Id, obj);
            switch (obj)
            {
                case SheetSymbol sheetSymbol:
                    sheetSymbols.TryAdd(sheetSymbol.Id, sheetSymbol);
                    break;
                case Blanket blanket:
                    blankets.TryAdd(blanket.Id, blanket);
                    break;
            }

            if (obj is IComplexObject<CoreObject> complexObject)
            {
                foreach (var childObject in complexObject.GetObjects())
                {
                    coreObjects.Add(childObject.Id, childObject);
                }
            }

            obj.SetOwner(this);
        }

        /// <summary>
        /// Returns the removed object, or null if the id is not a top-level object. On a hit it
        /// cleans up the object's unique ids and drops it from coreObjects and its typed map.
        /// </summary>
        public SchematicObject RemoveObject(Layer2Id id)
        {
            schObjects.TryGetValue(id, out SchematicObject obj);
            schObjects.Remove(id);

            if (obj != null)
            {
                UniqueIdUtils.CleanupUniqueIds((DataModel.Interfaces.IUniqueIdGenerator)IdGenerator, obj, true);
                coreObjects.Remove(obj.Id);

                if (obj is SheetSymbol)
                {
                    sheetSymbols.TryRemove(obj.Id, out _);
                }
                else if (obj is Blanket)
                {
                    blankets.TryRemove(obj.Id, out _);
                }
            }

            // Children are found by their OwnerObject pointing at the removed complex object,
            // which means scanning every core object.
            if (obj is IComplexObject<CoreObject> complexObject)
            {
                // Ids are collected first because removing entries from a Dictionary while
                // enumerating its Values throws InvalidOperationException.
                var objectsToRemove = new List<Layer2Id>();
                foreach (var childObj in coreObjects.Values)
                {
                    if (childObj.OwnerObject == complexObject)
                    {
                        objectsToRemove.Add(childObj.Id);
                    }
                }

                foreach (var objectId in objectsToRemove)
                {
                    coreObjects.Remove(objectId);
                }
            }

            return obj;
        }

        /// <summary>
        /// Replaces by id. Removing and then adding re-runs the unique-id cleanup, the indexing and
        /// the owner assignment for the new instance.
        /// </summary>
        public void UpdateObject(SchematicObject schObject)
        {
            RemoveObject(schObject.Id);
            AddObject(schObject);
        }

        /// <summary>
        /// Looks the name up as a key in the power-object collector's occurrence map.
        /// </summary>
        public bool HasAnyPowerObjectWithGivenName(string nameToCheck)
        {
            return powerObjectsCollector.Occurrences.ContainsKey(nameToCheck);
        }

        public bool HasAnyHiddenPinWithGivenHiddenNetName(string nameToCheck)
        {
            return hiddenPinsCollector.Occurrences.ContainsKey(nameToCheck);
        }

        public void SetFilePath(string filePath)
        {
            this.filePath = filePath;
            name = PathHelper.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// Gets the sheet number of the schematic if it is not * or blank.
        /// </summary>
        /// <returns>The sheet number if not blank or *, otherwise an empty string is returned.</returns>
        public string GetSheetNumber()
        {
            string sheetNumber = SheetNumberParameter.GetText();
            if (string.IsNullOrWhiteSpace(sheetNumber) || sheetNumber.IsAsterisk())
            {
                return string.Empty;
            }
            return sheetNumber;
        }
        /// <summary>
        /// True only when GetSheetNumber returns non-empty text, so "*" or whitespace count as no
        /// number.
        /// </summary>
        public bool HasSheetNumber() => GetSheetNumber().Length != 0;

        /// <summary>Changes the unit system for this schematic</summary>
        public bool ChangeDisplayUnit(TUnit displayUnit)
        {
            TUnitSystem schUnitSystem = TUnitSystem.eUnitSystem_Metric;
            switch (displayUnit)
            {
                case TUnit.eUnit_Mil:
                case TUnit.eUnit_Inch:
                case TUnit.eUnit_DXP:
                case TUnit.eUnit_AutoImperial:
                    schUnitSystem = TUnitSystem.eUnitSystem_Imperial;
                    break;
            }
            if (displaySystem != schUnitSystem)
            {
                displaySystem = schUnitSystem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The collector resolves related ids through this sheet's GetCoreObject.
        /// </summary>
        public bool IsMasked(Layer2Id id)
        {
            return compileMasksCollector.IsMasked(id, GetCoreObject);
        }

        public bool IsMasked(Junction junction)
        {
            return compileMasksCollector.IsMasked(junction);
        }

        public bool IsMasked(Segment segment)
        {
            return compileMasksCollector.IsMasked(segment);
        }

        /// <summary>
        /// Uses the given provider's lookup, so objects that belong to another data provider can be
        /// resolved.
        /// </summary>
        public bool IsMasked<T>(T objectT, IMaskingDataProvider dataProvider) where T : CoreObject
        {
            return compileMasksCollector.IsMasked(objectT, dataProvider.GetCoreObject);
        }

        public bool IsMasked(PinBase pin)
        {
            return compileMasksCollector.IsMasked(pin);
        }

        /// <summary>
        /// The cast selects the SchematicObject overload in the collector.
        /// </summary>
        public bool IsMasked(DirectiveObject directiveObject)
        {
            return compileMasksCollector.IsMasked((SchematicObject)directiveObject);
        }

        public bool IsMasked(SchematicObject obj)
        {
            return compileMasksCollector.IsMasked(obj);
        }

        public bool IsMasked(ConnectionLink connectionLink)
        {
            return compileMasksCollector.IsMasked(connectionLink, GetCoreObject);
        }

        /// <summary>
        /// The timestamp is UTC. If the owner is not a ProjectData, only the timestamp changes.
        /// </summary>
        public void DataChanged()
        {
            LastChangeTime = DateTime.UtcNow;

            GetProject()?.ProjectDataChanged();
        }

        public ProjectData GetProject()
        {
            return OwnerObject as ProjectData;
        }

        /// <summary>
        /// Both ends are inclusive. With SheetSizeX 1000, x = 1000 is in range, while 1001 and -1
        /// are not.
        /// </summary>
        public bool IsInRange(int x, int y)
        {
            return x >= 0 && y >= 0 && x <= SheetSizeX && y <= SheetSizeY;
        }

        public Box2 GetBoundingBox()
        {
            return new Box2(0, 0, SheetSizeX, SheetSizeY);
        }
    }
}
