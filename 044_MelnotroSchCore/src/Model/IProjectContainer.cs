/*
 * Extends IDDMProject with the state of an open project: the original IProject, library cache,
 * variants, annotations, project type and an import-in-progress flag. Work is deferred through
 * compilation notifications and unique-id mappings; both are registered against a project version
 * and later taken back for that version.
 */
using Rt_GlobalMelnotroLib;
using RT_Workspace;
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;

namespace Melnotro.Sch.Core.Model
{
    public interface IProjectContainer : IDDMProject
    {
        IProject OriginalProject {get;}
        LibraryCache LibraryCache {get;set;}
        IReadOnlyList<ProjectVariant> Variants { get; }
        Melnotro.Sch.Core.Model.Annotations Annotations {get;set;}

        ProjectType ProjectType { get; set; }
        bool IsImportUnderway { get; }

        /// <summary>
        /// Queues an action for the given project version. When omitted, type defaults to
        /// ePostCompile and actionId defaults to eCommonAction.
        /// </summary>
        void RegisterCompilationNotification(Action action, int projectVersion, CompileNotificationType type = CompileNotificationType.ePostCompile, ActionId actionId = ActionId.eCommonAction);
        /// <summary>
        /// The unique variant takes the same arguments, but the caller must pass type explicitly
        /// here because it has no default.
        /// </summary>
        void RegisterUniqueCompilationNotification(Action action, int projectVersion, CompileNotificationType type, ActionId actionId = ActionId.eCommonAction);
        bool HasAnyCompilationNotification(int projectVersion, CompileNotificationType type);
        IEnumerable<Action> TakeCompilationNotifications(int projectVersion, CompileNotificationType type);

        /// <summary>
        /// Mappings arrive as tuples of project version, logical path and mapping list.
        /// TakeUniqueIdMappingsMap hands them back for one version, keyed by logical path.
        /// </summary>
        void RegisterUniqueIdMappings(IEnumerable<(int projectVersion, string logicalPath, IReadOnlyList<UniqueIdMappingInfo> uniqueIdMappings)> uniqueIdMappings);
        IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> TakeUniqueIdMappingsMap(int projectVersion);

        void ExecuteUsingSchematicBuilder(string schematicFilePath, Action<SchematicBuilder> action);

        IProjectAdapterExt GetProjectAdapter();
        void SetProjectVariants(IReadOnlyList<ProjectVariant> projectVariants, bool requestCompilation);
    }
}
