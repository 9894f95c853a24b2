using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rt_Schematic;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Defaults
{
    /// <summary>
    /// Creates the engine object that wraps a data object, and keeps the global default primitive
    /// of each kind per unit system (the template new objects are copied from).
    /// </summary>
    public class Defaults
    {
        /// <summary>
        /// Kinds that have a global default primitive.
        /// </summary>
        private static readonly TObjectId[] PrimitiveKinds =
        {
            TObjectId.eWire, TObjectId.eBus, TObjectId.eBusEntry, TObjectId.eNetLabel, TObjectId.ePort, TObjectId.ePowerObject,
            TObjectId.eJunction, TObjectId.eLabel, TObjectId.eLine, TObjectId.eRectangle, TObjectId.eRoundRectangle, TObjectId.eArc,
            TObjectId.eEllipse, TObjectId.ePolygon, TObjectId.ePolyLine, TObjectId.eNoERC, TObjectId.ePin, TObjectId.eParameter,
            TObjectId.eSheetSymbol, TObjectId.eSheetEntry, TObjectId.eTextFrame, TObjectId.eNote, TObjectId.eHarnessConnector,
            TObjectId.eHarnessEntry, TObjectId.eSignalHarness,
        };

        private readonly Dictionary<(TObjectId, TUnitSystem), ISch_BasicContainer> globalObjects = new Dictionary<(TObjectId, TUnitSystem), ISch_BasicContainer>();

        /// <summary>
        /// Wraps the data object; without one, a new data object of the kind is created and the
        /// object gets the defaults of the default unit system. Null when the kind has no engine
        /// object.
        /// </summary>
        public ISch_BasicContainer CreateObject(TObjectId objectId, ISchDataObject dataObject, TExtendedObjectId extendedObjectId)
        {
            bool isNew = dataObject == null;
            if (isNew)
            {
                dataObject = SchDataModel.Instance.CreateDataModelObject(null, objectId);
            }
            var obj = Wrap(dataObject);
            if (isNew && obj is SchBasicContainer container)
            {
                container.SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, false);
            }
            return obj;
        }

        private static ISch_BasicContainer Wrap(ISchDataObject dataObject)
        {
            switch (dataObject)
            {
                case SchDataSheet d: return SchSheet.Create(d);
                case SchDataLibrary d: return SchLib.Create(d);
                case SchDataComponent d: return SchComponent.Create(d);
                case SchDataPin d: return SchPin.Create(d);
                case SchDataPort d: return SchPort.Create(d);
                case SchDataProbe d: return SchProbe.Create(d);
                case SchDataParameterSet d: return SchParameterSet.Create(d);
                case SchDataHarnessConnector d: return SchHarnessConnector.Create(d);
                case SchDataSheetSymbol d: return SchSheetSymbol.Create(d);
                case SchDataSheetEntry d: return SchSheetEntry.Create(d);
                case SchDataHarnessEntry d: return SchHarnessEntry.Create(d);
                case SchDataDesignator d: return SchDesignator.Create(d);
                case SchDataOpenBusDesignator d: return SchOpenBusDesignator.Create(d);
                case SchDataParameter d: return SchParameter.Create(d);
                case SchDataHarnessConnectorType d: return SchHarnessConnectorType.Create(d);
                case SchDataSheetName d: return SchSheetName.Create(d);
                case SchDataSheetFileName d: return SchSheetFileName.Create(d);
                case SchDataComplexText d: return SchComplexText.Create(d);
                case SchDataPower d: return SchPowerObject.Create(d);
                case SchDataNetLabel d: return SchNetLabel.Create(d);
                case SchDataHyperlink d: return SchHyperlink.Create(d);
                case SchDataLabel d: return SchLabel.Create(d);
                case SchDataSignalHarness d: return SchSignalHarness.Create(d);
                case SchDataBus d: return SchBus.Create(d);
                case SchDataWire d: return SchWire.Create(d);
                case SchDataBezier d: return SchBezier.Create(d);
                case SchDataBlanket d: return SchBlanket.Create(d);
                case SchDataPolyline d: return SchPolyline.Create(d);
                case SchDataPolygon d: return SchPolygon.Create(d);
                case SchDataBusEntry d: return SchBusEntry.Create(d);
                case SchDataConnectionLine d: return SchConnectionLine.Create(d);
                case SchDataLine d: return SchLine.Create(d);
                case SchDataCompileMask d: return SchCompileMask.Create(d);
                case SchDataCollapsibleRectangle d: return SchCollapsibleRectangle.Create(d);
                case SchDataImage d: return SchImage.Create(d);
                case SchDataRoundRectangle d: return SchRoundRectangle.Create(d);
                case SchDataNote d: return SchNote.Create(d);
                case SchDataTextFrame d: return SchTextFrame.Create(d);
                case SchDataRectangle d: return SchRectangle.Create(d);
                case SchDataEllipse d: return SchEllipse.Create(d);
                case SchDataCircle d: return SchCircle.Create(d);
                case SchDataEllipticalArc d: return SchEllipticalArc.Create(d);
                case SchDataPie d: return SchPie.Create(d);
                case SchDataArc d: return SchArc.Create(d);
                case SchDataErrorMarker d: return SchErrorMarker.Create(d);
                case SchDataDirective d: return SchDirective.Create(d);
                case SchDataJunction d: return SchJunction.Create(d);
                case SchDataNoERC d: return SchNoErc.Create(d);
                case SchDataSymbol d: return SchSymbol.Create(d);
                case SchDataTemplate d: return SchTemplate.Create(d);
                case SchDataTaskHolder d: return SchTaskHolder.Create(d);
                case SchDataClipBoardContainer d: return SchClipBoardContainer.Create(d);
                case SchDataParameterList d: return SchParameterList.Create(d);
                case SchDataImplementationList d: return SchImplementationList.Create(d);
                case SchDataImplementationMap d: return SchImplementationMap.Create(d);
                case SchDataImplementation d: return SchImplementation.Create(d);
                case SchDataMapDefiner d: return SchMapDefiner.Create(d);
                case SchDataCommentThreadNote d: return SchCommentThreadNote.Create(d);
                case SchDataCommentThread d when d.GetObjectID() == TObjectId.eCommentThread: return SchCommentThread.Create(d);
                case SchDataCommentThread d: return SchReviewGraphicalObject.Create(d);
                case SchDataParametrizedGroup d: return new SchParametrizedGroup(d);
                default: return null;
            }
        }

        /// <summary>
        /// The global default primitive of a kind for a unit system, created with the defaults of
        /// that unit system on first request.
        /// </summary>
        public ISch_BasicContainer GetGlobalObject(TObjectId objectId, TUnitSystem unitSystem)
        {
            if (!globalObjects.TryGetValue((objectId, unitSystem), out var obj))
            {
                obj = Wrap(SchDataModel.Instance.CreateDataModelObject(null, objectId));
                if (obj is SchBasicContainer container)
                {
                    container.SetState_Default(unitSystem, true, false);
                }
                globalObjects[(objectId, unitSystem)] = obj;
            }
            return obj;
        }

        public void CreateGlobalObjects()
        {
            foreach (TUnitSystem unitSystem in Enum.GetValues(typeof(TUnitSystem)).Cast<TUnitSystem>().Distinct())
            {
                foreach (var kind in PrimitiveKinds)
                {
                    GetGlobalObject(kind, unitSystem);
                }
            }
        }

        /// <summary>
        /// One line per global primitive: "objectId;unitSystem;parameters", parameters as
        /// ExportToParameters writes them.
        /// </summary>
        public void SaveDefaultPrimitives(string fileName)
        {
            var lines = globalObjects.Select(p => $"{(int)p.Key.Item1};{(int)p.Key.Item2};{p.Value.ExportToParameters()}");
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Reads the lines SaveDefaultPrimitives writes and applies each to the global primitive of
        /// its kind and unit system; malformed lines are skipped.
        /// </summary>
        public void LoadDefaultPrimitives(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(fileName))
            {
                var fields = line.Split(new[] { ';' }, 3);
                if (fields.Length != 3 || !int.TryParse(fields[0], out var id) || !int.TryParse(fields[1], out var unit))
                {
                    continue;
                }
                if (GetGlobalObject((TObjectId)id, (TUnitSystem)unit) is SchGraphicalObject graphicalObject)
                {
                    graphicalObject.SetState_FromParameters(fields[2]);
                }
            }
        }
    }
}
