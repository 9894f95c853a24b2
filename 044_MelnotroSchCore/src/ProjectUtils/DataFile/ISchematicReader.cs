/*
 * Loads schematics for the project data using document info from an IProjectInfoProvider. Results
 * or a cancellation are reported through optional callbacks, and an optional token factory
 * supplies cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public interface ISchematicReader
    {
        void LoadSchematics(IProjectInfoProvider projectInfoProvider, ProjectData projectData, Action<IEnumerable<SchematicBuilder>> actionOnComplete = null, Action actionOnCancel = null, Func<CancellationToken> cancellationToken = null);
    }
}
