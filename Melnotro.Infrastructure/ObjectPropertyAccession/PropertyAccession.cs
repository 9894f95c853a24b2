using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.PropertySets;

namespace Melnotro.Infrastructure.ObjectPropertyAccession
{
    /// <summary>Reads and writes the property a projection such as <c>m =&gt; m.Source.SourceType</c> selects.</summary>
    public class PropertyAccessor<TObject, TProperty>
    {
        private readonly MemberInfo[] path;

        public PropertyAccessor(Expression<Func<TObject, TProperty>> projection)
        {
            path = GetPath(projection.Body).ToArray();
            if (path.Length == 0)
                throw new ArgumentException("The projection does not select a property.", nameof(projection));
            PropertyName = string.Join(".", path.Select(m => m.Name));
        }

        /// <summary>The dotted member path, e.g. "Source.SourceType".</summary>
        public string PropertyName { get; }

        public TProperty GetValue(TObject obj) => (TProperty)Read(GetOwner(obj), path[path.Length - 1]);

        public void SetValue(TObject obj, TProperty value)
        {
            var owner = GetOwner(obj);
            var member = path[path.Length - 1];
            if (member is PropertyInfo property)
                property.SetValue(owner, value);
            else
                ((FieldInfo)member).SetValue(owner, value);
        }

        private object GetOwner(TObject obj)
        {
            object owner = obj;
            for (int i = 0; i < path.Length - 1; i++)
                owner = Read(owner, path[i]);
            return owner;
        }

        private static object Read(object owner, MemberInfo member)
            => member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);

        private static IEnumerable<MemberInfo> GetPath(Expression body)
        {
            var members = new Stack<MemberInfo>();
            while (body is UnaryExpression unary && body.NodeType == ExpressionType.Convert)
                body = unary.Operand;
            while (body is MemberExpression member)
            {
                members.Push(member.Member);
                body = member.Expression;
            }
            return members;
        }
    }

    /// <summary>Gives property accessors and empty property sets.</summary>
    public interface IPropertyAccessorProvider
    {
        PropertyAccessor<TObject, TProperty> GetAccessor<TObject, TProperty>(Expression<Func<TObject, TProperty>> projection);
        PropertySet<T> CreatePropertySet<T>();
    }

    [System.ComponentModel.Composition.Export(typeof(IPropertyAccessorProvider))]
    public class PropertyAccessorProvider : IPropertyAccessorProvider
    {
        public PropertyAccessor<TObject, TProperty> GetAccessor<TObject, TProperty>(Expression<Func<TObject, TProperty>> projection)
            => new PropertyAccessor<TObject, TProperty>(projection);

        public PropertySet<T> CreatePropertySet<T>() => new PropertySet<T>();
    }
}

namespace Melnotro.Infrastructure.Commands.PropertySets
{
    using Melnotro.Infrastructure.ObjectPropertyAccession;

    /// <summary>Saved values of the traced properties of one object.</summary>
    public interface IPropertySet
    {
        IPropertySet Clone();
        void Store(object item);
        void ApplyTo(object item);
        IEnumerable<ICommand> GetPropertyChangeCommands(object item, IPropertyCommandService propertyCommandService);
    }

    /// <summary>
    /// Traces properties of a <typeparamref name="T"/> (Trace), saves their values (Store), puts them back
    /// (ApplyTo) and turns the differences to an object into undoable property commands.
    /// </summary>
    public class PropertySet<T> : IPropertySet
    {
        private class Entry
        {
            public string Name;
            public Func<T, object> Get;
            public Action<T, object> Set;
            public Func<T, object, IPropertyCommandService, ICommand> Command;
            public object Value;
        }

        private readonly List<Entry> entries = new List<Entry>();

        public void Trace<TProperty>(Expression<Func<T, TProperty>> projection)
        {
            var accessor = new PropertyAccessor<T, TProperty>(projection);
            if (entries.Any(e => e.Name == accessor.PropertyName))
                return;
            entries.Add(new Entry
            {
                Name = accessor.PropertyName,
                Get = item => accessor.GetValue(item),
                Set = (item, value) => accessor.SetValue(item, (TProperty)value),
                Command = (item, value, service) => service.GetCommand(item, (TProperty)value, projection, true),
            });
        }

        public void Store(T item)
        {
            foreach (var entry in entries)
                entry.Value = entry.Get(item);
        }

        public void ApplyTo(T item)
        {
            foreach (var entry in entries)
                entry.Set(item, entry.Value);
        }

        public void Apply(T item) => ApplyTo(item);

