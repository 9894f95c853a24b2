/*
 * Lets callers look up designator and sheet-number annotations by a HierarchyPath instead of a
 * path string. Each overload turns the path into its unique-ids path string and forwards to the
 * matching Annotations lookup, returning that lookup's result and out value unchanged.
 */
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.Data.Project.Annotation;

namespace Melnotro.Sch.SignalCreator.Extensions
{
    public static class AnnotationsExtensions
    {
        public static bool TryGetDesignatorAnnotation(this Annotations annotations, string logicalDesignator,
            string componentUniqueId, HierarchyPath hp, out string physicalDesignator)
        {
            return annotations.TryGetDesignatorAnnotation(logicalDesignator, componentUniqueId,
                hp.GetUniqueIdsPathString(), out physicalDesignator);
        }

        public static bool TryGetDesignatorAnnotationData(this Annotations annotations,
            string componentUniqueId, HierarchyPath hp, out DesignatorAnnotationData annotationData)
        {
            return annotations.TryGetDesignatorAnnotationData(componentUniqueId, hp.GetUniqueIdsPathString(),
                out annotationData);
        }

        /// <summary>
        /// Unlike the designator lookups, this one is keyed by schematic file name rather than by
        /// component unique id.
        /// </summary>
        public static bool TryGetSheetNumberAnnotation(this Annotations annotations, string schematicFileName,
            HierarchyPath hp, out string sheetNumber)
        {
            return annotations.TryGetSheetNumberAnnotation(schematicFileName, hp.GetUniqueIdsPathString(), out sheetNumber);
        }
    }
}
