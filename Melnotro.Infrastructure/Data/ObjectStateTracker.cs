using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.Infrastructure.Data
{
    /// <summary>
    /// The change state of one object since a tracker began (or was reset).
    /// </summary>
    public interface IObjectState
    {
        object Target { get; }
        /// <summary>The object joined the graph.</summary>
        bool IsAdded { get; }
        /// <summary>The object left the graph.</summary>
        bool IsRemoved { get; }
        /// <summary>Properties or contents of the object changed.</summary>
        bool IsModified { get; }
        /// <summary>The object did not exist in the graph before (added and still there).</summary>
        bool IsNew { get; }
        /// <summary>The value the property had before its first change, or null when it did not change.</summary>
        object GetOriginalProperty(string propertyName);
        /// <summary>Entries of the (dictionary) object were added, changed or removed.</summary>
        bool IsDictionaryModified { get; }
        IEnumerable<object> GetModifiedDictionaryKeys();
        /// <summary>The value the entry had before its first change; null when it was added.</summary>
        object GetOriginalDictionaryValue(object key);
        IEnumerable<string> GetModifiedProperties();
    }

    /// <summary>
    /// Records the changes of the object graphs it is registered with: objects added, removed and
    /// modified, with the original values of changed properties and the original contents of
    /// changed collections, so the changes can be listed and undone. A property set back to its
    /// original value, or contents restored, no longer count as changes.
    /// </summary>
    public class ObjectStateTracker : IDisposable
    {
        private readonly List<ObjectGraphTracker> sources = new List<ObjectGraphTracker>();
        private readonly Dictionary<object, ObjectState> states = new Dictionary<object, ObjectState>(ObjectGraphTracker.ReferenceComparer.Instance);
        private readonly List<ObjectState> order = new List<ObjectState>();

        /// <summary>Stands for "no entry" among original dictionary values.</summary>
        private static readonly object Absent = new object();

        private sealed class ObjectState : IObjectState
        {
            public ObjectState(object target)
            {
                Target = target;
            }

            public object Target { get; }
            public bool IsAdded { get; set; }
            public bool IsRemoved { get; set; }
            public bool IsModified => Originals.Count > 0 || ContentsChanged;
            public bool IsNew => IsAdded && !IsRemoved;
            public bool ContentsChanged { get; set; }
            public IList<object> Snapshot { get; set; }
            public Dictionary<string, object> Originals { get; } = new Dictionary<string, object>();
            public Dictionary<object, object> OriginalEntries { get; } = new Dictionary<object, object>();
            public bool IsDictionaryModified => GetModifiedDictionaryKeys().Any();

            public IEnumerable<object> GetModifiedDictionaryKeys()
            {
                return OriginalEntries.Where(p => !Equals(p.Value, CurrentEntry(p.Key))).Select(p => p.Key).ToList();
            }

            public object GetOriginalDictionaryValue(object key) =>
                OriginalEntries.TryGetValue(key, out var value) && value != Absent ? value : null;

            private object CurrentEntry(object key)
            {
                foreach (var entry in (System.Collections.IEnumerable)Target)
                {
                    var type = entry.GetType();
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>) && Equals(type.GetProperty("Key").GetValue(entry), key))
                        return type.GetProperty("Value").GetValue(entry);
                }
                return Absent;
            }
            public HashSet<string> UnknownOriginals { get; } = new HashSet<string>();
            public bool IsEmpty => !IsAdded && !IsRemoved && !IsModified && UnknownOriginals.Count == 0 && !IsDictionaryModified;

            public object GetOriginalProperty(string propertyName) =>
                Originals.TryGetValue(propertyName, out var value) ? value : null;

            public IEnumerable<string> GetModifiedProperties() => Originals.Keys.Concat(UnknownOriginals).Distinct().ToList();
        }

        /// <summary>Starts recording the changes of the graph.</summary>
        public void RegisterSource(ObjectGraphTracker source)
        {
            if (source == null || sources.Contains(source))
                return;
            sources.Add(source);
            source.AddListener(this);
        }

        public void UnregisterSource(ObjectGraphTracker source)
        {
            if (sources.Remove(source))
                source.RemoveListener(this);
        }

        private void Refresh()
        {
            foreach (var source in sources.ToList())
                source.Refresh();
        }

        private ObjectState GetOrCreate(object target)
        {
            if (!states.TryGetValue(target, out var state))
            {
                state = new ObjectState(target);
                states.Add(target, state);
                order.Add(state);
            }
            return state;
        }

        private void DropIfEmpty(ObjectState state)
        {
            if (state.IsEmpty)
            {
                states.Remove(state.Target);
                order.Remove(state);
            }
        }

        internal void OnObjectJoined(object obj)
        {
            var state = GetOrCreate(obj);
            if (state.IsRemoved)
                state.IsRemoved = false;
            else
                state.IsAdded = true;
            DropIfEmpty(state);
        }

        internal void OnObjectLeft(object obj)
        {
            var state = GetOrCreate(obj);
            if (state.IsAdded)
            {
                // Added and removed again: as if it never was there.
                states.Remove(obj);
                order.Remove(state);
                return;
            }
            state.IsRemoved = true;
        }

        internal void OnPropertyChanged(object obj, string propertyName, bool valuesKnown, object oldValue, object newValue)
        {
            var state = GetOrCreate(obj);
            if (!valuesKnown)
            {
                state.UnknownOriginals.Add(propertyName);
                return;
            }
            if (!state.Originals.ContainsKey(propertyName))
                state.Originals[propertyName] = oldValue;
            else if (Equals(state.Originals[propertyName], newValue))
                state.Originals.Remove(propertyName);
            DropIfEmpty(state);
        }

        internal void OnDictionaryEntryChanged(object dictionary, object key, bool added, object oldValue)
        {
            var state = GetOrCreate(dictionary);
            if (key != null && !state.OriginalEntries.ContainsKey(key))
                state.OriginalEntries[key] = added ? Absent : oldValue;
        }

        /// <summary>Whether the object has recorded changes.</summary>
        public bool IsModified(object target) => GetState(target)?.IsModified == true;

        internal void OnCollectionChanging(object collection)
        {
            var state = GetOrCreate(collection);
            if (state.Snapshot == null && collection is IRestorableCollection restorable)
                state.Snapshot = restorable.TakeSnapshot();
        }

        internal void OnCollectionChanged(object collection)
        {
            var state = GetOrCreate(collection);
            if (state.Snapshot != null && collection is IRestorableCollection restorable)
            {
                var now = restorable.TakeSnapshot();
                state.ContentsChanged = !now.SequenceEqual(state.Snapshot);
            }
            else
            {
                state.ContentsChanged = true;
            }
            DropIfEmpty(state);
        }

        public IObjectState GetState(object target)
        {
            if (target == null)
                return null;
            Refresh();
            return states.TryGetValue(target, out var state) ? state : null;
        }

        /// <summary>The states of the changed objects of type T, in the order they first changed.</summary>
        public IEnumerable<IObjectState> GetStates<T>()
        {
            Refresh();
            return order.Where(s => s.Target is T && !s.IsEmpty).Cast<IObjectState>().ToList();
        }

        public IReadOnlyList<T> GetObjectsInState<T>(Func<IObjectState, bool> predicate)
        {
            Refresh();
            return order.Where(s => s.Target is T && !s.IsEmpty && predicate(s)).Select(s => (T)s.Target).ToList();
        }

        public IReadOnlyList<T> GetAffectedObjects<T>() => GetObjectsInState<T>(s => true);
        public IReadOnlyList<T> GetModifiedObjects<T>() => GetObjectsInState<T>(s => s.IsModified);
        public IReadOnlyList<T> GetAddedObjects<T>() => GetObjectsInState<T>(s => s.IsAdded);
        public IReadOnlyList<T> GetRemovedObjects<T>() => GetObjectsInState<T>(s => s.IsRemoved);

        public bool HasAffectedObjects()
        {
            Refresh();
            return order.Any(s => !s.IsEmpty);
        }

        /// <summary>Forgets all recorded changes: the current graph becomes the baseline.</summary>
        public void Reset()
        {
            Refresh();
            states.Clear();
            order.Clear();
        }

        /// <summary>
        /// Undoes the recorded changes: restores the contents of changed collections and the
        /// original values of changed properties, newest first.
        /// </summary>
        public void Rollback()
        {
            Refresh();
            var changed = order.ToList();
            changed.Reverse();
            foreach (var state in changed)
            {
                if (state.ContentsChanged && state.Snapshot != null && state.Target is IRestorableCollection restorable)
                    restorable.RestoreSnapshot(state.Snapshot);
            }
            foreach (var state in changed)
            {
                foreach (var original in state.Originals.ToList())
                    SetProperty(state.Target, original.Key, original.Value);
            }
            Refresh();
        }

        /// <summary>
        /// The recorded changes as a set that can be applied backwards (to the originals) and
        /// forwards (to the values they have now).
        /// </summary>
        internal RecordedChanges CaptureChanges()
        {
            Refresh();
            var changes = new RecordedChanges();
            foreach (var state in order)
            {
                if (state.ContentsChanged && state.Snapshot != null && state.Target is IRestorableCollection restorable)
                    changes.Collections.Add(Tuple.Create(restorable, state.Snapshot, restorable.TakeSnapshot()));
                foreach (var original in state.Originals)
                    changes.Properties.Add(Tuple.Create(state.Target, original.Key, original.Value, GetProperty(state.Target, original.Key)));
            }
            return changes;
        }

        internal sealed class RecordedChanges
        {
            public List<Tuple<IRestorableCollection, IList<object>, IList<object>>> Collections { get; } = new List<Tuple<IRestorableCollection, IList<object>, IList<object>>>();
            public List<Tuple<object, string, object, object>> Properties { get; } = new List<Tuple<object, string, object, object>>();
            public bool IsEmpty => Collections.Count == 0 && Properties.Count == 0;

            public void Apply(bool backwards)
            {
                var collections = Collections.ToList();
                var properties = Properties.ToList();
                if (backwards)
                {
                    collections.Reverse();
                    properties.Reverse();
                }
                foreach (var c in collections)
                    c.Item1.RestoreSnapshot(backwards ? c.Item2 : c.Item3);
                foreach (var p in properties)
                    SetProperty(p.Item1, p.Item2, backwards ? p.Item3 : p.Item4);
            }
        }

        private static object GetProperty(object target, string propertyName)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0 && property.GetGetMethod(true) != null)
                    return property.GetValue(target);
            }
            return null;
        }

        private static void SetProperty(object target, string propertyName, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                var setter = property?.GetSetMethod(true);
                if (setter != null && property.GetIndexParameters().Length == 0)
                {
                    setter.Invoke(target, new[] { value });
                    return;
                }
            }
        }

        public void Dispose()
        {
            foreach (var source in sources.ToList())
                UnregisterSource(source);
        }
    }
}
