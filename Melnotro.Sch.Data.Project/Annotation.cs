using System;
using System.Collections.Generic;
using System.IO;

namespace Melnotro.Sch.Data.Project.Annotation
{
    /// <summary>An annotation record keyed by the hierarchy path of part unique ids ("\ID1\ID2").</summary>
    public abstract class AnnotationData
    {
        public string HierarchyPathWithPartUniqueIds { get; set; } = string.Empty;
    }

    public class DesignatorAnnotationData : AnnotationData
    {
        public DesignatorAnnotationData()
        {
        }

        public DesignatorAnnotationData(DesignatorAnnotationData other, string hierarchyPathWithPartUniqueIds)
        {
            LogicalDesignator = other.LogicalDesignator;
            PhysicalDesignator = other.PhysicalDesignator;
            PhysicalDesignatorLocked = other.PhysicalDesignatorLocked;
            HierarchyPathWithPartUniqueIds = hierarchyPathWithPartUniqueIds;
        }

        public string LogicalDesignator { get; set; } = string.Empty;
        public string PhysicalDesignator { get; set; } = string.Empty;
        public bool PhysicalDesignatorLocked { get; set; }
    }

    public class SheetNumberAnnotationData : AnnotationData
    {
        public SheetNumberAnnotationData()
        {
        }

        public SheetNumberAnnotationData(SheetNumberAnnotationData other, string hierarchyPathWithPartUniqueIds)
        {
            SchematicFileName = other.SchematicFileName;
            SheetNumber = other.SheetNumber;
            HierarchyPathWithPartUniqueIds = hierarchyPathWithPartUniqueIds;
        }

        public string SchematicFileName { get; set; } = string.Empty;
        public string SheetNumber { get; set; } = string.Empty;
    }

    public class AnnotationDataContainer
    {
        public List<DesignatorAnnotationData> DesignatorAnnotations { get; } = new List<DesignatorAnnotationData>();
        public List<SheetNumberAnnotationData> SheetNumberAnnotations { get; } = new List<SheetNumberAnnotationData>();

        public bool IsEmpty() => DesignatorAnnotations.Count == 0 && SheetNumberAnnotations.Count == 0;
    }

    /// <summary>
    /// Reads an annotation file: "[DesignatorN]" sections (LogicalDesignator, PhysicalDesignator,
    /// UniqueIDPath, PhysicalDesignatorLocked) and "[SheetNumberN]" sections (DocumentName,
    /// SheetNumber, UniqueIDPath).
    /// </summary>
    public static class AnnotationReader
    {
        public static AnnotationDataContainer Read(string annotationPath)
        {
            var container = new AnnotationDataContainer();
            Dictionary<string, string> section = null;
            string sectionName = null;

            void Flush()
            {
                if (section == null) return;
                section.TryGetValue("UniqueIDPath", out var path);
                if (sectionName.StartsWith("Designator", StringComparison.OrdinalIgnoreCase))
                {
                    section.TryGetValue("LogicalDesignator", out var logical);
                    section.TryGetValue("PhysicalDesignator", out var physical);
                    section.TryGetValue("PhysicalDesignatorLocked", out var locked);
                    container.DesignatorAnnotations.Add(new DesignatorAnnotationData
                    {
                        LogicalDesignator = logical ?? string.Empty,
                        PhysicalDesignator = physical ?? string.Empty,
                        HierarchyPathWithPartUniqueIds = path ?? string.Empty,
                        PhysicalDesignatorLocked = locked == "1" || string.Equals(locked, "true", StringComparison.OrdinalIgnoreCase),
                    });
                }
                else if (sectionName.StartsWith("SheetNumber", StringComparison.OrdinalIgnoreCase))
                {
                    section.TryGetValue("DocumentName", out var document);
                    section.TryGetValue("SheetNumber", out var number);
                    container.SheetNumberAnnotations.Add(new SheetNumberAnnotationData
                    {
                        SchematicFileName = document ?? string.Empty,
                        SheetNumber = number ?? string.Empty,
                        HierarchyPathWithPartUniqueIds = path ?? string.Empty,
                    });
                }
            }

            foreach (var rawLine in File.ReadAllLines(annotationPath))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    Flush();
                    sectionName = line.Substring(1, line.Length - 2);
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }
                else if (section != null && line.IndexOf('=') > 0)
                {
                    int eq = line.IndexOf('=');
                    section[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            Flush();
            return container;
        }
    }
}
