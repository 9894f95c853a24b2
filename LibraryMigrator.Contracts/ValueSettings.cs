using System;
using System.Collections.Generic;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// One setting value with where it came from, whether the user may change it and whether the
    /// user did. Two settings are equal when their values are.
    /// </summary>
    public abstract class ValueSettingsBase<T> : ICloneable
    {
        protected ValueSettingsBase()
        {
        }

        protected ValueSettingsBase(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public DataSource Source { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsModifiedByUser { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as ValueSettingsBase<T>;
            return other != null && other.GetType() == GetType() && ValueEquals(other.Value);
        }

        protected virtual bool ValueEquals(T other)
        {
            return EqualityComparer<T>.Default.Equals(Value, other);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }

    public class ValueSettingsString : ValueSettingsBase<string>
    {
        public ValueSettingsString()
        {
        }

        public ValueSettingsString(string value) : base(value)
        {
        }
    }

    public class ValueSettingsBool : ValueSettingsBase<bool>
    {
        public ValueSettingsBool()
        {
        }

        public ValueSettingsBool(bool value) : base(value)
        {
        }
    }

    public class ValueSettingsLifeCycleDefinition : ValueSettingsBase<LifeCycleDefinition>
    {
        protected override bool ValueEquals(LifeCycleDefinition other)
        {
            return Value == null ? other == null : other != null && Value.Guid.IsSameText(other.Guid);
        }
    }

    public class ValueSettingsRevisionNamingScheme : ValueSettingsBase<RevisionNamingScheme>
    {
        protected override bool ValueEquals(RevisionNamingScheme other)
        {
            return Value == null ? other == null : other != null && Value.Guid.IsSameText(other.Guid);
        }
    }

    /// <summary>
    /// The component template choice: an action plus, depending on it, the library whose
    /// templates are used or the vault template (name, item and revision GUIDs).
    /// </summary>
    public class ValueSettingsComponentTemplate : ValueSettingsBase<ComponentTemplateAction>
    {
        public ValueSettingsComponentTemplate(ComponentTemplateAction action, string libraryName, string name, string itemGuid, string revisionGuid)
            : base(action)
        {
            LibraryName = libraryName;
            Name = name;
            ItemGuid = itemGuid;
            RevisionGuid = revisionGuid;
        }

        public ValueSettingsComponentTemplate(ComponentTemplateAction action)
            : this(action, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        public ComponentTemplateAction Action => Value;

        public string LibraryName { get; }

        public string Name { get; }

        public string ItemGuid { get; }

        public string RevisionGuid { get; }

        public override bool Equals(object obj)
        {
            var other = obj as ValueSettingsComponentTemplate;
            return other != null && other.Action == Action && other.LibraryName.IsSameText(LibraryName) && other.RevisionGuid.IsSameText(RevisionGuid);
        }

        public override int GetHashCode()
        {
            return Action.GetHashCode();
        }

        public override string ToString()
        {
            switch (Action)
            {
                case ComponentTemplateAction.None:
                    return "<None>";
                case ComponentTemplateAction.CreateAndAssignNew:
                    return "<Automatically generate>";
                case ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate:
                    return "<Match by component type>";
                case ComponentTemplateAction.Library:
                    return LibraryName;
                default:
                    return string.IsNullOrEmpty(Name) ? "<" + Action + ">" : Name;
            }
        }
    }
}
