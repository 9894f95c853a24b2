/*
 * Loads all project schematics on the calling thread. It installs the sheet loader, takes the
 * sheet locks and runs one parallel load pass, without cancellation and without re-checking the
 * document list. It then adds the schematics to the project data and passes the builders to
 * actionOnComplete.
 */
using Melnotro.Sch.Core.Ccr;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.Data.Project.Storage;
using Melnotro.Sch.Interfaces.Design;

using NLog;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Project = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public class SchematicReaderSimpleSync : SchematicReaderBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public override void LoadSchematics(IProjectInfoProvider projectInfoProvider, Design.ProjectData projectData, Action<IEnumerable<SchematicBuilder>> actionOnComplete = null, Action actionOnCancel = null, Func<CancellationToken> cancellationToken = null)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            Logger.Debug("SchematicReaderSync Load Project Sync");

            projectData.SheetContentLoader = new SheetContentLoader();

            List<Project.DocumentInfo> documents = projectInfoProvider.GetDocumentInfoList();

            // The locks taken here are released one document at a time inside
            // LoadSchematicDataParallel.
            SchDataModel2.Instance.GetProjectSheetsLoadingLocks(documents.Select(document => document.FullPath), projectData.ProjectFilePath);

            // A SheetsCacheException from any document propagates out of this call. Other load
            // failures only leave that schematic out.
            ProjectDataStage projectDataStage = LoadSchematicDataParallel(documents, projectData.IdGenerator);

            projectData.AddSchematicsIfNotExists(projectDataStage.Schematics);

            Logger.Info("Load Project Completed, {0} schematics ({1:g})", projectData.Schematics.Values.Count(), stopWatch.Elapsed);

            actionOnComplete?.Invoke(projectDataStage.SchematicBuilders);
        }
    }
}
