/*
 * Defines an abstract base for a named category of elements. An element belongs to the category
 * when the name supplied by a subclass matches the category's regex, ignoring case. The regex is
 * set either from a simple pattern, which then takes over, or from a raw regex that is condensed
 * for matching but shown as typed. The category also keeps BOM field regex filters keyed by field
 * and a cache of sub-categories built on demand. It converts to and from SerializableCategory.
 * CategoryName holds the built-in category names, which decide whether a category can be edited or
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    public abstract class Category<T> : ICategory<T>, IDeepEquatable<Category<T>>, IDisplayCategory
    {
        /// <summary>
        /// The simple pattern. While it is non-null, the RegExp setter is ignored.
        /// </summary>
        private string m_pattern;
        /// <summary>
        /// The regex actually used for matching: the compiled simple pattern, or the condensed raw
        /// regex.
        /// </summary>
        private string m_regExp;

        /// <summary>
        /// The regex text returned by RegExp and saved by GetSerializable.
        /// </summary>
        private string m_regExpDisplay;
        /// <summary>
        /// Filled lazily by GetSubCategory, one instance per name, until ClearSubCategories.
        /// </summary>
        private readonly Dictionary<string, SubCategory<T>> m_subCategories = new Dictionary<string, SubCategory<T>>();

        /// <summary>
        /// Gets a collection of regular expressions that apply to the BOM information (in the <see cref="BomField"/>
        /// type).  The key in this collection is the field.
        /// </summary>
        public Dictionary<BomField, BomFieldRegex> BomRegexFilters { get; } = new Dictionary<BomField, BomFieldRegex>();

        protected Category(SerializableCategory cat)
        {
            DisplayName = cat.DisplayName;
            // Order matters here. RegExp is always accepted on a new object because no simple
            // pattern is set yet. A non-null SimplePattern assigned next then overwrites both
            // regex fields.
            RegExp = cat.RegExp;
            SimplePattern = cat.SimplePattern;

            if (cat.BomRegexFilters.Count != 0)
            {
                // Replaces the initial dictionary. Two filters for the same field would make
                // ToDictionary throw ArgumentException.
                BomRegexFilters = cat.BomRegexFilters.ToDictionary(brf => brf.Field);
            }
            else
            {
                // Fallback - convert old style BOM value/description string into a value/desc filter list.
                if (cat.SimplePatternBomValue != null)
                {
                    BomRegexFilters.Add(BomField.Value,
                        new BomFieldRegex(BomField.Value, cat.SimplePatternBomValue, true));
                }
                else if (cat.RegExpBomValue != null)
                {
                    BomRegexFilters.Add(BomField.Value, new BomFieldRegex(BomField.Value, cat.RegExpBomValue));
                }

                if (cat.SimplePatternBomDesc != null)
                {
                    BomRegexFilters.Add(BomField.Description,
                        new BomFieldRegex(BomField.Description, cat.SimplePatternBomDesc, true));
                }
                else if (cat.RegExpBomDesc != null)
                {
                    BomRegexFilters.Add(BomField.Description, new BomFieldRegex(BomField.Description, cat.RegExpBomDesc));
                }
            }
        }


        protected Category(string displayName)
        {
            DisplayName = displayName;
        }

        protected Category(string displayName, string regExp)
        {
            DisplayName = displayName;
            RegExp = regExp;
        }

        protected Category(string displayName, string regExp, IEnumerable<BomFieldRegex> bomRegexFilters)
        {
            DisplayName = displayName;
            RegExp = regExp;

            if (bomRegexFilters != null)
            {
                // Dictionary.Add throws if two filters share a Field.
                foreach (BomFieldRegex brf in bomRegexFilters)
                    BomRegexFilters.Add(brf.Field, brf);
            }
        }

        protected abstract string GetElementName(T element);

        /// <summary>
        /// An ArgumentException, which includes a null regex or name, means no match. So a category
        /// with no regex contains nothing.
        /// </summary>
        public virtual bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, T element)
        {
            try
            {
                return Regex.IsMatch(GetElementName(element), m_regExp, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public string DisplayName { get; set; }

        public string SimplePattern
        {
            get { return m_pattern; }
            set
            {
                // Setting null clears only the pattern and leaves both regex fields as they were,
                // so RegExp can be set again afterwards.
                m_pattern = value;
                if (m_pattern != null)
                {
                    // The display and matching fields get the same compiled text, so RegExp
                    // returns the compiled form of a simple pattern.
                    m_regExpDisplay = m_regExp =
                        RegexPatternHelper.CompilePattern(m_pattern,
                            RegexPatternHelper.MatchOptions.NoEmptyResult);
                }
            }
        }

        public string RegExp
        {
            // Returns the text as typed, not the condensed form used for matching.
            get { return m_regExpDisplay; }
            set
            {
                if (m_pattern == null)
                {
                    m_regExpDisplay = value;
                    m_regExp = RegexPatternHelper.CondenseRegexString(m_regExpDisplay);
                }
            }
        }

        bool IDisplayCategory.IsBuiltIn => false;

        /// <summary>
        /// Built-in net categories and All Components can't be removed, while Suggested Connectors
        /// and Suggested Devices can.
        /// </summary>
        bool IDisplayCategory.CanBeRemoved =>
            !IsDefaultNetCategory() && DisplayName != CategoryName.AllComponents;

        bool IDisplayCategory.CanBeEdited =>
            DisplayName != CategoryName.AllNets && DisplayName != CategoryName.AllComponents;

        /// <summary>
        /// Checks the element type first, so a net category with a device category's name, or the
        /// reverse, has no default regex.
        /// </summary>
        bool IDisplayCategory.HasDefaultRegex
        {
            get
            {
                if (typeof(NetDescriptor).IsAssignableFrom(typeof(T)))
                {
                    return IsDefaultNetCategory();
                }

                return typeof(DeviceDescriptor).IsAssignableFrom(typeof(T)) && IsDefaultDeviceCategory();
            }
        }

        private bool IsDefaultDeviceCategory()
        {
            switch (DisplayName)
            {
                case CategoryName.Connectors:
                case CategoryName.Devices:
                case CategoryName.AllComponents:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsDefaultNetCategory()
        {
            switch (DisplayName)
            {
                case CategoryName.PowerNets:
                case CategoryName.GroundNets:
                case CategoryName.TermRefNets:
                case CategoryName.AllNets:
                    return true;
                default:
                    return false;
            }
        }

        public virtual string GetSubCategoryName(T element) => string.Empty;

        public void ClearSubCategories()
        {
            m_subCategories.Clear();
        }

        /// <summary>
        /// Asking for the same name again returns the same instance, linked back to this category.
        /// </summary>
        public SubCategory<T> GetSubCategory(string name)
        {
            if (!m_subCategories.TryGetValue(name, out var subCategory))
            {
                subCategory = new SubCategory<T>(name, this);
                m_subCategories.Add(name, subCategory);
            }

            return subCategory;
        }

        /// <summary>
        /// The list is new, but the BomFieldRegex objects in it are shared with this category.
        /// </summary>
        public SerializableCategory GetSerializable()
        {
            return new SerializableCategory
            {
                DisplayName = DisplayName,
                RegExp = RegExp,
                SimplePattern = SimplePattern,
                BomRegexFilters = BomRegexFilters.Values.ToList(),
            };
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Copies whichever source is in charge, so a simple pattern is recompiled in the clone
        /// instead of being copied as raw regex. DisplayName is not copied, and the BOM filters are
        /// shared by reference.
        /// </summary>
        protected void CloneCore(Category<T> clone)
        {
            if (SimplePattern == null)
            {
                clone.RegExp = RegExp;
            }
            else
            {
                clone.SimplePattern = SimplePattern;
            }

            clone.BomRegexFilters.Clear();
            foreach (var bomPair in BomRegexFilters)
            {
                clone.BomRegexFilters[bomPair.Key] = bomPair.Value;
            }
        }

        /// <summary>
        /// Requires the exact same runtime type. SimplePattern is compared only through the RegExp
        /// it produced.
        /// </summary>
        public bool DeepEquals(Category<T> other)
        {
            if (other?.GetType() != GetType())
                return false;

            if (DisplayName != other.DisplayName)
                return false;

            if (RegExp != other.RegExp)
                return false;

            if (!BomRegexFilters.IsSameSet(other.BomRegexFilters))
                return false;

            return true;
        }

        /// <summary>
        /// Uses only DisplayName and RegExp, both of which DeepEquals also requires to match.
        /// </summary>
        public override int GetHashCode() =>
            System.HashCode.Combine(DisplayName, RegExp);
    }

    /// <summary>
    /// Holds the fixed display names of the built-in categories, compared against DisplayName to
    /// decide defaults, editing and removal.
    /// </summary>
    public static class CategoryName
    {
        public const string Connectors = "Suggested Connectors";
        public const string Devices = "Suggested Devices";
        public const string AllComponents = "All Components";
        public const string PowerNets = "Suggested Power Nets";
        public const string GroundNets = "Suggested Ground Nets";
        public const string TermRefNets = "Suggested Termination Reference Nets";
        public const string AllNets = "All Nets";
        public const string ToReview = "To Review";

        /// <summary>
        /// Checks the same four names as IsDefaultNetCategory, but from a plain string.
        /// </summary>
        public static bool IsBuiltinNetCategory(string category)
        {
            return category == PowerNets || category == GroundNets
                || category == TermRefNets || category == AllNets;
        }
    }
}
