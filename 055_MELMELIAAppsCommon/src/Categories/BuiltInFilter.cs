/*
 * Represents a built-in device filter that fans its regex and BOM field regex settings out to a
 * list of attached DeviceCategory objects. The RegExp and BomRegexFilters setters, together with
 * AddBomFieldRegex and RemoveBomFieldRegex, push each change to every attached category.
 * AddCategory copies only the current BOM regexes onto a newcomer. It converts to and from
 * SerializableBuiltInFilter. Through IDisplayCategory it shows itself as a built-in, editable,
 * non-removable entry whose name and simple pattern cannot be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;
using MELMELIA.Reflection;

namespace MELMELIA.AppsCommon.Categories
{
    public class BuiltInFilter : IDeepEquatable<BuiltInFilter>, IDisplayCategory
    {
        private string m_regex;

        public BuiltInFilterType Type { get; set; }

        public string DisplayName { get; private set; }

        public string RegExp
        {
            get { return m_regex; }
            set
            {
                m_regex = value;
                // Pushes the new pattern to every category attached now; AddCategory does not copy
                // RegExp to categories attached later.
                m_categories.ForEach(c => c.RegExp = value);
            }
        }

        string IDisplayCategory.SimplePattern
        {
            get { return null; }
            // Built-in filters have no simple pattern: the getter returns null and setting throws.
            set { throw new NotSupportedException("Simple patterns are not supported on built-in filters"); }
        }

        string IDisplayCategory.DisplayName
        {
            get { return DisplayName; }
            set { throw new NotSupportedException("Editing DisplayName of built-in filters is not supported"); }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this list and m_bomFieldRegexes
        /// already exist when the constructors assign RegExp and BomRegexFilters entries.
        /// </summary>
        private readonly List<DeviceCategory> m_categories = new List<DeviceCategory>();

        public Dictionary<BomField, BomFieldRegex> BomRegexFilters
        {
            get
            {
                return m_bomFieldRegexes;
            }
            set
            {
                // Keeps the passed dictionary itself, then clears each category's own BOM
                // dictionary and refills it entry by entry, so categories do not share this
                // dictionary object.
                m_bomFieldRegexes = value;
                foreach (var cat in m_categories)
                {
                    cat.BomRegexFilters.Clear();

                    foreach (var filter in value)
                        cat.BomRegexFilters[filter.Key] = filter.Value;
                }
            }
        }

        bool IDisplayCategory.IsBuiltIn
        {
            get { return true; }
        }

        bool IDisplayCategory.HasDefaultRegex
        {
            // Only UserDefined lacks a default regex; every other type reports one.
            get { return Type != BuiltInFilterType.UserDefined; }
        }

        bool IDisplayCategory.CanBeRemoved
        {
            get { return false; }
        }

        bool IDisplayCategory.CanBeEdited
        {
            get { return true; }
        }

        public IEnumerable<DeviceCategory> Categories
        {
            get { return m_categories; }
        }

        private Dictionary<BomField, BomFieldRegex> m_bomFieldRegexes = new Dictionary<BomField, BomFieldRegex>();

        public BuiltInFilter(BuiltInFilterType type)
        {
            Type = type;
            DisplayName = type.GetOutputFormat();
            // Takes the pattern from the type's DefaultRegexAttribute, or an empty string when the
            // type has none.
            RegExp = type.GetDefaultRegex();
        }

        /// <summary>
        /// The single-field BomDescRegex and BomValueRegex are mapped to Description and Value
        /// entries first. The dictionary loop below then overwrites those keys, so if both forms
        /// carry a Description regex, the dictionary's one wins.
        /// </summary>
        public BuiltInFilter(SerializableBuiltInFilter serializableBuiltInFilter)
        {
            if (!string.IsNullOrEmpty(serializableBuiltInFilter.BomDescRegex))
            {
                BomRegexFilters[BomField.Description] = new BomFieldRegex(BomField.Description, serializableBuiltInFilter.BomDescRegex);
            }
            if (!string.IsNullOrEmpty(serializableBuiltInFilter.BomValueRegex))
            {
                BomRegexFilters[BomField.Value] = new BomFieldRegex(BomField.Value, serializableBuiltInFilter.BomValueRegex);
            }
            Type = serializableBuiltInFilter.Type;
            DisplayName = Type.GetOutputFormat();
            RegExp = serializableBuiltInFilter.Regex;
            foreach (var regex in serializableBuiltInFilter.BomRegexFilters)
            {
                // Each entry is rebuilt from its RegexString instead of reusing the deserialized
                // BomFieldRegex object.
                BomRegexFilters[regex.Key] = new BomFieldRegex(regex.Key, regex.Value.RegexString);
            }
        }

        /// <summary>
        /// Accepts only FilteredDeviceCategory, while AddCategory itself takes any DeviceCategory.
        /// </summary>
        public void AddCategories(params FilteredDeviceCategory[] categories)
        {
            foreach (FilteredDeviceCategory category in categories)
            {
                AddCategory(category);
            }
        }

        public void AddCategory(DeviceCategory category)
        {
            foreach (var regex in BomRegexFilters)
            {
                // Overwrites matching field keys on the category but leaves other BOM entries it
                // already had; the BomFieldRegex objects are shared.
                category.BomRegexFilters[regex.Key] = regex.Value;
            }
            m_categories.Add(category);
        }

        public void ClearCategories()
        {
            // Detached categories keep whatever regex settings they were last given.
            m_categories.Clear();
        }

        public void AddBomFieldRegex(BomFieldRegex fieldRegex)
        {
            m_bomFieldRegexes[fieldRegex.Field] = fieldRegex;
            foreach (var cat in m_categories)
            {
                cat.BomRegexFilters[fieldRegex.Field] = fieldRegex;
            }
        }

        public void RemoveBomFieldRegex(BomField field)
        {
            m_bomFieldRegexes.Remove(field);
            foreach (var cat in m_categories)
            {
                cat.BomRegexFilters.Remove(field);
            }
        }

        public BuiltInFilter Clone()
        {
            // The clone starts from the type's defaults, then the initializer overwrites RegExp
            // and BomRegexFilters; it has no categories attached.
            return new BuiltInFilter(Type)
            {
                RegExp = RegExp,
                BomRegexFilters = BomRegexFilters.ToDictionary()
            };
        }

        public SerializableBuiltInFilter ToSerializable()
        {
            // Writes only the dictionary form; BomDescRegex and BomValueRegex stay unset.
            var builtInFilter = new SerializableBuiltInFilter() { Type = Type, Regex = RegExp };

            var serializableBomRegexes = new SerializableDictionary<BomField, BomFieldRegex>();
            foreach (var regex in BomRegexFilters)
            {
                serializableBomRegexes[regex.Key] = regex.Value;
            }

            builtInFilter.BomRegexFilters = serializableBomRegexes;
            return builtInFilter;
        }

        public bool DeepEquals(BuiltInFilter other)
        {
            if (other == null)
                return false;

            // Attached categories take no part in DeepEquals; only regex, type, display name and
            // the BOM regex set are compared.
            if (RegExp != other.RegExp ||
                Type != other.Type ||
                DisplayName != other.DisplayName)
                return false;

            return BomRegexFilters.IsSameSet(other.BomRegexFilters);
        }

        public override int GetHashCode()
        {
            // The hash covers the three scalar fields that DeepEquals checks first and leaves out
            // the BOM regexes.
            return HashCode.Combine(RegExp, Type, DisplayName);
        }
    }
}
