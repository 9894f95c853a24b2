using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.Infrastructure.Data
{
    /// <summary>
    /// Watches an object graph: the root and every object and collection reached through the
    /// selector expressions (member accesses and Select over collections). It tells registered
    /// state trackers when objects join or leave the graph and when they change.
    /// </summary>
    public class ObjectGraphTracker : IDisposable
    {
        private readonly object root;
        private readonly List<LambdaExpression> selectors;
        private readonly HashSet<object> tracked = new HashSet<object>(ReferenceComparer.Instance);
        private readonly List<ObjectStateTracker> listeners = new List<ObjectStateTracker>();
        private bool dirty = true;

        protected ObjectGraphTracker(object root, IEnumerable<LambdaExpression> selectors)
        {
            this.root = root ?? throw new ArgumentNullException(nameof(root));
            this.selectors = selectors.ToList();
            Refresh();
        }

        public static ObjectGraphTracker Create<T>(T root, params Expression<Func<T, object>>[] selectors) =>
            new ObjectGraphTracker(root, selectors);

        public object Root => root;

        /// <summary>The objects in the graph now.</summary>
        public IReadOnlyCollection<object> TrackedObjects
        {
            get
            {
                Refresh();
                return tracked.ToList();
            }
        }

        public bool IsTracked(object obj)
        {
            Refresh();
            return obj != null && tracked.Contains(obj);
        }

        internal void AddListener(ObjectStateTracker listener)
        {
            Refresh();
            if (!listeners.Contains(listener))
                listeners.Add(listener);
        }

        internal void RemoveListener(ObjectStateTracker listener) => listeners.Remove(listener);

        /// <summary>Walks the selectors again when the graph may have changed, and reports objects that joined or left.</summary>
        public void Refresh()
        {
            if (!dirty)
                return;
            dirty = false;
            var reached = new HashSet<object>(ReferenceComparer.Instance) { root };
            foreach (var selector in selectors)
            {
                foreach (var result in Reach(selector.Body, selector.Parameters[0], root, reached))
                    Add(reached, result);
            }

            var joined = reached.Where(o => !tracked.Contains(o)).ToList();
            var left = tracked.Where(o => !reached.Contains(o)).ToList();
            foreach (var obj in left)
            {
                tracked.Remove(obj);
                Unsubscribe(obj);
            }
            foreach (var obj in joined)
            {
                tracked.Add(obj);
                Subscribe(obj);
            }
            foreach (var listener in listeners.ToList())
            {
                foreach (var obj in left)
                    listener.OnObjectLeft(obj);
                foreach (var obj in joined)
                    listener.OnObjectJoined(obj);
            }
        }

        private static void Add(HashSet<object> reached, object obj)
        {
            if (obj != null && !(obj is string) && !obj.GetType().IsValueType)
                reached.Add(obj);
        }

        private static IEnumerable<object> Reach(Expression expression, ParameterExpression parameter, object value, HashSet<object> reached)
        {
            switch (expression)
            {
                case ParameterExpression p when p == parameter:
                    return new[] { value };
                case UnaryExpression unary when unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked || unary.NodeType == ExpressionType.TypeAs:
                    return Reach(unary.Operand, parameter, value, reached);
                case MemberExpression member when member.Expression != null:
                    {
                        var results = new List<object>();
                        foreach (var owner in Reach(member.Expression, parameter, value, reached))
                        {
                            if (owner == null)
                                continue;
                            var result = member.Member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member.Member).GetValue(owner);
                            Add(reached, result);
                            results.Add(result);
                        }
                        return results;
                    }
                case MethodCallExpression call when call.Method.DeclaringType == typeof(Enumerable)
                                                    && (call.Method.Name == "Select" || call.Method.Name == "SelectMany")
                                                    && call.Arguments.Count == 2 && StripQuote(call.Arguments[1]) is LambdaExpression lambda
                                                    && lambda.Parameters.Count == 1:
                    {
                        var results = new List<object>();
                        foreach (var source in Reach(call.Arguments[0], parameter, value, reached))
                        {
                            if (!(source is IEnumerable items))
                                continue;
                            foreach (var item in items.Cast<object>().ToList())
                            {
                                Add(reached, item);
                                foreach (var inner in Reach(lambda.Body, lambda.Parameters[0], item, reached))
                                {
                                    if (call.Method.Name == "SelectMany" && inner is IEnumerable many && !(inner is string))
                                    {
                                        foreach (var element in many)
                                        {
                                            Add(reached, element);
                                            results.Add(element);
                                        }
                                    }
                                    else
                                    {
                                        results.Add(inner);
                                    }
                                }
                            }
                        }
                        return results;
                    }
                default:
                    {
                        var result = Expression.Lambda(expression, parameter).Compile().DynamicInvoke(value);
                        var results = new List<object> { result };
                        if (result is IEnumerable items && !(result is string))
                        {
                            foreach (var item in items)
                                Add(reached, item);
                        }
                        return results;
                    }
            }
        }

        private static Expression StripQuote(Expression e) => e is UnaryExpression u && u.NodeType == ExpressionType.Quote ? u.Operand : e;

        private void Subscribe(object obj)
        {
            if (obj is IRestorableCollection restorable)
                restorable.Changing += OnCollectionChanging;
            if (obj is INotifyDictionaryChanged dictionary)
                dictionary.DictionaryChanged += OnDictionaryChanged;
            else if (obj is INotifyCollectionChanged collection)
                collection.CollectionChanged += OnCollectionChanged;
            else if (obj is INotifyPropertyChanged notifier)
                notifier.PropertyChanged += OnPropertyChanged;
        }

        private void Unsubscribe(object obj)
        {
            if (obj is IRestorableCollection restorable)
                restorable.Changing -= OnCollectionChanging;
            if (obj is INotifyDictionaryChanged dictionary)
                dictionary.DictionaryChanged -= OnDictionaryChanged;
            else if (obj is INotifyCollectionChanged collection)
                collection.CollectionChanged -= OnCollectionChanged;
            else if (obj is INotifyPropertyChanged notifier)
                notifier.PropertyChanged -= OnPropertyChanged;
        }

        private void OnCollectionChanging(object sender, EventArgs e)
        {
            foreach (var listener in listeners.ToList())
                listener.OnCollectionChanging(sender);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnContentsChanged(sender);

        private void OnDictionaryChanged(object sender, DictionaryChangedEventArgs e)
        {
            if (e.Action != DictionaryChangedAction.Reset)
            {
                foreach (var listener in listeners.ToList())
                    listener.OnDictionaryEntryChanged(sender, e.Key, e.Action == DictionaryChangedAction.Add, e.OldValue);
            }
            OnContentsChanged(sender);
        }

        private void OnContentsChanged(object sender)
        {
            dirty = true;
            foreach (var listener in listeners.ToList())
                listener.OnCollectionChanged(sender);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName))
                return;
            var extended = e as PropertyChangedExtendedEventArgs;
            object newValue = extended != null ? extended.NewValue : null;
            if (extended != null && newValue != null && !(newValue is string) && !newValue.GetType().IsValueType)
                dirty = true;
            foreach (var listener in listeners.ToList())
                listener.OnPropertyChanged(sender, e.PropertyName, extended != null, extended?.OldValue, newValue);
        }

        public void Dispose()
        {
            foreach (var obj in tracked)
                Unsubscribe(obj);
            tracked.Clear();
            foreach (var listener in listeners.ToList())
                listener.UnregisterSource(this);
            listeners.Clear();
        }

        internal sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
