/*
 * Serializes and deserializes schematic data objects by routing each call to a per-type hook
 * chosen from the object's id, with a pair of events sent to the data-model singleton around the
 * work. ExportToFile and ImportFromFile drop null arguments, send an opening code, dispatch
 * through a switch on GetObjectID to the matching abstract Export or Import method, and send a
 * closing code from a finally block. A concrete subclass supplies every per-type hook and the
 * format version. The event object is a per-thread field that is created once and then reused with
 * Update on each later event on that thread.
 */
using Melnotro.Sch.DataModel.Events;
using RT_SchDataModel;
using System;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.FileFormats
{
    /// <summary>
    /// Base for one file format: a subclass must override every Export/Import pair and GetVersion,
    /// even for object types it never writes, because all of them are abstract; the public entry
    /// points and the dispatch switches are not virtual, so subclasses change behaviour only
    /// through those hooks and their own calls to ThrowEvent.
    /// </summary>
    public abstract class FileFormatBase : IFileFormat
    {
        /// <summary>
        /// Each thread has its own copy, which starts as null on that thread, so events raised on
        /// different threads never share an instance; on one thread the same instance is handed to
        /// every event, so a handler that keeps a reference to it is holding an object that later
        /// events on that thread will pass to Update again.
        /// </summary>
        [ThreadStatic]
        private static SchDataImportExportEvent schEvent;

        #region IFileFormat Interface Implementation
        /// <summary>
        /// Writes one object through the serializer: after the null guard, code 1 is raised, the
        /// type-specific exporter runs, and code 2 is raised in finally, so the opening and closing
        /// codes stay paired even when the exporter throws.
        /// </summary>
        public void ExportToFile(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // A null serializer or object returns quietly with no event and no exception, so
            // callers cannot tell a skipped export from one that finished.
            if (argSerializer == null || argObject == null)
                return;

            // This call sits outside the try; if raising code 1 throws, the export never starts
            // and code 2 is not raised either.
            ThrowEvent(argObject, 1);
            try
            {
                // Any exception from here, including the unsupported-type ApplicationException,
                // travels on to the caller after the finally block has run.
                ExportToFileByObjectId(argSerializer, argObject);
            }
            finally
            {
                // Runs on success and on failure alike; if this event itself throws while an
                // export exception is in flight, the language lets the new exception replace the
                // original one.
                ThrowEvent(argObject, 2);
            }
        }

        /// <summary>
        /// Mirrors ExportToFile for reading: code 3 is raised before the type-specific importer and
        /// code 4 afterwards in finally, so a handler can bracket the load even when it fails
        /// partway through.
        /// </summary>
        public void ImportFromFile(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // Returns with no event and no error when either argument is null, the same as on
            // export.
            if (argSerializer == null || argObject == null)
                return;

            // Raised before the try, so a failure here skips both the import and code 4.
            ThrowEvent(argObject, 3);
            try
            {
                // The importer fills argObject from the serializer; the switch picks it from the
                // id that argObject already reports, so the object must already have its concrete
                // type before import begins.
                ImportFromFileByObjectId(argSerializer, argObject);
            }
            finally
            {
                // Code 4 follows every import that got past code 3, whether it completed or threw.
                ThrowEvent(argObject, 4);
            }
        }
        #endregion IFileFormat Interface Implementation

        #region Abstract Methods
        /// <summary>
        /// Read afresh on every ThrowEvent call, so each export or import asks for it twice; the
        /// value is handed to the per-thread event for the handler to see.
        /// </summary>
        protected abstract TFileFormatVersion GetVersion();

        /// <summary>
        /// Each per-type hook receives the serializer and object exactly as the public entry point
        /// got them, already checked for null; it is reached only when GetObjectID returns the
        /// matching TObjectId case.
        /// </summary>
        protected abstract void ExportArc(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportArc(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportEllipticalArc(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPie(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPie(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportEllipse(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportErrorMarker(ISchDataSerializer argSerializer, ISchDataObject argObject);

        /// <summary>
        /// Reached from the TObjectId.eClipboard case; the hook's spelling differs from the enum
        /// member, which matters when searching for the pairing.
        /// </summary>
        protected abstract void ExportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportClipBoard(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPin(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPin(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPort(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPort(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportJunction(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportLabel(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHyperlink(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportNetLabel(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSheetFileName(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSheetName(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPolygon(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPolyline(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportBezier(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportWire(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportWire(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportBus(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportBus(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportParameter(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportDesignator(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportPower(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportPower(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportCrossSheetConnector(ISchDataSerializer argSerializer, ISchDataObject argObject);

        /// <summary>
        /// Reached from TObjectId.eNoErc; the casing of the hook name differs from the enum member.
        /// </summary>
        protected abstract void ExportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportNoERC(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportRoundRectangle(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportImage(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportImage(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportLine(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportLine(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportBusEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportTaskHolder(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportTextFrame(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSheetEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);
        /// <summary>
        /// This pair sits directly after the sheet-entry pair and, like it, is reached only through
        /// its own TObjectId case.
        /// </summary>
        protected abstract void ExportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHarnessEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportProbe(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSheetSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHighLevelCodeEntry(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHighLevelCodeSymbol(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHarnessConnectorType(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportHarnessConnector(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportRTFLink(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportCompileMask(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportNote(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportNote(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportMapDefiner(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportImplementationMap(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportImplementation(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportImplementationList(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportParameterList(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSignalHarness(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportParameterSet(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportTemplate(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportBlanket(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportRichTextDocument(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportComponent(ISchDataSerializer argSerializer, ISchDataObject argObject);

        protected abstract void ExportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportLibrary(ISchDataSerializer argSerializer, ISchDataObject argObject);

        /// <summary>
        /// Last pair in the dispatch order; the switch tests cases by value, so the order of
        /// declarations and cases changes nothing about which hook runs.
        /// </summary>
        protected abstract void ExportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject);
        protected abstract void ImportSheet(ISchDataSerializer argSerializer, ISchDataObject argObject);

        #endregion Abstract Methods

        #region Protected Methods
        /// <summary>
        /// Returns the current thread's event, building it on that thread's first call and
        /// afterwards passing the new version to Update on the same instance, so no new allocation
        /// follows the first one per thread.
        /// </summary>
        private static SchDataImportExportEvent GetEvent(TFileFormatVersion version)
        {
            // Null only on a thread's first call, because nothing in this class ever clears the
            // field.
            if (schEvent == null)
                schEvent = new SchDataImportExportEvent(version);
            else
                schEvent.Update(version);

            // The returned instance is shared by every later event on this thread, so its state
            // reflects the version given at the most recent call.
            return schEvent;
        }

        /// <summary>
        /// Despite its name it raises no exception itself: it fetches the per-thread event for the
        /// current version and hands the object, the code and that event to the singleton. It is
        /// protected, so subclasses can send their own codes through the same path.
        /// </summary>
        protected void ThrowEvent(ISchDataObject argObject, int code)
        {
            // GetVersion is a virtual call into the subclass; if it throws, nothing reaches the
            // singleton for this code.
            var evt = GetEvent(GetVersion());
            // Goes through SchDataModel.Instance on every call, so all formats on all threads
            // report to that one handler.
            SchDataModel.Instance.HandleEvent(argObject, code, evt);
        }
        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Maps the object's id to its export hook. Every abstract Export method has exactly one
        /// case, and any other id falls to the default and throws, so a new TObjectId value needs a
        /// case here and an abstract hook before it can be written.
        /// </summary>
        private void ExportToFileByObjectId(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // The id comes from the object itself, so the hook chosen depends on the object's
            // reported type and not on the static type of the reference.
            switch (argObject.GetObjectID())
            {
                case TObjectId.eArc: ExportArc(argSerializer, argObject); break;
                case TObjectId.eEllipticalArc: ExportEllipticalArc(argSerializer, argObject); break;
                case TObjectId.ePie: ExportPie(argSerializer, argObject); break;
                case TObjectId.eEllipse: ExportEllipse(argSerializer, argObject); break;
                case TObjectId.eErrorMarker: ExportErrorMarker(argSerializer, argObject); break;
                // The enum member eClipboard is sent to ExportClipBoard; the names differ only in
                // casing.
                case TObjectId.eClipboard: ExportClipBoard(argSerializer, argObject); break;
                case TObjectId.ePin: ExportPin(argSerializer, argObject); break;
                case TObjectId.ePort: ExportPort(argSerializer, argObject); break;
                case TObjectId.eJunction: ExportJunction(argSerializer, argObject); break;
                case TObjectId.eLabel: ExportLabel(argSerializer, argObject); break;
                case TObjectId.eHyperlink: ExportHyperlink(argSerializer, argObject); break;
                case TObjectId.eNetLabel: ExportNetLabel(argSerializer, argObject); break;
                case TObjectId.eSheetFileName: ExportSheetFileName(argSerializer, argObject); break;
                case TObjectId.eSheetName: ExportSheetName(argSerializer, argObject); break;
                case TObjectId.ePolygon: ExportPolygon(argSerializer, argObject); break;
                case TObjectId.ePolyline: ExportPolyline(argSerializer, argObject); break;
                case TObjectId.eBezier: ExportBezier(argSerializer, argObject); break;
                case TObjectId.eWire: ExportWire(argSerializer, argObject); break;
                case TObjectId.eBus: ExportBus(argSerializer, argObject); break;
                case TObjectId.eParameter: ExportParameter(argSerializer, argObject); break;
                case TObjectId.eDesignator: ExportDesignator(argSerializer, argObject); break;
                case TObjectId.ePower: ExportPower(argSerializer, argObject); break;
                case TObjectId.eCrossSheetConnector: ExportCrossSheetConnector(argSerializer, argObject); break;
                // The enum member eNoErc is sent to ExportNoERC.
                case TObjectId.eNoErc: ExportNoERC(argSerializer, argObject); break;
                case TObjectId.eRectangle: ExportRectangle(argSerializer, argObject); break;
                case TObjectId.eRoundRectangle: ExportRoundRectangle(argSerializer, argObject); break;
                case TObjectId.eImage: ExportImage(argSerializer, argObject); break;
                case TObjectId.eLine: ExportLine(argSerializer, argObject); break;
                case TObjectId.eBusEntry: ExportBusEntry(argSerializer, argObject); break;
                case TObjectId.eTaskHolder: ExportTaskHolder(argSerializer, argObject); break;
                case TObjectId.eTextFrame: ExportTextFrame(argSerializer, argObject); break;
                case TObjectId.eSheetEntry: ExportSheetEntry(argSerializer, argObject); break;
                case TObjectId.eHarnessEntry: ExportHarnessEntry(argSerializer, argObject); break;
                case TObjectId.eSymbol: ExportSymbol(argSerializer, argObject); break;
                case TObjectId.eProbe: ExportProbe(argSerializer, argObject); break;
                case TObjectId.eSheetSymbol: ExportSheetSymbol(argSerializer, argObject); break;
                case TObjectId.eHighLevelCodeEntry: ExportHighLevelCodeEntry(argSerializer, argObject); break;
                case TObjectId.eHighLevelCodeSymbol: ExportHighLevelCodeSymbol(argSerializer, argObject); break;
                case TObjectId.eHarnessConnectorType: ExportHarnessConnectorType(argSerializer, argObject); break;
                case TObjectId.eHarnessConnector: ExportHarnessConnector(argSerializer, argObject); break;
                case TObjectId.eRTFLink: ExportRTFLink(argSerializer, argObject); break;
                case TObjectId.eCompileMask: ExportCompileMask(argSerializer, argObject); break;
                case TObjectId.eNote: ExportNote(argSerializer, argObject); break;
                case TObjectId.eMapDefiner: ExportMapDefiner(argSerializer, argObject); break;
                case TObjectId.eImplementationMap: ExportImplementationMap(argSerializer, argObject); break;
                case TObjectId.eImplementation: ExportImplementation(argSerializer, argObject); break;
                case TObjectId.eImplementationList: ExportImplementationList(argSerializer, argObject); break;
                case TObjectId.eParameterList: ExportParameterList(argSerializer, argObject); break;
                case TObjectId.eSignalHarness: ExportSignalHarness(argSerializer, argObject); break;
                case TObjectId.eParameterSet: ExportParameterSet(argSerializer, argObject); break;
                case TObjectId.eTemplate: ExportTemplate(argSerializer, argObject); break;
                case TObjectId.eBlanket: ExportBlanket(argSerializer, argObject); break;
                case TObjectId.eRichTextDocument: ExportRichTextDocument(argSerializer, argObject); break;
                case TObjectId.eComponent: ExportComponent(argSerializer, argObject); break;
                case TObjectId.eLibrary: ExportLibrary(argSerializer, argObject); break;
                case TObjectId.eSheet: ExportSheet(argSerializer, argObject); break;
                // Thrown inside ExportToFile's try block, so code 2 is still raised before the
                // caller sees it; GetObjectID is called a second time here only to build the
                // message.
                default: throw new ApplicationException($"Export of object type {argObject.GetObjectID()} is not supported");
            }
        }

        /// <summary>
        /// Maps the object's id to its import hook with the same set of cases as the export switch.
        /// An id outside that set throws instead of leaving the object partly filled.
        /// </summary>
        private void ImportFromFileByObjectId(ISchDataSerializer argSerializer, ISchDataObject argObject)
        {
            // The object must already report its id before anything is read, so the caller has to
            // create an object of the right kind first and pass it in.
            switch (argObject.GetObjectID())
            {
                case TObjectId.eArc: ImportArc(argSerializer, argObject); break;
                case TObjectId.eEllipticalArc: ImportEllipticalArc(argSerializer, argObject); break;
                case TObjectId.ePie: ImportPie(argSerializer, argObject); break;
                case TObjectId.eEllipse: ImportEllipse(argSerializer, argObject); break;
                case TObjectId.eErrorMarker: ImportErrorMarker(argSerializer, argObject); break;
                // eClipboard goes to ImportClipBoard, mirroring the export mapping.
                case TObjectId.eClipboard: ImportClipBoard(argSerializer, argObject); break;
                case TObjectId.ePin: ImportPin(argSerializer, argObject); break;
                case TObjectId.ePort: ImportPort(argSerializer, argObject); break;
                case TObjectId.eJunction: ImportJunction(argSerializer, argObject); break;
                case TObjectId.eLabel: ImportLabel(argSerializer, argObject); break;
                case TObjectId.eHyperlink: ImportHyperlink(argSerializer, argObject); break;
                case TObjectId.eNetLabel: ImportNetLabel(argSerializer, argObject); break;
                case TObjectId.eSheetFileName: ImportSheetFileName(argSerializer, argObject); break;
                case TObjectId.eSheetName: ImportSheetName(argSerializer, argObject); break;
                case TObjectId.ePolygon: ImportPolygon(argSerializer, argObject); break;
                case TObjectId.ePolyline: ImportPolyline(argSerializer, argObject); break;
                case TObjectId.eBezier: ImportBezier(argSerializer, argObject); break;
                case TObjectId.eWire: ImportWire(argSerializer, argObject); break;
                case TObjectId.eBus: ImportBus(argSerializer, argObject); break;
                case TObjectId.eParameter: ImportParameter(argSerializer, argObject); break;
                case TObjectId.eDesignator: ImportDesignator(argSerializer, argObject); break;
                case TObjectId.ePower: ImportPower(argSerializer, argObject); break;
                case TObjectId.eCrossSheetConnector: ImportCrossSheetConnector(argSerializer, argObject); break;
                // eNoErc goes to ImportNoERC.
                case TObjectId.eNoErc: ImportNoERC(argSerializer, argObject); break;
                case TObjectId.eRectangle: ImportRectangle(argSerializer, argObject); break;
                case TObjectId.eRoundRectangle: ImportRoundRectangle(argSerializer, argObject); break;
                case TObjectId.eImage: ImportImage(argSerializer, argObject); break;
                case TObjectId.eLine: ImportLine(argSerializer, argObject); break;
                case TObjectId.eBusEntry: ImportBusEntry(argSerializer, argObject); break;
                case TObjectId.eTaskHolder: ImportTaskHolder(argSerializer, argObject); break;
                case TObjectId.eTextFrame: ImportTextFrame(argSerializer, argObject); break;
                case TObjectId.eSheetEntry: ImportSheetEntry(argSerializer, argObject); break;
                case TObjectId.eHarnessEntry: ImportHarnessEntry(argSerializer, argObject); break;
                case TObjectId.eSymbol: ImportSymbol(argSerializer, argObject); break;
                case TObjectId.eProbe: ImportProbe(argSerializer, argObject); break;
                case TObjectId.eSheetSymbol: ImportSheetSymbol(argSerializer, argObject); break;
                case TObjectId.eHighLevelCodeEntry: ImportHighLevelCodeEntry(argSerializer, argObject); break;
                case TObjectId.eHighLevelCodeSymbol: ImportHighLevelCodeSymbol(argSerializer, argObject); break;
                case TObjectId.eHarnessConnectorType: ImportHarnessConnectorType(argSerializer, argObject); break;
                case TObjectId.eHarnessConnector: ImportHarnessConnector(argSerializer, argObject); break;
                case TObjectId.eRTFLink: ImportRTFLink(argSerializer, argObject); break;
                case TObjectId.eCompileMask: ImportCompileMask(argSerializer, argObject); break;
                case TObjectId.eNote: ImportNote(argSerializer, argObject); break;
                case TObjectId.eMapDefiner: ImportMapDefiner(argSerializer, argObject); break;
                case TObjectId.eImplementationMap: ImportImplementationMap(argSerializer, argObject); break;
                case TObjectId.eImplementation: ImportImplementation(argSerializer, argObject); break;
                case TObjectId.eImplementationList: ImportImplementationList(argSerializer, argObject); break;
                case TObjectId.eParameterList: ImportParameterList(argSerializer, argObject); break;
                case TObjectId.eSignalHarness: ImportSignalHarness(argSerializer, argObject); break;
                case TObjectId.eParameterSet: ImportParameterSet(argSerializer, argObject); break;
                case TObjectId.eTemplate: ImportTemplate(argSerializer, argObject); break;
                case TObjectId.eBlanket: ImportBlanket(argSerializer, argObject); break;
                case TObjectId.eRichTextDocument: ImportRichTextDocument(argSerializer, argObject); break;
                case TObjectId.eComponent: ImportComponent(argSerializer, argObject); break;
                case TObjectId.eLibrary: ImportLibrary(argSerializer, argObject); break;
                case TObjectId.eSheet: ImportSheet(argSerializer, argObject); break;
                // Thrown within ImportFromFile's try, so code 4 is still raised; the serializer
                // has not been touched by this class at that point, since no hook ran.
                default: throw new ApplicationException($"Import of object type {argObject.GetObjectID()} is not supported");
            }
        }
        #endregion Private Methods
    }
}
