/*
 * Fixes up a schematic sheet's data after it is read, working through the sheet's objects one at a
 * time and changing them in place. Harness connectors and sheet symbols have each child entry's
 * absolute location recomputed from the parent's location, size and the entry's distance from top.
 * Components that have neither a design item id nor a database table name get their library
 * reference copied in as the design item id. Any other object type is left unchanged.
 */
using RT_SchDataModel;
using System;
using System.Linq;

namespace Melnotro.Sch.Core.DesignUtils {
    public static class MigrationUtils {
        public static void PostReadModelMigration(ISchDataSheet sheetData) {
            // This check runs before any object is touched, so a sheet without a unique id is
            // rejected with no changes made.
            if (sheetData.GetUniqueId() == null)
                throw new ArgumentException("Sheet without a valid UniqueId.");
            foreach (var schDataObject in SchematicUtils.GetObjects<ISchDataObject>(sheetData.Count(), sheetData.GetAt)) {
                var harnessConnectorData = schDataObject as ISchDataHarnessConnector;
                // Each object matches at most one branch, and harness connectors are tested first.
                if (harnessConnectorData != null) CorrectHarnessEntriesLocations(harnessConnectorData);
                else if (schDataObject is ISchDataSheetSymbol sheetSymbolData) CorrectSheetEntriesLocations(sheetSymbolData);
                else if (schDataObject is ISchDataComponent componentData) ProcessComponent(componentData);
            }
        }

        /// <summary>
        /// Places every entry on one edge of the connector, taking the parent's location as its
        /// top-left corner, with Y decreasing downward.
        /// </summary>
        private static void CorrectHarnessEntriesLocations(ISchDataHarnessConnector harnessConnectorData) {
            var harnessConnectorLocation = harnessConnectorData.GetLocation();
            var xSize = harnessConnectorData.GetXSize();
            var ySize = harnessConnectorData.GetYSize();
            foreach (var entryData in SchematicUtils.GetObjects<ISchDataHarnessEntry>(harnessConnectorData.Count(), harnessConnectorData.GetAt)) {
                rt_basic.TLocation harnessEntryLocation = new rt_basic.TLocation();
                // The edge is chosen by the connector's side, not the entry's, and entries go on
                // the edge opposite to that side. For example, a connector at (100, 200) with
                // xSize 50 and side Left gives an entry with distance 10 the location (150, 190).
                switch (harnessConnectorData.GetSide()) {
                    case Rt_Schematic.TLeftRightSide.ESideLeft:
                        harnessEntryLocation.X = harnessConnectorLocation.X + xSize;
                        harnessEntryLocation.Y = harnessConnectorLocation.Y - entryData.GetDistanceFromTop();
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideRight:
                        harnessEntryLocation.X = harnessConnectorLocation.X;
                        harnessEntryLocation.Y = harnessConnectorLocation.Y - entryData.GetDistanceFromTop();
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideTop:
                        // On the top and bottom sides the distance from top is measured along X.
                        harnessEntryLocation.X = harnessConnectorLocation.X + entryData.GetDistanceFromTop();
                        harnessEntryLocation.Y = harnessConnectorLocation.Y - ySize;
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideBottom:
                        harnessEntryLocation.X = harnessConnectorLocation.X + entryData.GetDistanceFromTop();
                        harnessEntryLocation.Y = harnessConnectorLocation.Y;
                        break;
                    // An unknown side throws partway through the loop, so entries earlier in the
                    // list keep their new locations.
                    default: throw new ArgumentOutOfRangeException($"Unhandled value for harness entry side: {harnessConnectorData.GetSide()}");
                }
                entryData.SetLocation(harnessEntryLocation);
            }
        }
        
        /// <summary>
        /// Uses the same corner convention as harness entries, but each entry's own side picks the
        /// edge, and the entry is placed on that edge.
        /// </summary>
        private static void CorrectSheetEntriesLocations(ISchDataSheetSymbol sheetSymbolData) {
            var sheetSymbolLocation = sheetSymbolData.GetLocation();
            var xSize = sheetSymbolData.GetXSize();
            var ySize = sheetSymbolData.GetYSize();
            foreach (var entryData in SchematicUtils.GetObjects<ISchDataSheetEntry>(sheetSymbolData.Count(), sheetSymbolData.GetAt)) {
                rt_basic.TLocation harnessEntryLocation = new rt_basic.TLocation();
                switch (entryData.GetSide()) {
                    case Rt_Schematic.TLeftRightSide.ESideLeft:
                        harnessEntryLocation.X = sheetSymbolLocation.X;
                        harnessEntryLocation.Y = sheetSymbolLocation.Y - entryData.GetDistanceFromTop();
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideRight:
                        harnessEntryLocation.X = sheetSymbolLocation.X + xSize;
                        harnessEntryLocation.Y = sheetSymbolLocation.Y - entryData.GetDistanceFromTop();
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideTop:
                        harnessEntryLocation.X = sheetSymbolLocation.X + entryData.GetDistanceFromTop();
                        harnessEntryLocation.Y = sheetSymbolLocation.Y;
                        break;
                    case Rt_Schematic.TLeftRightSide.ESideBottom:
                        // For example, at (100, 200) with ySize 80, a Bottom entry at distance 30
                        // ends up at (130, 120).
                        harnessEntryLocation.X = sheetSymbolLocation.X + entryData.GetDistanceFromTop();
                        harnessEntryLocation.Y = sheetSymbolLocation.Y - ySize;
                        break;
                    default: throw new ArgumentOutOfRangeException($"Unhandled value for sheet entry side: {entryData.GetSide()}");
                }
                entryData.SetLocation(harnessEntryLocation);
            }
        }

        /// <summary>
        /// Both fields must be null or empty for the id to change, so a component that already has
        /// either one is kept as it is.
        /// </summary>
        private static void ProcessComponent(ISchDataComponent componentData) {
            if (string.IsNullOrEmpty(componentData.GetDesignItemId()) && string.IsNullOrEmpty(componentData.GetDatabaseTableName()))
                componentData.SetDesignItemId(componentData.GetLibReference());
        }
    }
}
