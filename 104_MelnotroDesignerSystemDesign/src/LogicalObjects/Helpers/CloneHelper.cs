/*
 * Deep-copies a tree of logical objects, choosing a cloner by the object's runtime type. Plain
 * objects are cloned alone, containers also clone each child, and modules also rebuild their
 * pin-to-entry links between the copies. Cloners are created once per category and cached under a
 * lock. An optional map from each original to its clone is filled during copying, and modules use
 * it to find the copied pin and entry for each original link.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class CloneHelper
    {
        internal static BaseLogicalObject CloneRecursive(this BaseLogicalObject obj, Func<int> getId,
            IDictionary<BaseLogicalObject, BaseLogicalObject> cloneMap = null)
        {
            // getId supplies the id of every new object; a null cloneMap is passed on as is,
            // except that a module creates its own.
            return GetCloner(obj.GetType()).CloneRecursive(obj, getId, cloneMap);
        }

        private static readonly Dictionary<Type, Cloner> cloners = new Dictionary<Type, Cloner>();

        private static Cloner GetCloner(Type type)
        {
            // The lock makes the lookup and the insertion one step, so concurrent callers share a
            // single cloner per key. The key is a category from GetClonerKey rather than the exact
            // type, so all Module subclasses share one ModuleCloner.
            lock (cloners)
            {
                Type key = GetClonerKey(type);
                Cloner cloner;
                if (!cloners.TryGetValue(key, out cloner))
                {
                    cloner = CreateCloner(type);
                    cloners.Add(key, cloner);
                }
                return cloner;
            }
        }

        private static Type GetClonerKey(Type type)
        {
            var moduleType = typeof(Module);
            if (moduleType.IsAssignableFrom(type))
            {
                return moduleType;
            }

            var containerType = typeof(LogicalObjectContainer);
            if (containerType.IsAssignableFrom(type))
            {
                return containerType;
            }

            return typeof(BaseLogicalObject);
        }

        private static Cloner CreateCloner(Type type)
        {
            // Module is tested before LogicalObjectContainer, the same order as GetClonerKey, so a
            // module gets the cloner that also restores its pin links.
            if (typeof(Module).IsAssignableFrom(type))
            {
                return new ModuleCloner();
            }
            if (typeof(LogicalObjectContainer).IsAssignableFrom(type))
            {
                return new ContainerCloner();
            }

            return new Cloner();
        }

        private class Cloner
        {
            internal virtual BaseLogicalObject CloneRecursive(BaseLogicalObject obj, Func<int> getId,
                IDictionary<BaseLogicalObject, BaseLogicalObject> cloneMap = null)
            {
                BaseLogicalObject cloned = obj.Clone(getId);
                if (cloneMap != null)
                {
                    // The parent is registered before any child is cloned; a Dictionary map throws
                    // if the same original is added twice.
                    cloneMap.Add(obj, cloned);
                }

                return cloned;
            }
        }

        private class ContainerCloner : Cloner
        {
            internal override BaseLogicalObject CloneRecursive(BaseLogicalObject obj, Func<int> getId, 
                IDictionary<BaseLogicalObject, BaseLogicalObject> cloneMap = null)
            {
                LogicalObjectContainer container = (LogicalObjectContainer) obj;
                LogicalObjectContainer clone = (LogicalObjectContainer) base.CloneRecursive(container, getId, cloneMap);

                // Children are cloned after the parent with the same map, so their pins and
                // entries are recorded, and each child is dispatched on its own type, so a nested
                // module gets ModuleCloner.
                foreach (BaseLogicalObject item in container.GetItems())
                {
                    BaseLogicalObject itemClone = item.CloneRecursive(getId, cloneMap);
                    clone.AddItem(itemClone);
                }

                return clone;
            }
        }

        private class ModuleCloner : ContainerCloner
        {
            internal override BaseLogicalObject CloneRecursive(BaseLogicalObject obj, Func<int> getId,
                IDictionary<BaseLogicalObject, BaseLogicalObject> cloneMap = null)
            {
                // The links below are rebuilt by looking up copies, so a map is always needed
                // here.
                if (cloneMap == null)
                {
                    cloneMap = new Dictionary<BaseLogicalObject, BaseLogicalObject>();
                }

                Module module = (Module) obj;
                Module newModule = (Module) base.CloneRecursive(module, getId, cloneMap);

                // Every pin and entry in the link map must lie inside this module so that the base
                // clone recorded it; any other one makes the indexer throw KeyNotFoundException.
                foreach (KeyValuePair<Pin, ModuleEntry> pair in module.EntryPinMap.Map)
                {
                    Pin pin = pair.Key;
                    Pin newPin = (Pin) cloneMap[pin];

                    ModuleEntry entry = pair.Value;
                    ModuleEntry newEntry = (ModuleEntry) cloneMap[entry];

                    newModule.EntryPinMap.SetLink(newPin, newEntry);
                }

                return newModule;
            }
        }
    }
}
