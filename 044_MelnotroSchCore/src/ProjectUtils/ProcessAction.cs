/*
 * Collects the objects that one edit pass adds, updates and deletes in a schematic document, along
 * with the ids of objects it affects, so ProjectChangesWatcher.ProcessObjects can pass them to
 * that document's builder. An action is tied to a project path and a document path, and SetContext
 * hands out a fresh action when either path changes. Added and updated objects share one seen-set,
 * so each object lands in at most one of those two lists and the first call wins. Deletions are
 * recorded exactly as given.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public class ProcessAction
    {
        public string ProjectPath { get; }
        public string DocumentFullPath { get; }
        public List<ISchDataObject> Updated { get; } = new List<ISchDataObject>();
        public List<ISchDataObject> Deleted { get; } = new List<ISchDataObject>();
        public List<ISchDataObject> Added { get; } = new List<ISchDataObject>();
        public HashSet<Layer2Id> AffectedObjectsIds { get; } = new HashSet<Layer2Id>();
        /// <summary>
        /// Shared by AddObject and UpdateObject. Once either method has recorded an object, later
        /// calls for it are ignored, so adding and then updating the same object leaves it only in
        /// Added.
        /// </summary>
        private readonly HashSet<ISchDataObject> addedUpdatedObjects = new HashSet<ISchDataObject>();

        /// <summary>
        /// Built with both paths null, so IsEmpty reports true for it.
        /// </summary>
        public static readonly ProcessAction Empty = new ProcessAction();

        public ProcessAction(string projectPath = null, string documentFullPath = null)
        {
            ProjectPath = projectPath;
            DocumentFullPath = documentFullPath;
        }

        /// <summary>
        /// Seeds Added with every object of the container in index order, sizing the list first.
        /// Both paths stay null.
        /// </summary>
        public ProcessAction(ISchDataContainer dataSheet)
        {
            Added.Capacity = dataSheet.Count();
            for (int index = 0, count = dataSheet.Count(); index < count; index++)
            {
                Added.Add(dataSheet.GetAt(index));
            }
        }

        /// <summary>
        /// Only checks whether a project path was set. Both Empty and actions built from a data
        /// container report true, whatever their lists hold.
        /// </summary>
        public bool IsEmpty()
        {
            return ProjectPath == null;
        }

        public bool HasChanges()
        {
            return Updated.Count > 0 || Added.Count > 0 || Deleted.Count > 0;
        }

        /// <summary>
        /// Compares both paths ignoring case. It returns a new, empty action for the new context,
        /// or null when both paths match, in which case the caller keeps this one.
        /// </summary>
        public ProcessAction SetContext(string projectPath, string documentFullPath)
        {
            var projectPathChanged = !string.Equals(ProjectPath, projectPath, System.StringComparison.OrdinalIgnoreCase);
            var documentFullPathChecked = !string.Equals(DocumentFullPath, documentFullPath, System.StringComparison.OrdinalIgnoreCase);
            if (projectPathChanged || documentFullPathChecked)
            {
                return new ProcessAction(projectPath, documentFullPath);
            }

            return null;
        }

        public void AddObject(ISchDataObject schDataObject)
        {
            if (addedUpdatedObjects.Add(schDataObject))
                Added.Add(schDataObject);
        }

        public void UpdateObject(ISchDataObject schDataObject)
        {
            if (addedUpdatedObjects.Add(schDataObject))
                Updated.Add(schDataObject);
        }

        public void DeleteObject(ISchDataObject schDataObject)
        {
            Deleted.Add(schDataObject);
        }

        public void DeleteObjects(IEnumerable<ISchDataObject> schDataObjects)
        {
            Deleted.AddRange(schDataObjects);
        }

        /// <summary>
        /// Ids are kept in a set, so an id passed several times is stored once.
        /// </summary>
        public void AddAffectedObjects(IEnumerable<Layer2Id> affectedGuids)
        {
            foreach (var guid in affectedGuids)
            {
                AffectedObjectsIds.Add(guid);
            }
        }
    }
}
