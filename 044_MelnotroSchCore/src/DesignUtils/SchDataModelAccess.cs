/*
 * Static helpers that read and write schematic documents and libraries, and load one component
 * from a library, by passing a path, serializer type and format version to a data model singleton
 * and returning its success flag. Sheet import goes through SchDataModel2, while library import,
 * both exports and component import go through SchDataModel. Each read and write call passes a
 * fresh SchDocumentEmptyLoadEventHandler, but ImportComponent passes null. Out values from the
 * singleton that callers here don't need are discarded with `out _`.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.ImportExport.EventHandlers;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Interfaces.RT_SchDataModel;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.Core.DesignUtils
{
    public static class SchDataModelAccess
    {
        /// <summary>
        /// Gets a list of possible formats to use when importing a schematic document.
        /// </summary>
        public static IEnumerable<Tuple<TSerializerType, TFileFormatVersion>> GetSchDocPossibleFormats()
        {
            // The enumeration yields all ten pairs lazily: all five version 5 formats first, then
            // the same five serializers again, in the same order, for version 4.
            yield return Tuple.Create(TSerializerType.uBinary, TFileFormatVersion.eVersion5);
            yield return Tuple.Create(TSerializerType.uXML, TFileFormatVersion.eVersion5);
            yield return Tuple.Create(TSerializerType.uJSON, TFileFormatVersion.eVersion5);
            yield return Tuple.Create(TSerializerType.AOJSONB, TFileFormatVersion.eVersion5);
            yield return Tuple.Create(TSerializerType.AOXML, TFileFormatVersion.eVersion5);

            yield return Tuple.Create(TSerializerType.uBinary, TFileFormatVersion.eVersion4);
            yield return Tuple.Create(TSerializerType.uXML, TFileFormatVersion.eVersion4);
            yield return Tuple.Create(TSerializerType.uJSON, TFileFormatVersion.eVersion4);
            yield return Tuple.Create(TSerializerType.AOJSONB, TFileFormatVersion.eVersion4);
            yield return Tuple.Create(TSerializerType.AOXML, TFileFormatVersion.eVersion4);
        }

        /// <summary>
        /// The <param name="useCachedSheetIfPossible"> flag is a quick way of avoiding model consistency issues. If you plan to use this,
        /// make sure sufficient testing is done.</param>
        public static bool ReadSchDoc(string schematicFilePath, out SchDataSheet dataSheet, TSerializerType argSerializerType, TFileFormatVersion argVersion, bool useCachedSheetIfPossible, IUniqueIdGenerator uniqueIdGenerator, out IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappingInfos, CancellationToken? cancellationToken = null)
        {
            // Unlike the other helpers, this goes through SchDataModel2, which assigns both
            // dataSheet and uniqueIdMappingInfos. The uniqueIdGenerator and cancellationToken are
            // passed through unchanged, and the token is null when it is omitted.
            return SchDataModel2.Instance.ImportSheet(schematicFilePath, argSerializerType, argVersion, new SchDocumentEmptyLoadEventHandler(), useCachedSheetIfPossible, uniqueIdGenerator, out dataSheet, out uniqueIdMappingInfos, cancellationToken);
        }

        public static bool ReadSchLib(string libraryFilePath, out SchDataLibrary dataLibrary, TSerializerType argSerializerType = TSerializerType.uBinary, TFileFormatVersion argVersion = TFileFormatVersion.eVersion5)
        {
            // The library object is created here with a null first argument and the SchLib object
            // id, then filled by ImportObject. It is assigned even when the import returns false,
            // so the return value, not the out value, tells whether it holds data.
            dataLibrary = new SchDataLibrary(null, TObjectId.eSchLib);
            return Melnotro.Sch.DataModel.SchDataModel.Instance.ImportObject(dataLibrary, libraryFilePath, argSerializerType, argVersion, new SchDocumentEmptyLoadEventHandler(), out _);
        }

        public static bool WriteSchLib(string libraryFilePath, ISchDataLibrary dataLibrary, TSerializerType argSerializerType, TFileFormatVersion argVersion)
        {
            return Melnotro.Sch.DataModel.SchDataModel.Instance.ExportObject(dataLibrary, libraryFilePath, argSerializerType, argVersion, new SchDocumentEmptyLoadEventHandler(), out _);
        }

        /// <summary>
        /// Defaults to binary version 5, the same default ReadSchLib uses; WriteSchLib has no
        /// defaults, so its callers must name the format.
        /// </summary>
        public static bool WriteSchDoc(string schematicFilePath, ISchDataSheet dataSheet, TSerializerType argSerializerType = TSerializerType.uBinary, TFileFormatVersion argVersion = TFileFormatVersion.eVersion5)
        {
            return Melnotro.Sch.DataModel.SchDataModel.Instance.ExportObject(dataSheet, schematicFilePath, argSerializerType, argVersion, new SchDocumentEmptyLoadEventHandler(), out _);
        }

        public static bool ImportComponent(string libraryPath, string symbolName, out PartDefinition partDefinition)
        {
            // Set first so that the out parameter is null on every failure path.
            partDefinition = null;

            // Only the binary version 5 format is tried, with no load event handler. A true result
            // that still yields a null component counts as failure.
            if (Melnotro.Sch.DataModel.SchDataModel.Instance.ImportComponent(libraryPath, symbolName, TSerializerType.uBinary, TFileFormatVersion.eVersion5, null, out var schDataComponent, out _) && schDataComponent != null)
            {
                partDefinition = ModelBuilder.BuildPartDefinition(schDataComponent, null, false);
                return true;
            }

            return false;
        }
    }
}
