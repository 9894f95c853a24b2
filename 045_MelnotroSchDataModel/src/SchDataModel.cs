/*
 * Acts as the single process-wide entry point to the schematic data model. It builds data objects
 * from object-id codes, hands out serializers, file-format objects, iterators, the font manager
 * and preferences, and runs import and export of sheets, libraries and single library components.
 * Import and export follow the same path: GetSerializer opens the file by serializer type,
 * CreateImporter or CreateExporter picks a reader or writer from the object's id and the format
 * version, Run does the work, and a finally block calls DoFinalize on the serializer. Sheet unique
 * ids are cached per file name in a case-insensitive map that TryAddSheetUniqueId,
 * AddOrUpdateSheetUniqueId and ImportObject share. Object events reach the processor given to
 * RegisterEventProcessor through HandleEvent, and failures in the import and export entry points
 * come back as false plus the exception text instead of being thrown.
 */
using System;
using System.Collections.Concurrent;

namespace Melnotro.Sch.DataModel
{
    /// <summary>
    /// Single-Ton for the SCH data model object tree
    /// </summary>
    public class SchDataModel : RT_SchDataModel.ISchDataModel
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read and then holds
        /// the one shared model object.
        /// </summary>
        private static SchDataModel dataModel;

        /// <summary>
        /// Stays null until RegisterEventProcessor is called; HandleEvent forwards through a
        /// null-conditional call, so events raised before registration are dropped without error.
        /// </summary>
        private RT_SchDataModel.ISchDataModelEventProcessor eventProcessor;

        /// <summary>
        /// The first read creates the object through the private constructor and stores it in
        /// dataModel; every later read finds the field set and returns that same object, so this
        /// property is the only way code outside the class obtains an instance.
        /// </summary>
        public static SchDataModel Instance => dataModel ?? (dataModel = new SchDataModel());

        /// <summary>
        /// Written only by SetHelper and null until then; no member of this class reads it, so it
        /// is held here for other code that reaches it through Instance.
        /// </summary>
        public RT_SchDataModel.ISchDataModelHelper Helper { get; private set; }


        /// <summary>
        /// Maps a sheet file name to the unique id the sheet should carry. OrdinalIgnoreCase makes
        /// "Top.SchDoc" and "top.schdoc" share one entry, and the concurrent dictionary lets the
        /// add, update and lookup calls run from several threads without a separate lock.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> sheetsUniqueIds =
            new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// the SchDataModel class is a single-ton!       
        /// </summary>
        private SchDataModel()
        {
    		}


        /// <summary>
        /// register call back class for the source library process data model event
        /// </summary>
        public void RegisterEventProcessor(
                RT_SchDataModel.ISchDataModelEventProcessor argProcessor)
        {
            // Replaces any earlier processor rather than adding to it, so only the last one
            // registered receives events; passing null stops forwarding.
            eventProcessor = argProcessor;
        }


        /// <summary>
        /// returns the handle to preferences class, for accessing the data model preferences
        /// </summary>
        public RT_SchDataModel.ISchDataPreferences GetPreferences()
        {
            // Holds no state of its own and simply returns what the preferences class exposes
            // through its Instance property.
            return DataModel.Preferences.SchDataPreferences.Instance;
        }
        
        /// <summary>
        /// TryAdd leaves an existing entry untouched, so if the file name, compared without case,
        /// already has an id the new one is ignored; a null file name makes the concurrent
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public void TryAddSheetUniqueId(string fileName, string sheetUniqueId)
        {
            // Last one wins or first one wins - doesn't matter because it should be MEANINGLESS
            sheetsUniqueIds.TryAdd(fileName, sheetUniqueId);
        }

        /// <summary>
        /// Unlike TryAddSheetUniqueId this always overwrites: the update lambda ignores the old
        /// value. Example: with "a.SchDoc" mapped to "ID1", calling this with "ID2" leaves "ID2",
        /// where TryAddSheetUniqueId would have kept "ID1".
        /// </summary>
        public void AddOrUpdateSheetUniqueId(string fileName, string sheetUniqueId)
        {
            sheetsUniqueIds.AddOrUpdate(fileName, sheetUniqueId, (key, oldValue) => sheetUniqueId);
        }

