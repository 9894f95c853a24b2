/*
 * Fixes a project's designator and sheet number annotations whose part-unique-id hierarchy paths
 * have to be replaced, working on top of the base consistency strategy and the unique id mappings
 * passed in. The static FixAnnotations builds a one-off instance, which walks every annotation of
 * the source container. Before each annotation it records either the current logical designator or
 * the current schematic file name, and the overridden hooks read that state while the base class
 * resolves the path. Each annotation yields either itself or one entry per fixed path, and these
 * are collected into a new container. The result is null when the source is empty or when no
 * annotation reported a replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Data.Project.Annotation;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Compiler.PluginsUtils
{
    public class AnnotationsConsistencyStrategy : ProjectExtensionsConsistencyStrategy
    {
        /// <summary>
        /// Source annotations to fix; CanPartUniqueIdBeUsedDirectly also queries them for direct
        /// designator annotations.
        /// </summary>
        private readonly Annotations annotations;

        /// <summary>
        /// Each setter clears the other field, so the hooks tell which annotation kind is in
        /// progress by which one is non-empty. Both are null until the first setter call, so the
        /// hooks assume a setter has run.
        /// </summary>
        private string currentPartLogicalDesignator;
        private string currentSchematicFileName;

        /// <summary>
        /// Only reachable through the static FixAnnotations, so each instance serves a single
        /// fix-up run.
        /// </summary>
        private AnnotationsConsistencyStrategy(ProjectData project, ProjectStructure structure, Annotations annotations,
            IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
            : base(project, structure, uniqueIdMappingsMap)
        {
            this.annotations = annotations;
        }

        /// <summary>
        /// Returns a new Annotations holding the fixed container, or null when nothing needs
        /// replacing, so callers can keep the original.
        /// </summary>
        public static Annotations FixAnnotations(ProjectData project, ProjectStructure structure, Annotations annotations,
            IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
        {
            var consistencyStrategy = new AnnotationsConsistencyStrategy(project, structure, annotations, uniqueIdMappingsMap);
            return consistencyStrategy.FixAnnotations();
        }

        private Annotations FixAnnotations()
        {
            AnnotationDataContainer sourceContainer = annotations.GetSourceContainer();
            // An empty source gives the same null result as "no change".
            if (sourceContainer.IsEmpty())
            {
                return null;
            }

            // Prepare actions for fixing /designator/schematic annotations
            Action<string, string, string, bool> fixAction = GetFixActionForDesignatorAnnotations();

            var fixedContainer = new AnnotationDataContainer(); 
            // Set when any annotation of either kind reports a replacement; it decides whether the
            // rebuilt container is returned at all.
            bool needReplacement = false;

            foreach (DesignatorAnnotationData designatorAnnotation in sourceContainer.DesignatorAnnotations)
            {
                // Must precede GetFixedAnnotations because the base class calls the overridden
                // hooks, which read this field while it resolves the path.
                this.SetCurrentPartLogicalDesignator(designatorAnnotation.LogicalDesignator);
                
                bool annotationChanged;
                // True here because designator paths end in a part unique id; sheet number paths
                // below pass false.
                var annotations = GetFixedAnnotations(designatorAnnotation, containsPartUniqueId: true, fixAction, out annotationChanged);
                {
                    foreach (DesignatorAnnotationData fixedDesignatorAnnotation in annotations)
                    {
                        fixedContainer.DesignatorAnnotations.Add(fixedDesignatorAnnotation);
                    }
                }
                // OR-accumulation means a single changed annotation causes the whole rebuilt
                // container, unchanged entries included, to be returned.
                needReplacement |= annotationChanged;
            }

            // Prepare actions for fixing sheet number annotations
            Action<string, string, string, bool> fixSheetNumberAnnotationsAction = GetFixActionForSheetNumberAnnotations();

            foreach (SheetNumberAnnotationData sheetNumberAnnotation in sourceContainer.SheetNumberAnnotations)
            {
                // Clears the designator, so MatchesCurrentPartDesignator accepts every part during
                // sheet number fixing.
                this.SetCurrentSchematicFileName(sheetNumberAnnotation.SchematicFileName);
                
                bool annotationChanged;
                IEnumerable<SheetNumberAnnotationData> annotations = GetFixedAnnotations(sheetNumberAnnotation, containsPartUniqueId: false,
                    fixSheetNumberAnnotationsAction, out annotationChanged);
                
                foreach (var fixedSheetNumberAnnotation in annotations)
                {
                    fixedContainer.SheetNumberAnnotations.Add(fixedSheetNumberAnnotation);
                }
                needReplacement |= annotationChanged;
            }

            return needReplacement ? new Annotations(fixedContainer) : null;
        }

        /// <summary>
        /// Returns a delegate that forwards fix-ups to the owner's original IProject when there is
        /// one; otherwise it returns null and passes that on to the base path check.
        /// </summary>
        private Action<string, string, string, bool> GetFixActionForDesignatorAnnotations()
        {
            //  If fix-up probing is done through plugins and RemoveOriginalAfterTransformation is true, then
            //  we have to restore the information about removed original annotations through IProject interface
            switch (Project.Owner.OriginalProject)
            {
                case IProject originalProject:
                    return (oldUniqueId, newUniqueId, logicalDesignator, removeOriginal)
                        => originalProject.DM_FixDesignatorAnnotationAfterUniqueIdChange(oldUniqueId, newUniqueId, logicalDesignator, removeOriginal);

                default:
                    // We don't need to update RT side, because we already have information about
                    // designator annotations for current project and we can change it in place
                    return null;
            }
        }

        /// <summary>
        /// Same pattern as the designator variant, but the third argument is the document file name
        /// and the call targets sheet number annotations.
        /// </summary>
        private Action<string, string, string, bool> GetFixActionForSheetNumberAnnotations()
        {
            //  If fix-up probing is done through plugins and RemoveOriginalAfterTransformation is true, then
            //  we have to restore the information about removed original annotations through IProject interface
            switch (Project.Owner.OriginalProject)
            {
                case IProject originalProject:
                    return (oldUniqueId, newUniqueId, documentFileName, removeOriginal)
                        => originalProject.DM_FixSheetNumberAnnotationAfterUniqueIdChange(oldUniqueId, newUniqueId, documentFileName, removeOriginal);

                default:
                    // We don't need to update RT side, because we already have information about
                    // sheet number annotations for current project and we can change it in place
                    return null;
            }
        }


        /// <summary>
        /// Asks the base class for replacement paths and turns them into annotations. For example,
        /// if path P yields fixed paths [P, Q], the result is [the original annotation, a copy with
        /// Q], and the change flag is true. Paths are compared case-insensitively.
        /// </summary>
        private IEnumerable<T> GetFixedAnnotations<T>(T annotation, bool containsPartUniqueId, Action<string, string, string, bool> fixAction,
            out bool hasAnnotationChanged)
            where T : AnnotationData
        {
            string uniqueIdPath = annotation.HierarchyPathWithPartUniqueIds;

            if (DoesUniqueIdPathHaveToBeReplaced(uniqueIdPath, containsPartUniqueId, fixAction, out var fixedUniqueIdPaths))
            {
                var fixedAnnotations = new List<T>();
                foreach (string fixedUniqueIdPath in fixedUniqueIdPaths)
                {
                    if (fixedUniqueIdPath.Equals(uniqueIdPath, StringComparison.OrdinalIgnoreCase))
                    {
                        // Current hierarchy path didn't require replacement
                        fixedAnnotations.Add(annotation);
                    }
                    else
                    {
                        // Replace unique id path and modified annotation have to be stored in container
                        fixedAnnotations.Add((T)CreateAnnotationWithFixedUniqueIdPath(annotation, fixedUniqueIdPath));
                    }
                }
                // Reported as changed whenever the base check asked for replacement, even if every
                // fixed path equals the original.
                hasAnnotationChanged = true;

                return fixedAnnotations;
            }

            hasAnnotationChanged = false;
            // No replacement needed, so the original instance is passed through unchanged as a
            // one-item sequence.
            return EnumerableExtensions.ToSingleItemSequence(annotation);
        }

        /// <summary>
        /// Copies the annotation with the new path through the type's copy constructor; any other
        /// AnnotationData subclass throws.
        /// </summary>
        private AnnotationData CreateAnnotationWithFixedUniqueIdPath(AnnotationData annotation, string fixedUniqueIdPath)
        {
            switch (annotation)
            {
                case DesignatorAnnotationData designatorAnnotation:
                    return new DesignatorAnnotationData(designatorAnnotation, fixedUniqueIdPath);

                case SheetNumberAnnotationData sheetNumberAnnotation:
                    return new SheetNumberAnnotationData(sheetNumberAnnotation, fixedUniqueIdPath);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gives the designator while a designator annotation is in progress, and the schematic
        /// file name otherwise, because the other setter empties the designator.
        /// </summary>
        protected override string GetUniqueIdPathExtension()
        {
            if (currentPartLogicalDesignator.Length == 0)
                return currentSchematicFileName;

            return currentPartLogicalDesignator;
        }

        /// <summary>
        /// A part unique id can be used as is when the source annotations already hold a direct
        /// designator annotation for it.
        /// </summary>
        protected override bool CanPartUniqueIdBeUsedDirectly(string partUniqueId)
        {
            return this.annotations.ContainsDirectDesignatorAnnotation(partUniqueId);
        }

        private void SetCurrentPartLogicalDesignator(string partLogicalDesignator)
        {
            currentPartLogicalDesignator = partLogicalDesignator;
            currentSchematicFileName = string.Empty;
        }

        /// <summary>
        /// An empty designator, set during sheet number fixing, matches every part. Otherwise the
        /// part's designator must equal it, ignoring case.
        /// </summary>
        protected override bool MatchesCurrentPartDesignator(Part part, HierarchyPath hierarchyPath, ProjectHierarchies hierarchies, ProjectData projectData)
        {
            return currentPartLogicalDesignator.Length == 0 ||
                   part.Designator.Equals(currentPartLogicalDesignator, StringComparison.OrdinalIgnoreCase);
        }

        private void SetCurrentSchematicFileName(string schematicFileName)
        {
            currentPartLogicalDesignator = string.Empty;
            currentSchematicFileName = schematicFileName;
        }

        /// <summary>
        /// Matches on the name without its extension, ignoring case; for example, "Power.SchDoc"
        /// matches a sheet symbol listing "power". An empty file name, set during designator
        /// fixing, matches every symbol.
        /// </summary>
        protected override bool MatchesCurrentSchematicFileName(SheetSymbol sheetSymbol)
        {
            if (currentSchematicFileName.Length == 0)
                return true;

            string currentSchematicName = PathHelper.GetFileNameWithoutExtension(currentSchematicFileName);
            return sheetSymbol.GetSymbolSchematicNames().Any(symbolSchematicName => symbolSchematicName.Equals(currentSchematicName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
