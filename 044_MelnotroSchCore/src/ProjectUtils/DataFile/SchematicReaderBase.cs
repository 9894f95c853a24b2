/*
 * Provides the shared reading path for schematic readers. A document list is loaded in parallel,
 * each file through LoadDocumentContent, and the successful loads are split into matching lists of
 * schematics and builders. Each document's sheet loading lock is released when its load ends,
 * whatever the outcome. SheetContentLoader exposes the same single-file load for device sheets.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Data.Project.Storage;
using Melnotro.Sch.Interfaces.Design;

using NLog;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Project = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public abstract class SchematicReaderBase : ISchematicReader
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        protected class SheetContentLoader : ISheetContentLoader
        {
            /// <summary>
            /// Wraps the path in a new DocumentInfo and loads it in the Shallow state. A failed
            /// read comes back with Loaded false instead of throwing; a SheetsCacheException is the
            /// exception and still propagates.
            /// </summary>
            public DocumentContent LoadSheet(string deviceFilePath, IIdGenerator idGenerator)
            {
                return LoadDocumentContent(new Project.DocumentInfo(deviceFilePath, true), idGenerator, SchematicDataState.Shallow);
            }
        }
        
        public abstract void LoadSchematics(IProjectInfoProvider projectInfoProvider, ProjectData projectData, Action<IEnumerable<SchematicBuilder>> actionOnComplete = null, Action actionOnCancel = null, Func<CancellationToken> cancellationToken = null);

        private IEnumerable<DocumentContent> LoadSchematicDataListParallel(List<Project.DocumentInfo> documents, IIdGenerator idGenerator, CancellationToken? token = null)
        {
            ConcurrentBag<DocumentContent> documentStageList = new ConcurrentBag<DocumentContent>();

            // NoBuffering gives each worker one document at a time instead of chunks, so the
            // caller's largest-first order decides which files start first. Results go into a
            // ConcurrentBag, so their order does not follow the input.
            Parallel.ForEach(Partitioner.Create(documents, EnumerablePartitionerOptions.NoBuffering), documentInfo =>
            {
                try
                {
                    // A cancelled token only skips loading the remaining documents. The finally
                    // still releases their locks, and the method returns whatever was loaded.
                    if (token?.IsCancellationRequested ?? false)
                    {
                        return;
                    }

                    var documentContent = LoadDocumentContent(documentInfo, idGenerator, SchematicDataState.Shallow);

                    // Adding the documentStage object even with a broken schematic (Loaded is false) will allow the reader to tell schematic document ids are "known" even though they don't have data.
                    documentStageList.Add(documentContent);
                }
                finally
                {
                    SchDataModel2.Instance.ReleaseProjectSheetLoadingLock(documentInfo.FullPath, idGenerator.ProjectFilePath);
                }
            });

            return documentStageList;
        }

        protected static DocumentContent LoadDocumentContent(Project.DocumentInfo documentInfo, IIdGenerator idGenerator, SchematicDataState state)
        {
            var documentContent = new DocumentContent { Info = documentInfo };
            try
            {
                // If building succeeds but a later step throws, SchematicBuilder stays set while
                // Loaded is false, so callers must check Loaded first.
                documentContent.SchematicBuilder = SchematicUtils.BuildSchematic(documentInfo.FullPath, idGenerator, state, true);
                documentContent.Schematic = documentContent.SchematicBuilder.GetSchematicData();
                documentContent.Schematic.IsDeviceSheet = documentInfo.IsDeviceSheet;
                documentContent.Loaded = true;
            }
            catch (SheetsCacheException sheetsCacheException)
            {
                // A sheets cache failure is not treated as a broken file. It is rethrown and
                // escapes the parallel loop, which wraps it in an AggregateException.
                throw new SheetsCacheException(sheetsCacheException.Message, sheetsCacheException);
            }
            catch (Exception exception)
            {
                // Any other failure is logged and returned as unloaded content that keeps the
                // original Info.
                Logger.Error("Error during loading schematic data from file {0}", documentInfo.FullPath);
                Logger.Error(exception);
                documentContent.Loaded = false;
            }

            return documentContent;
        }

        protected ProjectDataStage LoadSchematicDataParallel(List<Project.DocumentInfo> documents, IIdGenerator idGenerator, CancellationToken? token = null)
        {
            var schematics = new List<SchematicData>();
            var schematicBuilders = new List<SchematicBuilder>();

            foreach (var documentContent in LoadSchematicDataListParallel(documents, idGenerator, token))
            {
                // Only loaded entries with a schematic are kept. Builder and schematic are added
                // together, so index i in both lists refers to the same document; failed entries
                // are dropped.
                if (documentContent.Loaded)
                {
                    var schematic = documentContent.Schematic;
                    if (schematic != null)
                    {
                        schematics.Add(schematic);
                        schematicBuilders.Add(documentContent.SchematicBuilder);
                    }
                    else
                    {
                        Logger.Error("Schematic is null {0}", documentContent.Info.FullPath);
                    }
                }
            }

            return new ProjectDataStage
            {
                Schematics = schematics,
                SchematicBuilders = schematicBuilders
            };
        }
    }
}