        /// <summary>
        /// create and return an handle for a data model object (sheet, component, etc...)
        /// </summary>
        /// <returns>the created object handle or null if failed</returns>
        public RT_SchDataModel.ISchDataObject CreateDataModelObject(Rt_Schematic.ISch_BasicContainer argOwner, Rt_Schematic.TObjectId argObjectId)
        {
            // Each case builds a new object of the matching class and passes the owner and the
            // requested id through unchanged, so an object keeps the id it was asked for even
            // where several ids share one class. Any id not listed reaches the default branch, so
            // every call yields a new object unless a constructor throws, and such an exception
            // reaches the caller.
            switch (argObjectId)
            {
                // eSheet is the id of the sheet document itself (eDesign names the same value), so
                // it is created by the eDesign case below as a SchDataSheet.
                case Rt_Schematic.TObjectId.ePie:
                    return new DataModel.Objects.SchDataPie(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eArc:
                    return new DataModel.Objects.SchDataArc(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eEllipticalArc:
                    return new DataModel.Objects.SchDataEllipticalArc(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eBlanket:
                    return new DataModel.Objects.SchDataBlanket(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.ePolyline:
                    return new DataModel.Objects.SchDataPolyline(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eEllipse:
                    return new DataModel.Objects.SchDataEllipse(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eBezier:
                    return new DataModel.Objects.SchDataBezier(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.ePolygon:
                    return new DataModel.Objects.SchDataPolygon(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eBus:
                    return new DataModel.Objects.SchDataBus(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSignalHarness:
                    return new DataModel.Objects.SchDataSignalHarness(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eWire:
                    return new DataModel.Objects.SchDataWire(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eConnectionLine:
                    return new DataModel.Objects.SchDataConnectionLine(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eBusEntry:
                    return new DataModel.Objects.SchDataBusEntry(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eLine:
                    return new DataModel.Objects.SchDataLine(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.ePower:
                    return new DataModel.Objects.SchDataPower(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eCrossSheetConnector:
                    return new DataModel.Objects.SchDataCrossSheetConnector(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eNetLabel:
                    return new DataModel.Objects.SchDataNetLabel(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHyperlink:
                    return new DataModel.Objects.SchDataHyperlink(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eLabel:
                    return new DataModel.Objects.SchDataLabel(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSheetFileName:
                    return new DataModel.Objects.SchDataSheetFileName(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSheetName:
                    return new DataModel.Objects.SchDataSheetName(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHarnessType:
                    return new DataModel.Objects.SchDataHarnessConnectorType(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eParameter:
                    return new DataModel.Objects.SchDataParameter(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eDesignator:
                    return new DataModel.Objects.SchDataDesignator(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eJunction:
                    return new DataModel.Objects.SchDataJunction(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSheetTemplate:
                    return new DataModel.Objects.SchDataTemplate(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eError:
                    return new DataModel.Objects.SchDataErrorMarker(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eBuffer:
                    return new DataModel.Objects.SchDataClipBoardContainer(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSymbol:
                    return new DataModel.Objects.SchDataSymbol(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eImplementationList:
                    return new DataModel.Objects.SchDataImplementationList(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eParameterList:
                    return new DataModel.Objects.SchDataParameterList(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eTaskHolder:
                    return new DataModel.Objects.SchDataTaskHolder(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eNoERC:
                    return new DataModel.Objects.SchDataNoERC(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eParameterSet:
                    return new DataModel.Objects.SchDataParameterSet(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eProbe:
                     return new DataModel.Objects.SchDataProbe(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.ePort:
                    return new DataModel.Objects.SchDataPort(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.ePin:
                    return new DataModel.Objects.SchDataPin(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHarnessConnector:
                    return new DataModel.Objects.SchDataHarnessConnector(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eRTFLink:
                    return new DataModel.Objects.SchDataRTFLink(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSheetSymbol:
                    return new DataModel.Objects.SchDataSheetSymbol(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eRectangle:
                    return new DataModel.Objects.SchDataRectangle(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eRoundRectangle:
                    return new DataModel.Objects.SchDataRoundRectangle(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eImage:
                    return new DataModel.Objects.SchDataImage(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eCompileMask:
                    return new DataModel.Objects.SchDataCompileMask(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eTextFrame:
                    return new DataModel.Objects.SchDataTextFrame(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eNote:
                    return new DataModel.Objects.SchDataNote(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHarnessEntry:
                    return new DataModel.Objects.SchDataHarnessEntry(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSheetEntry:
                    return new DataModel.Objects.SchDataSheetEntry(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eRichTextDocument:
                    return new DataModel.Objects.SchDataRichTextDocument(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eComponent:
                    return new DataModel.Objects.SchDataComponent(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eImplementationSource:
                    return new DataModel.Objects.SchDataImplementationMap(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eImplementation:
                    return new DataModel.Objects.SchDataImplementation(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eMapDefiner:
                    return new DataModel.Objects.SchDataMapDefiner(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eCommentThread:
                    return new DataModel.Objects.SchDataCommentThread(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eCommentThreadNote:
                    return new DataModel.Objects.SchDataCommentThreadNote(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eDesign:
                    // eDesign produces the sheet class; this is the id that CreateImporter and
                    // CreateExporter route to the sheet reader and writer, and that ImportObject's
                    // unique-id handling expects.
                    return new DataModel.Objects.SchDataSheet(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eComponentLibrary:
                    // eComponentLibrary produces the library container, the id CreateImporter and
                    // CreateExporter send to the library reader and writer and that
                    // ImportComponent stamps on its serializer.
                    return new DataModel.Objects.SchDataLibrary(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHighLevelCodeSymbol:
                    return new DataModel.Objects.SchDataHighLevelCodeSymbol(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eHighLevelPortBus:
                    return new DataModel.Objects.SchDataSheetEntry(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eOpenBusLink:
                    return new DataModel.Objects.SchDataOpenBusLink(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eOpenBusDesignator:
                    return new DataModel.Objects.SchDataOpenBusDesignator(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eOpenBusPort:
                    return new DataModel.Objects.SchDataOpenBusPort(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eOpenBusPinGroup:
                    return new DataModel.Objects.SchDataOpenBusPinGroup(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eGATEGraphicalObject:
                    return new DataModel.Objects.SchDataGraphicalObject(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eIntegratedCircuitPolygon:
                    // Shares the ordinary polygon class with ePolygon; the passed argObjectId
                    // still tells the two apart.
                    return new DataModel.Objects.SchDataPolygon(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eSignal:
                    return new DataModel.Objects.SchDataNote(argOwner, argObjectId);
                case Rt_Schematic.TObjectId.eIntegratedCircuitGraphicalObject:
                    return new DataModel.Objects.SchDataGraphicalObject(argOwner, argObjectId);
                default:
                    // Unlisted ids get the generic graphical object, the same class used for the
                    // two graphical-object ids above.
                    return new DataModel.Objects.SchDataGraphicalObject(argOwner, argObjectId);
            }
        }


        /// <summary>
        /// return the handle to the data model iterator class
        /// </summary>
        public RT_SchDataModel.ISchDataIterator GetDataIterator()
        {
            // Returns a fresh iterator on each call, so callers never share iteration state
            // through this method.
            return new DataModel.Iterator.SchDataIterator();
        }


        /// <summary>
        /// return the handle to the data model library iterator class
        /// </summary>
        public RT_SchDataModel.ISchDataLibraryIterator GetDataLibraryIterator()
        {
            // Same pattern as GetDataIterator: a new library iterator on each call, with nothing
            // kept here.
            return new DataModel.Iterator.SchDataLibraryIterator();
        }


        /// <summary>
        /// return the data model serializer
        /// </summary>
        public RT_SchDataModel.ISchDataSerializer GetSerializer(
                RT_SchDataModel.TSerializerType argType, string argFileName, int argMode)
        {
            // argMode is passed through unchanged; ImportObject and ImportComponent pass 0 and
            // ExportObject passes 0xff00. Example: eJson yields SchDataSerializerParamJSON for the
            // given file. An unlisted type throws ApplicationException, which the import and
            // export entry points catch, log and turn into a false return.
            switch (argType)
            {
                case RT_SchDataModel.TSerializerType.eBinary:
                    return new DataModel.Serialization.SchDataSerializerBinary(argFileName, argMode);
                case RT_SchDataModel.TSerializerType.eAscii:
                    return new DataModel.Serialization.SchDataSerializerAscii(argFileName, argMode);
                case RT_SchDataModel.TSerializerType.eParameters:
                    return new DataModel.Serialization.SchDataSerializerParam(argFileName, argMode);
                case RT_SchDataModel.TSerializerType.eParametersAscii:
                    return new DataModel.Serialization.SchDataSerializerParamAscii(argFileName, argMode);
                case RT_SchDataModel.TSerializerType.eJson:
                    return new DataModel.Serialization.SchDataSerializerParamJSON(argFileName, argMode);
                default:
                    throw new System.ApplicationException("Unknown serializer type");
            }
        }


        /// <summary>
        /// returns the data model font manager
        /// </summary>
        public RT_SchDataModel.ISchDataFontManager GetFontManager()
        {
            // Returns the font manager class's shared Instance; no state is kept here.
            return DataModel.FontManager.SchDataFontManager.Instance;
        }


        /// <summary>
        /// returns the handle to the specified file format object(0 - format V4, ...)
        /// </summary>
        public RT_SchDataModel.IFileFormat GetFileFormat(RT_SchDataModel.TFileFormatVersion argVersion)
        {
            // Only the two listed versions are supported; each call builds a new format object,
            // and any other version throws with the version name in the message.
            switch (argVersion)
            {
                case RT_SchDataModel.TFileFormatVersion.eSchV4:
                    return new DataModel.FileFormats.FileFormatV4();
                case RT_SchDataModel.TFileFormatVersion.eV5:
                    return new DataModel.FileFormats.FileFormatV5();
                default:
                    throw new System.ApplicationException("File format version " + argVersion.ToString() + " is not supported");
            }
        }


        public bool ImportSheet(object argOwnerObject, string argFileName,
                RT_SchDataModel.TSerializerType argSerializerType, RT_SchDataModel.TFileFormatVersion argVersion,
                RT_SchDataModel.IDataModelEventHandler argEventHandler,
                out string argErrorMessage)
        {
            argErrorMessage = string.Empty;
            return false;
        }

        /// <summary>
        /// create data model object from schematic
        /// </summary>
        public bool ImportObject(RT_SchDataModel.ISchDataObject argObject, string argFileName,
                RT_SchDataModel.TSerializerType argSerializerType, RT_SchDataModel.TFileFormatVersion argVersion,
                RT_SchDataModel.IDataModelEventHandler argEventHandler,
                out string argErrorMessage)
        {
            // The outer try covers serializer creation as well as the import itself, so a bad
            // serializer type, an import failure and an exception from the inner finally all end
            // in the catch below.
            try
            {
                // open the source file
                var serializer = GetSerializer(argSerializerType, argFileName, 0);
                (serializer as DataModel.Serialization.SchDataSerializer)?.SetFileId(argObject.GetObjectID());

                // The inner try/finally makes sure a sheet's import status is moved from
                // eInProgress to eCompleted and the serializer is finalized whether Run succeeds
                // or throws; a thrown exception then continues to the outer catch.
                try
                {
                    (argObject as Objects.SchDataSheet)?.SetImportStatus(Objects.ImportStatus.eInProgress);
                
                    // Captured before the import so the code below can tell whether reading the
                    // file changed the object's unique id.
                    string prevUniqueId = argObject.GetUniqueId();
                    
                    // import the file to the data model
                    var importer = CreateImporter(argObject, argFileName, serializer, argVersion, argEventHandler);
                    // Reads the file through the chosen importer into argObject; nothing after it
                    // runs if it throws.
                    importer.Run();

                    
                    // to let the system know the import completed OK
                    argErrorMessage = string.Empty;
                    
                    // Only sheet objects take part in the unique-id bookkeeping and migration;
                    // library imports go straight to return true.
                    if (argObject is Objects.SchDataSheet sheet)
                    {
                        // Only a sheet with no owner gets FixPropertiesAfterImport; owned sheets
                        // skip that step.
                        if (sheet.GetOwner() == null)
                        {
                            sheet.FixPropertiesAfterImport();
                        }

                        // The id read from the file wins when it differs from the previous one and
                        // is not empty, and then replaces any cached id for this file name.
                        // Example: prevUniqueId "" and loaded "ABC" stores "ABC" under the file
                        // name.
                        if (!prevUniqueId.Equals(argObject.GetUniqueId()) && !string.IsNullOrEmpty(argObject.GetUniqueId()))
                        {
                            // File has been actually loaded so this becomes the canonical unique id for it
                            sheetsUniqueIds[argFileName] = argObject.GetUniqueId();
                        }
                        else if (sheetsUniqueIds.TryGetValue(argFileName, out var uniqueId))
                        {
                            // The file did not provide a new id but an earlier import or an Add
                            // call recorded one for this file name, so the sheet takes that cached
                            // id; importing the same file twice thus yields the same id.
                            argObject.SetUniqueId(uniqueId);
                        }
                        else
                        {
                            // Neither the file nor the cache has an id, so a fresh one is
                            // generated and cached straight after, so the next import of this file
                            // name reuses it instead of generating another.
                            argObject.SetUniqueId(sheet.GenerateUniqueId());
                            sheetsUniqueIds[argFileName] = argObject.GetUniqueId();
                        }

                        // Runs last, after properties have been fixed and the unique id settled,
                        // and only for sheets.
                        SchSheetModelMigration.Fix(sheet);
                    }

                    // The finally block still runs before the caller sees true, so the status and
                    // serializer cleanup happen on success too.
                    return true;
                }
                finally
                {
                    (argObject as Objects.SchDataSheet)?.SetImportStatus(Objects.ImportStatus.eCompleted);
                    // Always runs, releasing the serializer after either outcome of the import.
                    serializer?.DoFinalize();
                }
            }
            catch (Exception ex)
            {
                // Logs the inputs first and then the exception, so the log shows which file,
                // object id, serializer type and version failed.
                Logger.Error(
                    @"SchDataModel.ImportObject, FileName:{0}, ObjectId:{1}, SerializeType:{2}, FormatVersion:{3}",
                    argFileName, argObject.GetObjectID().ToString(), argSerializerType.ToString(),
                    argVersion.ToString());
                Logger.Error(ex);                
                // The whole exception text, stack trace included, goes back to the caller as the
                // error message alongside false.
                argErrorMessage = ex.ToString();
                return false;
            }
        }


        /// <summary>
        /// export data model object to sheet
        /// </summary>
        public bool ExportObject(RT_SchDataModel.ISchDataObject argObject, string argFileName,
                RT_SchDataModel.TSerializerType argSerializerType, RT_SchDataModel.TFileFormatVersion argVersion,
                RT_SchDataModel.IDataModelEventHandler argEventHandler,
                out string argErrorMessage)
        {
            try
            {
                // The object count is logged only when argObject is a container; for any other
                // object the count argument is null.
                Logger.Info(@"Export Object {0} (objects:{1})", argFileName, (argObject as RT_SchDataModel.ISchDataContainer)?.Count());

                // Uses mode 0xff00 where the import paths use 0; the value is passed to the
                // serializer's constructor unchanged.
                var serializer = GetSerializer(argSerializerType, argFileName, 0xff00);
                (serializer as DataModel.Serialization.SchDataSerializer)?.SetFileId(argObject.GetObjectID());

                // As in ImportObject, the inner try/finally makes sure the serializer is finalized
                // whether writing succeeds or fails.
                try
                {
                    // CreateExporter picks the writer from the object's id and the version and
                    // throws for any other id or version.
                    var exporter = CreateExporter(argObject, argFileName, serializer, argVersion, argEventHandler);
                    exporter.Run();

                    // Flush comes after Run and before DoFinalize in the finally block; if Flush
                    // throws, the serializer is still finalized and the caller gets false.
                    serializer.Flush();

                    argErrorMessage = string.Empty;
                    return true;
                }
                finally
                {
                    // Runs after a successful return and after any failure alike, so the output
                    // file is always handed back to the serializer for cleanup.
                    serializer?.DoFinalize();
                }
            }
            catch (Exception ex)
            {
                // Same logging pattern as ImportObject: the parameters first, then the exception.
                Logger.Error(
                    @"SchDataModel.ExportObject FileName:{0}, ObjectId:{1}, SerializeType:{2}, FormatVersion:{3}",
                    argFileName, argObject.GetObjectID().ToString(), argSerializerType.ToString(),
                    argVersion.ToString());
                Logger.Error(ex);                
                // The full exception text goes back to the caller; nothing written before the
                // failure is removed here.
                argErrorMessage = ex.ToString();
                return false;
            }
        }


        /// <summary>
        /// Import the specified library file, component by component,
        /// and extract only component's support info: information used by the UI
        /// </summary>
        public Rt_Schematic.ILibCompInfoReader GetComponentInfoReader(
                        string argLibraryFilePath, int argMultiPartNamingMethod)
        {
            // Builds the reader directly with no serializer, logging or try/catch, so any
            // exception from its constructor reaches the caller.
            return new DataModel.ImportExport.SchDataImporterComponentInfo(
                            argLibraryFilePath, argMultiPartNamingMethod);
        }

        /// <summary>
        /// Import the specified library file, component by component,
        /// and extract only component's full info: information used
        /// to write a component with this info to a schematic sheet
        /// </summary>
        public Rt_Schematic.ILibCompFullInfoReader GetComponentFullInfoReader(
                        string argLibraryFilePath, int argMultiPartNamingMethod)
        {
            // Same as GetComponentInfoReader but for the full-info reader; constructor exceptions
            // are not caught here either.
            return new DataModel.ImportExport.SchDataImporterComponentFullInfo(
                            argLibraryFilePath, argMultiPartNamingMethod);
        }


        /// <summary>
        /// Import from the component library file (.Lib), text file,
        /// imported as a whole tree: a container with components
        /// </summary>
        public bool ImportComponent(string argLibraryFilePath, string argLibraryReference,
                RT_SchDataModel.TSerializerType argSerializerType, RT_SchDataModel.TFileFormatVersion argVersion,
                RT_SchDataModel.IDataModelEventHandler argEventHandler,
                out RT_SchDataModel.ISchDataComponent argComponent,
                out string argErrorMessage)
        {
            // Both out values are set first so that every failure path leaves argComponent null
            // and argErrorMessage holding either empty or the exception text.
            argComponent = null;
            argErrorMessage = string.Empty;

            try
            {
                // The serializer's file id is set to eComponentLibrary since no data object exists
                // yet to supply one.
                var serializer = GetSerializer(argSerializerType, argLibraryFilePath, 0);
                (serializer as DataModel.Serialization.SchDataSerializer)?.SetFileId(Rt_Schematic.TObjectId.eComponentLibrary);

                try
                {
                    // Both importers are built with a null library object and return the single
                    // component selected by argLibraryReference. An unsupported version throws
                    // inside the inner try, so the serializer is still finalized before the outer
                    // catch returns false.
                    switch (argVersion)
                    {
                        case RT_SchDataModel.TFileFormatVersion.eSchV4:
                            var importerV4 = new DataModel.ImportExport.SchDataImporterLibraryV4(
                                                null, argLibraryFilePath, serializer, argEventHandler);
                            argComponent = importerV4.Run(argLibraryReference);
                            // Returns true whenever Run finishes without throwing; the returned
                            // component is not checked, so a null result still counts as success.
                            return true;
                        case RT_SchDataModel.TFileFormatVersion.eV5:
                            var importerV5 = new DataModel.ImportExport.SchDataImporterLibraryV5(
                                                null, argLibraryFilePath, serializer, argEventHandler);
                            argComponent = importerV5.Run(argLibraryReference);
                            // The V5 path mirrors the V4 one, differing only in the importer
                            // class.
                            return true;
                        default:
                            throw new ApplicationException("Component importer version " +
                                                            argVersion.ToString() + " is not supported");
                    }
                }
                finally
                {
                    // Runs on every exit, including the return statements inside the switch.
                    serializer?.DoFinalize();
                }
            }
            catch (Exception ex)
            {
                // Logs the library path, reference, serializer type and version, then the
                // exception itself.
                Logger.Error(
                    @"SchDataModel.ImportComponentLibraryFilePath:{0}, LibraryReference:{1}, SerializeType:{2}, FormatVersion:{3}",
                    argLibraryFilePath, argLibraryReference, argSerializerType.ToString(), argVersion.ToString());
                Logger.Error(ex);
                argErrorMessage = ex.ToString();
                // A failure leaves argComponent null, since the assignment from Run never
                // completed.
                return false;
            }
        }


        /// <summary>
        /// Stores the helper for later reads through the Helper property; a later call replaces an
        /// earlier one.
        /// </summary>
        public void SetHelper(RT_SchDataModel.ISchDataModelHelper argHelper)
        {
            // Nothing checks argHelper here, so null is stored as given.
            this.Helper = argHelper;
        }


        /// <summary>
        /// process event
        /// </summary>
        /// <param name="dataObject">the data object that initiated the event</param>
        /// <param name="code">an event code indicating the type of event</param>
        /// <param name="eventForHandling">an ISchDataEvent relevant to the specified code, containing event data</param>
        internal void HandleEvent(RT_SchDataModel.ISchDataObject dataObject, int code,
                                  DataModel.Events.SchDataEvent eventForHandling)
        {
            // get the object owner: sheet or component
            // it will be null is object is a temporary property,
            // in this case skip the event even if dataObject is not  null
            if (dataObject == null)
            {
                // A null object means there is no source to find an owner for, so nothing is
                // forwarded.
                return;
            }

            // Events are reported against the owner, a sheet or component, rather than the object
            // that raised them.
            var objOwner = dataObject.GetOwner();

            // Objects with no owner never reach the processor, even when one is registered.
            if (objOwner != null)
            {
                // Passes the code and event data through unchanged; without a registered processor
                // the call does nothing.
                eventProcessor?.HandleObjEvent(objOwner, code, eventForHandling);
            }
        }


        /// <summary>
        /// create the data model importer, either for sheet or library
        /// </summary>
        /// <param name="obj">the data model object C-type SchDataObject</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateImporter(
                RT_SchDataModel.ISchDataObject obj, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // The ArgumentNullException thrown here is caught by ImportObject and reported as a
            // false return with its text.
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }

            // Only sheet and library ids have importers; any other id throws, which ImportObject
            // turns into false.
            switch (obj.GetObjectID())
            {
                case Rt_Schematic.TObjectId.eDesign:
                    // The object is cast with as, so the sheet importer receives whatever the
                    // ISchDataSheet cast yields.
                    return CreateSheetImporter((obj as RT_SchDataModel.ISchDataSheet), fileName,
                                               serializer, version, eventHandler);
                case Rt_Schematic.TObjectId.eComponentLibrary:
                    // Library objects go to the library importer chosen by version alone.
                    return CreateLibraryImporter((obj as RT_SchDataModel.ISchDataLibrary), fileName,
                                                 serializer, version, eventHandler);
                default:
                    throw new System.ApplicationException("Importer for object type " +
                                                        obj.GetObjectID().ToString() + " is not supported");
            }
        }


        /// <summary>
        /// create the data model sheet importer, either for binary or ascii
        /// </summary>
        /// <param name="sheet">the data model sheet object (SchSheet C-type data structure)</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateSheetImporter(
                RT_SchDataModel.ISchDataSheet sheet, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // For V4 the importer also depends on the serializer's reported type, while V5 uses
            // one importer whatever the serializer. Example: V4 with an eJson serializer throws
            // "Serializer type eJson is not supported".
            switch (version)
            {
                case RT_SchDataModel.TFileFormatVersion.eSchV4:
                    // Asks the serializer itself for its type rather than using the type requested
                    // by ImportObject.
                    switch (serializer.GetSerializerType())
                    {
                        case RT_SchDataModel.TSerializerType.eAscii:
                            return new DataModel.ImportExport.SchDataImporterSheetV4Ascii(
                                                    sheet, fileName, serializer, eventHandler);
                        case RT_SchDataModel.TSerializerType.eBinary:
                            return new DataModel.ImportExport.SchDataImporterSheetV4Binary(
                                                    sheet, fileName, serializer, eventHandler);
                        default:
                            throw new System.ApplicationException("Serializer type " +
                                                     serializer.GetSerializerType().ToString() + " is not supported");
                    }
                case RT_SchDataModel.TFileFormatVersion.eV5:
                    // The single V5 sheet importer works with any serializer type.
                    return new DataModel.ImportExport.SchDataImporterSheetV5(sheet, fileName, serializer, eventHandler);
                default:
                    throw new System.ApplicationException("File sheet importer version " +
                                                           version.ToString() + " is not supported");
            }
        }


        /// <summary>
        /// create the data model library importer, either for binary or ascii
        /// </summary>
        /// <param name="library">the data model library object</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateLibraryImporter(
                RT_SchDataModel.ISchDataLibrary library, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // The library importer depends only on the version; the serializer type is not
            // consulted.
            switch (version)
            {
                case RT_SchDataModel.TFileFormatVersion.eSchV4:
                    return new DataModel.ImportExport.SchDataImporterLibraryV4(
                                                library, fileName, serializer, eventHandler);
                case RT_SchDataModel.TFileFormatVersion.eV5:
                    return new DataModel.ImportExport.SchDataImporterLibraryV5(
                                                library, fileName, serializer, eventHandler);
                default:
                    throw new System.ApplicationException("File library importer version " +
                                                           version.ToString() + " is not supported");
            }
        }


        /// <summary>
        /// create the data model exporter, either for sheet or library
        /// </summary>
        /// <param name="obj">the data model object C-type SchDataObject</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateExporter(
                RT_SchDataModel.ISchDataObject obj, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // As with CreateImporter, ExportObject catches this exception and returns false with
            // its text.
            if (obj == null)
            {
                throw new System.ArgumentNullException("obj");
            }

            // Mirrors CreateImporter: only sheet and library ids have writers, and any other id
            // throws.
            switch (obj.GetObjectID())
            {
                case Rt_Schematic.TObjectId.eDesign:
                    return CreateSheetExporter((obj as RT_SchDataModel.ISchDataSheet), fileName, serializer, version, eventHandler);
                case Rt_Schematic.TObjectId.eComponentLibrary:
                    return CreateLibraryExporter((obj as RT_SchDataModel.ISchDataLibrary), fileName, serializer, version, eventHandler);
                default:
                    throw new System.ApplicationException("Exporter for object type " +
                                                           obj.GetObjectID().ToString() + " is not supported");
            }
        }


        /// <summary>
        /// create the data model sheet exporter, either for binary or ascii
        /// </summary>
        /// <param name="sheet">the data model sheet object (SchSheet C-type data structure)</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateSheetExporter(
                RT_SchDataModel.ISchDataSheet sheet, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // Unlike CreateSheetImporter, the V4 sheet writer is not split by serializer type; one
            // class serves every serializer.
            switch (version)
            {
                case RT_SchDataModel.TFileFormatVersion.eSchV4:
                    return new DataModel.ImportExport.SchDataExporterSheetV4(sheet, fileName, serializer, eventHandler);
                case RT_SchDataModel.TFileFormatVersion.eV5:
                    return new DataModel.ImportExport.SchDataExporterSheetV5(sheet, fileName, serializer, eventHandler);
                default:
                    throw new System.ApplicationException("File sheet exporter version " +
                                                           version.ToString() + " is not supported");
            }
        }


        /// <summary>
        /// create the data model library exporter, either for binary or ascii
        /// </summary>
        /// <param name="library">the data model library object</param>
        /// <param name="fileName">the file path to import</param>
        /// <param name="serializer">an interface to serializer(binary/ascii...)</param>
        /// <param name="version">the file format version (0=V4)</param>
        private DataModel.ImportExport.SchDataImporterExporterBase CreateLibraryExporter(
                RT_SchDataModel.ISchDataLibrary library, string fileName, RT_SchDataModel.ISchDataSerializer serializer,
                RT_SchDataModel.TFileFormatVersion version,
                RT_SchDataModel.IDataModelEventHandler eventHandler)
        {
            // Chooses the library writer by version only, with the same failure rule for
            // unsupported versions as the other factories.
            switch (version)
            {
                case RT_SchDataModel.TFileFormatVersion.eSchV4:
                    return new DataModel.ImportExport.SchDataExporterLibraryV4(
                                                library, fileName, serializer, eventHandler);
                case RT_SchDataModel.TFileFormatVersion.eV5:
                    return new DataModel.ImportExport.SchDataExporterLibraryV5(
                                                library, fileName, serializer, eventHandler);
                default:
                    throw new System.ApplicationException("File library exporter version " +
                                                           version.ToString() + " is not supported");
            }
        }

        /// <summary>
        /// One static NLog logger named after this class, used for the export info line and the
        /// error entries in the catch blocks.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
