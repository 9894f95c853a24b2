/*
 * Collects model changes grouped by model type, with per-type lists in a key-sorted dictionary and
 * at most one current-model change per type in a second dictionary. AddChange and AddCurrentChange
 * both create a type's list on demand through GetListForKind. A type registered only by a current
 * change therefore still appears among the kinds, with zero changes. Index-based access through
 * GetKinds follows the sorted key order.
 */
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.UpdateOptions
{
    public class ModelChangesAdapter : IModelChanges
    {
        /// <summary>
        /// The SortedDictionary uses the default string comparer, so kind lookup is case-sensitive
        /// even though model names within a list are matched ignoring case.
        /// </summary>
        private readonly SortedDictionary<string, List<ModelChangeAdapter>> changes;

        private readonly Dictionary<string, CurrentModelChangeAdapter> currentChanges;

        public ModelChangesAdapter()
        {
            changes = new SortedDictionary<string, List<ModelChangeAdapter>>();
            currentChanges =
                new Dictionary<string, CurrentModelChangeAdapter>();
        }

        /// <summary>
        /// ElementAt walks the sorted dictionary from the start, so cost grows with index; an index
        /// at or beyond KindsCount throws.
        /// </summary>
        public string GetKinds(int index)
        {
            return changes.ElementAt(index).Key;
        }

        public IModelChange GetChanges(string kind, int index)
        {
            if (kind == null || !changes.TryGetValue(kind, out var list))
            {
                return null;
            }

            return list[index];
        }

        /// <summary>
        /// Only the per-kind lists are emptied; current changes are kept.
        /// </summary>
        public void Clear()
        {
            changes.Clear();
        }

        public void AddChange(IComponentImplementation origModel, IComponentImplementation newModel, string origDescr,
            string newDescr, bool enabled)
        {
            // The original model supplies the name and type when it is present, and the new model
            // otherwise; with neither there is nothing to key on.
            var comp = origModel ?? newModel;
            if (comp == null)
            {
                return;
            }

            var compName = comp.DM_ModelName();
            var compType = comp.DM_ModelType();

            // The first change recorded for a type and name wins; later ones whose name matches
            // ignoring case are dropped.
            if (ChangeForName(compType, compName) != null)
            {
                return;
            }

            var adapter = new ModelChangeAdapter();
            adapter.SetOrigModel(origModel);
            adapter.SetOrigDescr(origDescr);
            adapter.SetNewModel(newModel);
            adapter.SetNewDescr(newDescr);
            adapter.SetEnabled(enabled);
            adapter.SetModelName(compName);

            var c = GetListForKind(compType);
            // A null model type yields no list, so the change is discarded without error.
            c?.Add(adapter);
        }

        public void AddCurrentChange(string origName, string newName, string modelType,
            IComponentImplementation newModel, bool enabled)
        {
            if (modelType == null || CurrentChange(modelType) != null)
            {
                return;
            }

            var modelChange = new CurrentModelChangeAdapter();
            modelChange.SetNewModelName(newName);
            modelChange.SetOrigModelName(origName);
            modelChange.SetModelType(modelType);
            modelChange.SetEnabled(enabled);
            modelChange.SetNewModel(newModel);

            // Called only to register the kind in changes; the returned list is not used.
            GetListForKind(modelType);

            currentChanges.Add(modelType, modelChange);
        }

        public IModelChange ChangeForName(string kind, string name)
        {
            if (kind == null || !changes.TryGetValue(kind, out var list))
            {
                return null;
            }

            return list.FirstOrDefault(c => string.Equals(c.GetModelName(), name, System.StringComparison.OrdinalIgnoreCase));
        }

        public int ChangesCount(string kind)
        {
            if (kind == null || !changes.TryGetValue(kind, out var list))
            {
                return 0;
            }

            return list.Count;
        }

        public int KindsCount()
        {
            return changes.Count;
        }

        public ICurrentModelChange CurrentChange(string kind)
        {
            if (kind == null || !currentChanges.TryGetValue(kind, out var result))
            {
                return null;
            }

            return result;
        }

        private List<ModelChangeAdapter> GetListForKind(string kind)
        {
            if (kind == null)
            {
                return null;
            }

            if (!changes.TryGetValue(kind, out var list))
            {
                list = new List<ModelChangeAdapter>();
                changes.Add(kind, list);
            }

            return list;
        }
    }
}
