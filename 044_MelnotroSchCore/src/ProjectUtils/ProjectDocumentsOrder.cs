/*
 * Holds an immutable map from document file path to position in the project. Each instance gets a
 * new Id, so holders can detect a changed order by comparing Ids. Renaming returns a new instance
 * instead of changing this one.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProjectDocumentsOrder
    {
        private readonly IReadOnlyDictionary<string, int> positionsMap;

        public Guid Id { get; }

        public ProjectDocumentsOrder(IReadOnlyDictionary<string, int> positionsMap)
        {
            Id = Guid.NewGuid();
            // The given map is kept as passed, so lookups use its comparer. CreateEmpty and
            // RenameProjectDocument both build maps that ignore case.
            this.positionsMap = positionsMap;
        }
        
        public static ProjectDocumentsOrder CreateEmpty()
        {
            return new ProjectDocumentsOrder(new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase));
        }

        public bool TryGetPositionByFilePath(string documentFilePath, out int documentPosition)
        {
            return positionsMap.TryGetValue(documentFilePath, out documentPosition);
        }
        
        /// <summary>
        /// Returns this same instance, with the same Id, when the old path isn't present. Otherwise
        /// it copies every entry into a case-insensitive map, storing the old path's position under
        /// the new path, and wraps the copy in a new instance with a new Id.
        /// </summary>
        public ProjectDocumentsOrder RenameProjectDocument(string projectDocumentOldFilePath, string projectDocumentNewFilePath)
        {
            if (!this.positionsMap.ContainsKey(projectDocumentOldFilePath))
            {
                return this;
            }

            var positionsMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var keyValuePair in this.positionsMap)
            {
                if (keyValuePair.Key.Equals(projectDocumentOldFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    positionsMap[projectDocumentNewFilePath] = keyValuePair.Value;
                }
                else
                {
                    positionsMap[keyValuePair.Key] = keyValuePair.Value;
                }
            }

            return new ProjectDocumentsOrder(positionsMap);
        }
    }
}
