/*
 * Keeps an external project's structure in step with where a logical document's modules take their
 * source from. For a change on a Module, the old and new Source values are compared; for a change
 * on a LogicalDocument, added and removed modules are read. Both paths fill one
 * SourceOperationList, which drops empty sources and repeated operations. If any operations
 * remain, the document is compiled and its project looked up, and each operation adds or removes a
 * sub-project or source document there. Property accessors are created lazily and serve only to
 * supply the property names used to match changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Commands.Messages.Changes;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Implementation.Assistants;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Rt_SystemDesign;
using RT_Workspace;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants
{
    public class SourceProjectChangeAssistant : DocumentContextAssistantBase
    {
        /// <summary>
        /// Injected by composition; it must be set before any of the lazy accessor properties below
        /// is first read.
        /// </summary>
        [Import]
        private IPropertyAccessorProvider propertyAccessorProvider;

        /// <summary>
        /// Built on first use and cached in a field at the end of the class. Only its PropertyName
        /// is used, to find the matching change in a message.
        /// </summary>
        private PropertyAccessor<Module, SourceType> SourceTypePropertyAccessor
        {
            get
            {
                return this.sourceTypePropertyAccessor ?? (this.sourceTypePropertyAccessor = this.propertyAccessorProvider.GetAccessor((Module m) => m.Source.SourceType));
            }
        }

        private PropertyAccessor<Module, string> SourceProjectPropertyAccessor
        {
            get
            {
                return this.sourceProjectPropertyAccessor ?? (this.sourceProjectPropertyAccessor = this.propertyAccessorProvider.GetAccessor((Module m) => m.Source.SourceProject));
            }
        }

        /// <summary>
        /// The project GUID and revision GUID accessors follow the same lazy caching.
        /// </summary>
        private PropertyAccessor<Module, string> SourceProjectGuidPropertyAccessor
        {
            get
            {
                return this.sourceProjectGuidPropertyAccessor ?? (this.sourceProjectGuidPropertyAccessor = this.propertyAccessorProvider.GetAccessor((Module m) => m.Source.ProjectGuid));
            }
        }

        private PropertyAccessor<Module, string> SourceRevisionGuidPropertyAccessor
        {
            get
            {
                return this.sourceRevisionGuidPropertyAccessor ?? (this.sourceRevisionGuidPropertyAccessor = this.propertyAccessorProvider.GetAccessor((Module m) => m.Source.RevisionGuid));
            }
        }

        protected override void Subscribe()
        {
            this.Context.AddListener<IObjectPropertiesChangeMessage>(this, ObjectPropertiesChangeMessageHandler);
        }

        protected override void Unsubscribe()
        {
            this.Context.RemoveListener<IObjectPropertiesChangeMessage>(this, ObjectPropertiesChangeMessageHandler);
        }

        /// <summary>
        /// Only messages about a Module or a LogicalDocument are handled; for any other object
        /// modifiedDocument stays null and nothing happens. For a module, the project that gets
        /// updated is the one belonging to the module's document.
        /// </summary>
        private void ObjectPropertiesChangeMessageHandler(IObjectPropertiesChangeMessage message)
        {
            LogicalDocument modifiedDocument = null;
            var sourceOperations = new SourceOperationList();

            if (message.Object is Module)
            {
                this.ProcessSenderAsModule(message, sourceOperations);
                modifiedDocument = ((Module)message.Object).Document;
            }
            else if (message.Object is LogicalDocument)
            {
                this.ProcessSenderAsDocument(message, sourceOperations);
                modifiedDocument = (LogicalDocument)message.Object;
            }

            // The project is touched only when at least one operation survived the list's empty
            // and duplicate filtering.
            if (modifiedDocument != null && sourceOperations.Any())
                this.UpdateProjectStructure(modifiedDocument, sourceOperations);
        }

        private void UpdateProjectStructure(
            LogicalDocument modifiedDocument,
            SourceOperationList sourceOperations)
        {
            // Compiles the document first, then resolves its project by file name, and every
            // operation goes to that one project. If the project is null, the null-conditional
            // calls below skip all project changes, but Remove still closes the source in the
            // workspace.
            EdpHelper.CompileDocument(modifiedDocument.FileName);
            IProject modifiedDocumentProject = EdpHelper.GetProjectByDocumentFileName(modifiedDocument.FileName);
            foreach (var sourceOperation in sourceOperations)
                this.ProcessSourceOperation(sourceOperation, modifiedDocument, modifiedDocumentProject);
        }

        private void ProcessSourceOperation(
            SourceOperation sourceOperation,
            LogicalDocument modifiedDocument,
            IProject modifiedDocumentProject)
        {
            // A relative SourceProject is resolved against the document's file name. With no
            // SourceProject, the source path is the document file itself.
            string sourceAbsolutePath = !string.IsNullOrEmpty(sourceOperation.Source.SourceProject)
                ? PathHelper.GetAbsolutePath(modifiedDocument.FileName, sourceOperation.Source.SourceProject)
                : modifiedDocument.FileName;


            // A source that resolves to the document's own project is never added to or removed
            // from itself; paths are compared with StringHelper.SameText.
            if (modifiedDocumentProject != null &&
                StringHelper.SameText(sourceAbsolutePath, modifiedDocumentProject.DM_ProjectFullPath()))
                return;

            switch (sourceOperation.Operation)
            {
                case AddOrRemoveOperation.Add:
                    // Project sources are added as a sub-managed project identified by project and
                    // revision GUIDs; any other source type is added as a plain source document.
                    if (sourceOperation.Source.SourceType == SourceType.Project)
                        modifiedDocumentProject?.AddSubManagedProject(sourceOperation.Source.ProjectGuid,
                            sourceOperation.Source.RevisionGuid, sourceAbsolutePath);
                    else
                        modifiedDocumentProject?.AddSourceDocument(sourceAbsolutePath);
                    break;
                case AddOrRemoveOperation.Remove:
                    // The removal is skipped while any module still in the document refers to an
                    // equal source. A source shared by two modules therefore stays until the last
                    // of them stops using it.
                    if (this.FindAnyModuleBySource(modifiedDocument, sourceOperation.Source))
                        return;
                    if (sourceOperation.Source.SourceType == SourceType.Project)
                        modifiedDocumentProject?.RemoveSubManagedProject(sourceOperation.Source.ProjectGuid,
                            sourceOperation.Source.RevisionGuid, sourceAbsolutePath);
                    else
                        modifiedDocumentProject?.RemoveSourceDocument(sourceAbsolutePath);

                    // After removal from the project, the source is also closed in the workspace
                    // and dropped from the workspace's free-documents project, when a workspace
                    // exists.
                    EdpHelper.Workspace?.DM_CloseProject(sourceAbsolutePath);
                    EdpHelper.Workspace?.DM_FreeDocumentsProject()?.RemoveSourceDocument(sourceAbsolutePath);
                    break;
            }
        }

        /// <summary>
        /// Whether two sources are equal is decided by ExternalDataSourceHelper.IsEquals, checked
        /// against the document's current modules.
        /// </summary>
        private bool FindAnyModuleBySource(LogicalDocument document, ExternalDataSource source)
        {
            return document.Modules.Any(m =>
                ExternalDataSourceHelper.IsEquals(m.Source, source));
        }

        private void ProcessSenderAsModule(
            IObjectPropertiesChangeMessage message,
            SourceOperationList sourceOperations)
        {
            // Properties the message did not change come out with equal old and new values, so a
            // message that touched none of the four source properties stops here.
            var diff = ModuleSourceDiff.ConstructFromMessage(message, this);
            if (!diff.HasChanges)
                return;


            // The old source is removed if the type changed or the old source named a project or
            // project GUID; the new source is added under the mirrored condition. Switching from
            // A.prj to B.prj of the same type yields Remove A, then Add B. Changing only the
            // revision GUID of a named project yields Remove and Add of that project with the old
            // and new revisions.
            if (diff.OldSourceType != diff.NewSourceType ||
                !String.IsNullOrWhiteSpace(diff.OldSourceProject) ||
                !String.IsNullOrWhiteSpace(diff.OldSourceProjectGuid))
            {
                // Remove is queued before Add, and operations are processed in list order.
                sourceOperations.Add(new ExternalDataSource
                {
                    SourceType = diff.OldSourceType,
                    SourceProject = diff.OldSourceProject,
                    ProjectGuid = diff.OldSourceProjectGuid,
                    RevisionGuid = diff.OldSourceRevisionGuid
                }, AddOrRemoveOperation.Remove);
            }

            if (diff.OldSourceType != diff.NewSourceType ||
                !String.IsNullOrWhiteSpace(diff.NewSourceProject) ||
                !String.IsNullOrWhiteSpace(diff.NewSourceProjectGuid))
            {
                sourceOperations.Add(new ExternalDataSource
                {
                    SourceType = diff.NewSourceType,
                    SourceProject = diff.NewSourceProject,
                    ProjectGuid = diff.NewSourceProjectGuid,
                    RevisionGuid = diff.NewSourceRevisionGuid
                }, AddOrRemoveOperation.Add);
            }
        }

        private void ProcessSenderAsDocument(
            IObjectPropertiesChangeMessage message,
            SourceOperationList sourceOperations)
        {
            // Reads module insertions and removals from the document's collection change and
            // queues each module's current Source; modules with empty sources are discarded by the
            // list.
            var changes = ObjectPropertiesChangeMessageHelper.FindCollectionChanges<Module>(message)?.ToArray();
            if (changes.IsNullOrEmpty())
                return;

            IProject modifiedProject = EdpHelper.GetProjectByDocumentFileName(((LogicalDocument)message.Object).FileName);

            foreach (var change in changes)
            {
                var item = change.Item;
                // Only Add and Remove are mapped; any other operation value queues nothing.
                switch (change.Operation)
                {
                    case AddOrRemoveOperation.Add:
                        sourceOperations.Add(item.Source, AddOrRemoveOperation.Add);
                        break;
                    case AddOrRemoveOperation.Remove:
                        sourceOperations.Add(item.Source, AddOrRemoveOperation.Remove);
                        break;
                }
            }
        }

        /// <summary>
        /// Captures a module's four source properties as they were before and after one change
        /// message.
        /// </summary>
        private class ModuleSourceDiff
        {
            #region .ctor and props

            private Module module;

            private SourceType oldSourceType;
            private SourceType newSourceType;

            private string oldSourceProject;
            private string newSourceProject;

            private string oldSourceProjectGuid;
            private string newSourceProjectGuid;

            private string oldSourceRevisionGuid;
            private string newSourceRevisionGuid;

            public static ModuleSourceDiff ConstructFromMessage(IObjectPropertiesChangeMessage message,
                SourceProjectChangeAssistant assistant)
            {
                var res = new ModuleSourceDiff
                {
                    module = (Module)message.Object
                };

                // When the message carries no change for a property, both old and new values are
                // taken from the module's current Source, so that property compares equal in
                // HasChanges.
                if (!ObjectPropertiesChangeMessageHelper.FindPropertyValueChange(message,
                    assistant.SourceTypePropertyAccessor.PropertyName, out res.oldSourceType, out res.newSourceType))
                {
                    res.oldSourceType = res.module.Source.SourceType;
                    res.newSourceType = res.module.Source.SourceType;
                }

                if (!ObjectPropertiesChangeMessageHelper.FindPropertyValueChange(message,
                    assistant.SourceProjectPropertyAccessor.PropertyName, out res.oldSourceProject,
                    out res.newSourceProject))
                {
                    res.oldSourceProject = res.module.Source.SourceProject;
                    res.newSourceProject = res.module.Source.SourceProject;
                }

                if (!ObjectPropertiesChangeMessageHelper.FindPropertyValueChange(message,
                    assistant.SourceProjectGuidPropertyAccessor.PropertyName, out res.oldSourceProjectGuid,
                    out res.newSourceProjectGuid))
                {
                    res.oldSourceProjectGuid = res.module.Source.ProjectGuid;
                    res.newSourceProjectGuid = res.module.Source.ProjectGuid;
                }
                if (!ObjectPropertiesChangeMessageHelper.FindPropertyValueChange(message,
                    assistant.SourceRevisionGuidPropertyAccessor.PropertyName, out res.oldSourceRevisionGuid,
                    out res.newSourceRevisionGuid))
                {
                    res.oldSourceRevisionGuid = res.module.Source.RevisionGuid;
                    res.newSourceRevisionGuid = res.module.Source.RevisionGuid;
                }

                return res;
            }

            #endregion

            /// <summary>
            /// Compares strings ordinally, so null and empty count as different here, whereas the
            /// caller's add and remove conditions treat blank values as absent.
            /// </summary>
            public bool HasChanges =>
                this.oldSourceType != this.newSourceType ||
                !String.Equals(this.oldSourceProject, this.newSourceProject) ||
                !String.Equals(this.oldSourceProjectGuid, this.newSourceProjectGuid) ||
                !String.Equals(this.oldSourceRevisionGuid, this.newSourceRevisionGuid);

            public SourceType OldSourceType => this.oldSourceType;
            public SourceType NewSourceType => this.newSourceType;
            public string OldSourceProject => this.oldSourceProject;
            public string NewSourceProject => this.newSourceProject;
            public string OldSourceProjectGuid => this.oldSourceProjectGuid;
            public string NewSourceProjectGuid => this.newSourceProjectGuid;
            public string OldSourceRevisionGuid => this.oldSourceRevisionGuid;
            public string NewSourceRevisionGuid => this.newSourceRevisionGuid;
        }

        /// <summary>
        /// Immutable pairing of a source with the operation to apply to it.
        /// </summary>
        private struct SourceOperation
        {
            internal SourceOperation(ExternalDataSource source, AddOrRemoveOperation operation)
            {
                this.Source = source;
                this.Operation = operation;
            }

            internal ExternalDataSource Source { get; }

            internal AddOrRemoveOperation Operation { get; }
        }

        /// <summary>
        /// This Add overload drops sources that ExternalDataSourceHelper.IsEmpty reports as empty
        /// and ignores a second identical operation on an equal source. An Add and a Remove of the
        /// same source can still both be present.
        /// </summary>
        private class SourceOperationList : List<SourceOperation>
        {
            internal void Add(ExternalDataSource source, AddOrRemoveOperation operation)
            {
                if (ExternalDataSourceHelper.IsEmpty(source))
                    return;

                if (this.Any(so => so.Operation == operation && ExternalDataSourceHelper.IsEquals(so.Source, source)))
                    return;

                // Calls the inherited List.Add, because the argument is a single SourceOperation
                // rather than the two-parameter overload above.
                this.Add(new SourceOperation(source, operation));
            }
        }

        /// <summary>
        /// Backing caches for the lazy accessor properties above; each stays null until first read.
        /// </summary>
        private PropertyAccessor<Module, SourceType> sourceTypePropertyAccessor;
        private PropertyAccessor<Module, string> sourceProjectPropertyAccessor;
        private PropertyAccessor<Module, string> sourceProjectGuidPropertyAccessor;
        private PropertyAccessor<Module, string> sourceRevisionGuidPropertyAccessor;
    }
}