        /// <summary>True when every traced property of <paramref name="item"/> has the saved value.</summary>
        public bool EqualsWith(T item) => entries.All(e => Equals(e.Get(item), e.Value));

        public TProperty GetValue<TProperty>(Expression<Func<T, TProperty>> projection)
        {
            var name = new PropertyAccessor<T, TProperty>(projection).PropertyName;
            return (TProperty)entries.First(e => e.Name == name).Value;
        }

        public PropertySet<T> Clone()
        {
            var clone = new PropertySet<T>();
            clone.entries.AddRange(entries.Select(e => new Entry { Name = e.Name, Get = e.Get, Set = e.Set, Command = e.Command, Value = e.Value }));
            return clone;
        }

        /// <summary>A set tracing the same properties, holding the values <paramref name="item"/> has now.</summary>
        public PropertySet<T> Clone(T item)
        {
            var clone = Clone();
            clone.Store(item);
            return clone;
        }

        /// <summary>Commands that set the saved values on <paramref name="item"/>, for the properties that differ.</summary>
        public IEnumerable<ICommand> GetPropertyChangeCommands(T item, IPropertyCommandService propertyCommandService)
            => entries.Select(e => e.Command(item, e.Value, propertyCommandService)).Where(c => c != null).ToList();

        IPropertySet IPropertySet.Clone() => Clone();
        void IPropertySet.Store(object item) => Store((T)item);
        void IPropertySet.ApplyTo(object item) => ApplyTo((T)item);
        IEnumerable<ICommand> IPropertySet.GetPropertyChangeCommands(object item, IPropertyCommandService service) => GetPropertyChangeCommands((T)item, service);
    }
}

namespace Melnotro.Infrastructure.Commands.Types
{
    /// <summary>Tags a property change with the operation it belongs to; null or <see cref="Undefined"/> for none.</summary>
    public class OperationTag
    {
        public static readonly OperationTag Undefined = new OperationTag("Undefined");

        public OperationTag(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}

namespace Melnotro.Infrastructure.Commands.Interfaces
{
    using Melnotro.Infrastructure.Commands.PropertySets;
    using Melnotro.Infrastructure.Commands.Types;

    /// <summary>Builds undoable commands that change a property of an object.</summary>
    public interface IPropertyCommandService
    {
        /// <summary>A command setting the property to <paramref name="value"/>, or null when it already has that value.</summary>
        ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, bool isUndoable, OperationTag tag = null);
        ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, bool skipIfPropertyValuesAreSame);
        ICommand GetCommand<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection);
        IEnumerable<ICommand> GetCommands(object item, IPropertySet state);
        /// <summary>Sets the property through the command context (undoable); false when it already had the value.</summary>
        bool SetProperty<TObject, TProperty>(TObject obj, TProperty value, Expression<Func<TObject, TProperty>> projection, ICommandContext commandContext);
    }
}

namespace Melnotro.Infrastructure.Commands.Implementation
{
    using Melnotro.Infrastructure.Commands.PropertySets;
    using Melnotro.Infrastructure.Commands.Types;
    using Melnotro.Infrastructure.ObjectPropertyAccession;

    /// <summary>Sets a property and, when undoable, puts the old value back on rollback.</summary>
    public class PropertyChangeCommand<TObject, TProperty> : PropertyChangeCommandBase<TObject, TProperty>
    {
        private readonly PropertyAccessor<TObject, TProperty> accessor;
        private readonly TProperty newValue;
        private readonly bool isUndoable;
        private global::Melnotro.Infrastructure.Commands.Messages.Changes.PropertyChangeValueInfo<TProperty> changeInfo;

        public PropertyChangeCommand(TObject target, PropertyAccessor<TObject, TProperty> accessor, TProperty newValue, bool isUndoable, OperationTag tag)
            : base(target)
        {
            this.accessor = accessor;
            this.newValue = newValue;
            this.isUndoable = isUndoable;
            Tag = tag;
        }

        public OperationTag Tag { get; }

        public override string PropertyName => accessor.PropertyName;

        protected override global::Melnotro.Infrastructure.Commands.Messages.Changes.PropertyChangeValueInfo<TProperty> ChangeInfo => changeInfo;

        public override void Execute()
        {
            changeInfo = new global::Melnotro.Infrastructure.Commands.Messages.Changes.PropertyChangeValueInfo<TProperty>(accessor.GetValue(Object), newValue);
            accessor.SetValue(Object, newValue);
        }

        public override void Rollback()
        {
            if (isUndoable)
                accessor.SetValue(Object, changeInfo.OldValue);
        }
    }
}
