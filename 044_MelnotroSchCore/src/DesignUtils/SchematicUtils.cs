/*
 * Provides static helpers for the schematic core. These cover copying objects through a visitor,
 * lazily filtering index-based data containers, and computing connection points of ports, pins and
 * harness connectors from their geometry. They also convert enums between the data model and the
 * core, derive ids by string suffixes, load a schematic file by trying each supported format in
 * turn, and compare coordinates within a connectivity tolerance. The methods are independent of
 * each other, except that the schematic overload of AreConnected takes its tolerance from
 * GetConnectivityTolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Serialization;
using Melnotro.Sch.Interfaces.Design;
using NLog;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Core.DesignUtils
{
    public static class SchematicUtils
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The copy is whatever CopyVisitor builds while visiting the object.
        /// </summary>
        public static SchematicObject MakeCopy(this SchematicObject schObject)
        {
            var visitor = new CopyVisitor();
            schObject.Accept(visitor);
            return visitor.GetObject();
        }

        /// <summary>
        /// Reads count once, before the first item, and calls getter once per index. Items that are
        /// not TData are skipped, the predicate sees only TData items, and nothing runs until the
        /// sequence is enumerated.
        /// </summary>
        public static IEnumerable<TData> GetObjects<TData>(int count, Func<int, ISchDataObject> getter, Predicate<TData> predicate)
            where TData : ISchDataObject
        {
            for (int i = 0; i < count; ++i)
            {
                if (getter(i) is TData validData && predicate(validData))
                {
                    yield return validData;
                }
            }
        }

        public static IEnumerable<TData> GetObjects<TData>(int count, Func<int, ISchDataObject> getter)
            where TData : ISchDataObject
        {
            return GetObjects<TData>(count, getter, t => true);
        }

        /// <summary>
        /// Calls countProvider again before every step, so a container that shrinks during
        /// enumeration stops the loop. For example, if the count is 5 at first and drops to 3 after
        /// index 2 is yielded, the loop ends before index 3.
        /// </summary>
        public static IEnumerable<TData> GetObjectsSafe<TData>(Func<int> countProvider, Func<int, ISchDataObject> getter, Predicate<TData> predicate)
            where TData : ISchDataObject
        {
            for (var i = 0; i < countProvider(); ++i)
            {
                if (getter(i) is TData validData && predicate(validData))
                {
                    yield return validData;
                }
            }
        }

        public static IEnumerable<TData> GetObjectsSafe<TData>(Func<int> countProvider, Func<int, ISchDataObject> getter)
            where TData : ISchDataObject
        {
            return GetObjectsSafe<TData>(countProvider, getter, t => true);
        }

        /// <summary>
        /// Index counts only TData matches: for items [Pin, Port, Pin] with TData Pin, index 1
        /// returns the third item. With fewer matches it returns default, which is null for
        /// interface types.
        /// </summary>
        public static TData GetObject<TData>(int count, Func<int, ISchDataObject> getter, int index) where TData : ISchDataObject
        {
            for (int i = 0; i < count; ++i)
            {
                if (getter(i) is TData validData)
                {
                    if (index-- == 0)
                    {
                        return validData;
                    }
                }
            }

            return default(TData);
        }

        public static ISchDataParameter GetSheetNumberParameter(ISchDataSheet sheetData)
        {
            foreach (var paramData in GetObjects<ISchDataParameter>(sheetData.Count(), sheetData.GetAt))
            {
                // The name is matched case-insensitively, and the first matching parameter is
                // returned.
                if ("SheetNumber".Equals(paramData.GetName(), StringComparison.OrdinalIgnoreCase))
                {
                    return paramData;
                }
            }

            return null;
        }

        public static ISchDataImplementation GetCurrentImplementation(ISchDataComponent componentData, string modelTypeToLookFor)
        {
            // An implementation must match the model type case-insensitively and also be flagged
            // current; the first one that does is returned.
            return GetObjects<ISchDataImplementation>(componentData.Count(), componentData.GetAt, t => modelTypeToLookFor.Equals(t.GetModelType(), StringComparison.OrdinalIgnoreCase) && t.GetIsCurrent())
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns both ends of a port. For left styles, location (100,50) with width 40 gives
        /// [(140,50) eRight, (100,50) eLeft]. Bottom styles keep the location as eBottom at index 0
        /// and add width to Y for eTop. Any other style throws.
        /// </summary>
        public static Tuple<Point, TLeftRightSide>[] GetPortLocations(ISchDataPort portData)
        {
            var portLocations = new Tuple<Point, TLeftRightSide>[2];
            switch (portData.GetStyle())
            {
                case TPortArrowStyle.eLeft:
                case TPortArrowStyle.eLeftTicWide:
                case TPortArrowStyle.eLeftTicNarrow:
                case TPortArrowStyle.eLeftLeft:
                    portLocations[0] = Tuple.Create(new Point(portData.GetLocation().X + portData.GetWidth(), portData.GetLocation().Y), TLeftRightSide.eRight);
                    portLocations[1] = Tuple.Create(portData.GetLocation().ToPoint(), TLeftRightSide.eLeft);
                    break;

                case TPortArrowStyle.eBottom:
                case TPortArrowStyle.eBottomTicWide:
                case TPortArrowStyle.eBottomTicNarrow:
                case TPortArrowStyle.eBottomBottom:
                    portLocations[0] = Tuple.Create(portData.GetLocation().ToPoint(), TLeftRightSide.eBottom);
                    portLocations[1] = Tuple.Create(new Point(portData.GetLocation().X, portData.GetLocation().Y + portData.GetWidth()), TLeftRightSide.eTop);
                    break;

                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for port style: {portData.GetStyle()}");
            }

            return portLocations;
        }

        /// <summary>
        /// The connection end is the pin location offset by the pin length along its orientation;
        /// for example, (10,20) with length 30 at eRotate90 gives (10,50).
        /// </summary>
        public static Point GetPinLocation(ISchDataPin pinData)
        {
            Point pinLocation;
            var location = pinData.GetLocation();
            int pinLength = pinData.GetPinLength();
            switch (pinData.GetOrientation())
            {
                case TRotationBy90.eRotate0:
                    pinLocation = new Point(location.X + pinLength, location.Y);
                    break;
                case TRotationBy90.eRotate90:
                    pinLocation = new Point(location.X, location.Y + pinLength);
                    break;
                case TRotationBy90.eRotate180:
                    pinLocation = new Point(location.X - pinLength, location.Y);
                    break;
                case TRotationBy90.eRotate270:
                    pinLocation = new Point(location.X, location.Y - pinLength);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for pin orientation: {pinData.GetOrientation()}");
            }

            return pinLocation;
        }

        /// <summary>
        /// Left and right sides measure the primary position downward from Y, and top and bottom
        /// measure it along X. For location (0,100), xSize 50, ySize 80 and position 20, eRight
        /// gives (50,80) and eBottom gives (20,20).
        /// </summary>
        public static Point GetHarnessConnectorOutputLocation(ISchDataHarnessConnector harnessConnectorData)
        {
            Point connectorLocation;
            var location = harnessConnectorData.GetLocation();
            int primaryConnectionPosition = harnessConnectorData.GetPrimaryConnectionPosition();
            int xSize = harnessConnectorData.GetXSize();
            int ySize = harnessConnectorData.GetYSize();
            switch (harnessConnectorData.GetSide())
            {
                case TLeftRightSide.eLeft:
                    connectorLocation = new Point(location.X, location.Y - primaryConnectionPosition);
                    break;
                case TLeftRightSide.eRight:
                    connectorLocation = new Point(location.X + xSize, location.Y - primaryConnectionPosition);
                    break;
                case TLeftRightSide.eTop:
                    connectorLocation = new Point(location.X + primaryConnectionPosition, location.Y);
                    break;
                case TLeftRightSide.eBottom:
                    connectorLocation = new Point(location.X + primaryConnectionPosition, location.Y - ySize);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for harness connector side: {harnessConnectorData.GetSide()}");
            }

            return connectorLocation;
        }

        public static List<string> GetErrorKindStrings(ISchDataNoERC noErcData)
        {
            var valuesStrings = new List<string>();
            foreach (var enumValue in noErcData.GetErrorKindSetToSuppress().GetValues())
            {
                // An unknown kind leaves valueString null, which becomes an empty string, so the
                // output keeps one entry per suppressed value in the same order.
                SchDataSerializer.ErrorKindStrings.TryGetValue((TErrorKind)enumValue, out var valueString);
                valuesStrings.Add(valueString ?? string.Empty);
            }

            return valuesStrings;
        }

        /// <summary>
        /// A port connected to a harness is always passive, whatever its IO type.
        /// </summary>
        public static TPinElectrical ConvertToPinElectrical(this TPortIO valueToConvert, bool isConnectedToHarness)
        {
            if (isConnectedToHarness)
            {
                return TPinElectrical.ePinE_Passive;
            }

            switch (valueToConvert)
            {
                case TPortIO.eUnspecified:
                    return TPinElectrical.ePinE_Passive;
                case TPortIO.eOutput:
                    return TPinElectrical.ePinE_Output;
                case TPortIO.eInput:
                    return TPinElectrical.ePinE_Input;
                case TPortIO.eBidirectional:
                    return TPinElectrical.ePinE_IO;
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for port IO type: {valueToConvert}");
            }
        }

        public static TParameterKind ConvertToParameterKind(TParameterType valueToConvert)
        {
            switch (valueToConvert)
            {
                case TParameterType.eText:
                    return TParameterKind.ePK_Text;
                case TParameterType.eBoolean:
                    return TParameterKind.ePK_Boolean;
                case TParameterType.eInteger:
                    return TParameterKind.ePK_Integer;
                case TParameterType.eFloat:
                    return TParameterKind.ePK_Float;
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for parameter type: {valueToConvert}");
            }
        }

        public static TObjectId ConvertToObjectId(this ConnectionType valueToConvert)
        {
            switch (valueToConvert)
            {
                case ConnectionType.eNet:
                    return TObjectId.eNet;
                case ConnectionType.eBus:
                    return TObjectId.eBus;
                case ConnectionType.eSignalHarness:
                    return TObjectId.eSignalHarness;
                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for connection type: {valueToConvert}");
            }
        }

        /// <summary>
        /// Appends '#', so repeated calls stack suffixes; IsNextGuid detects ids made this way by
        /// that trailing '#'.
        /// </summary>
        public static Layer2Id NextGuid(Layer2Id id)
        {
            return new Layer2Id(id + "#");
        }

        /// <summary>
        /// Joins both ids and the location with '#'. A default location adds "#0#0", and since the
        /// result ends in a digit, IsNextGuid is false for it.
        /// </summary>
        public static Layer2Id MixedGuid(Layer2Id id1, Layer2Id id2, Point location = default(Point))
        {
            return new Layer2Id($"{id1}#{id2}#{location.X}#{location.Y}");
        }

        public static bool IsNextGuid(Layer2Id id)
        {
            return id.ToString().EndsWith("#");
        }

        /// <summary>
        /// Returns null if the file is missing, if cancellation is seen after a failed read, or if
        /// no format succeeds. Formats are tried in order, and the first successful read is
        /// migrated, built, and given its unique id mapping info.
        /// </summary>
        public static SchematicBuilder BuildSchematic(string schFilePath, IIdGenerator idGenerator, SchematicDataState state, bool useCachedSheetIfPossible = true, CancellationToken? cancellationToken = null)
        {
            if (!System.IO.File.Exists(schFilePath))
            {
                return null;
            }

            var possibleFormats = SchDataModelAccess.GetSchDocPossibleFormats();
            foreach (var format in possibleFormats)
            {
                if (SchDataModelAccess.ReadSchDoc(schFilePath, out var schDataSheet, format.Item1, format.Item2, useCachedSheetIfPossible, idGenerator, out var uniqueIdMappingInfo, cancellationToken))
                {
                    MigrationUtils.PostReadModelMigration(schDataSheet);

                    var schematic = SchematicBuilder.Build(schFilePath, schDataSheet, idGenerator, state);
                    schematic.GetSchematicData().UniqueIdMappingInfos = uniqueIdMappingInfo;
                    return schematic;
                }

                // Cancellation is checked only after a failed attempt, so a successful read still
                // returns a schematic.
                if (cancellationToken?.IsCancellationRequested ?? false)
                {
                    return null;
                }

                Logger.Debug("Issue with loaded Schematic Data {0}, SerializeType {1}, FileFormaVersion {2}", schFilePath, format.Item1.ToString(), format.Item2.ToString());
            }
            
            return null;
        }

        /// <summary>
        /// Metric display gives 20000 and every other unit system gives 0, which the comparison
        /// helpers treat as exact matching.
        /// </summary>
        public static int GetConnectivityTolerance(Rt_Schematic.TUnitSystem displaySystem)
        {
            return displaySystem == Rt_Schematic.TUnitSystem.eMetric ? 20000 : 0;
        }

        /// <summary>
        /// With maxDelta 20, coordinates 100 and 120 are equal but 100 and 121 are not, because the
        /// bound is inclusive.
        /// </summary>
        public static bool AreCoordinatesEqual(int coordinate1, int coordinate2, int maxDelta)
        {
            if (maxDelta == 0)
            {
                return coordinate1 == coordinate2;
            }

            return Math.Abs(coordinate1 - coordinate2) <= maxDelta;
        }

        public static bool AreConnected(Point p1, Point p2, SchematicData schematic)
        {
            return AreConnected(p1, p2, GetConnectivityTolerance(schematic.GetDisplaySystem()));
        }

        /// <summary>
        /// This is a per-axis box test, not a distance test: with maxDelta 20000, (0,0) and
        /// (20000,20000) count as connected. The negated greater-than on Y means the same as
        /// less-than-or-equal.
        /// </summary>
        public static bool AreConnected(Point p1, Point p2, int maxDelta)
        {
            if (maxDelta == 0)
            {
                return p1 == p2;
            }

            return Math.Abs(p1.X - p2.X) <= maxDelta && !(Math.Abs(p1.Y - p2.Y) > maxDelta);
        }

        /// <summary>
        /// A coordinate is on the grid when its remainder lies within maxDelta of either
        /// neighbouring grid line. With grid 100 and delta 10, 95 and -95 both pass (100-95=5),
        /// while 50 fails.
        /// </summary>
        public static bool IsLocationOnGrid(Point location, int gridSize, int maxDelta)
        {
            bool IsPointInGrid(int point)
            {
                var delta = Math.Abs(point % gridSize);
                return delta <= maxDelta || !(gridSize - delta > maxDelta);
            }

            if (maxDelta == 0)
            {
                return location.X % gridSize == 0 && location.Y % gridSize == 0;
            }

            return IsPointInGrid(location.X) && IsPointInGrid(location.Y);
        }
    }
}
