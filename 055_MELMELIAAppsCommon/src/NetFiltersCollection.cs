using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Defines a collection of NetFilters
    /// </summary>
    public class NetFiltersCollection : FiltersCollectionBase<NetCategory>, IDeepEquatable<NetFiltersCollection>
    {
        /// <summary>
        /// "All Nets" uses a simple wildcard pattern, while the other defaults take their regex
        /// from resources.
        /// </summary>
        private static readonly List<(string, string)> m_defaultCategories = new List<(string, string)> {
                ("Suggested Power Nets", Properties.Resources.Regex_Selector_PowerNet),
                ("Suggested Ground Nets", Properties.Resources.Regex_Selector_GroundNet),
                ("Suggested Termination Reference Nets", Properties.Resources.Regex_Selector_TermRefNet),
                ("All Nets", "*")
            };

        /// <summary>Get the default values</summary>
        protected override List<(string, string)> DefaultCategories => m_defaultCategories;

        /// <summary>All categories</summary>
        public IEnumerable<NetCategory> Categories => m_categories;

        /// <inheritdoc />
        public override IEnumerable<NetCategory> AllCategories => Categories;

        /// <summary>Default constructor</summary>
        public NetFiltersCollection()
        {
        }

        /// <summary>Constructor that imports data from the serialisation class</summary>
        /// <param name="serializedData">Data from the 'Data contract serialiser'</param>
        public NetFiltersCollection(SerializableFilters serializedData)
            : this()
        {
            // Imported categories are appended to the list built by the default constructor.
            ImportSerializedData(serializedData);
        }

        /// <summary>
        /// Get a new, populated instance of this class filled with default values.
        /// </summary>
        public static NetFiltersCollection CreateDefaults()
        {
            // A plain new collection may be empty, so the defaults have to be filled in
            // explicitly.
            NetFiltersCollection defaults = new NetFiltersCollection();
            defaults.ResetAllCategories();
            return defaults;
        }

        /// <summary>Reset all the categories back to their defaults</summary>
        public override void ResetAllCategories()
        {
            // Replacing the list throws away every user category, not just the defaults.
            m_categories = new List<NetCategory>();

            //add defaults
            foreach ((string name, string pattern) in DefaultCategories)
            {
                // This name check must stay in line with the default list above, or "All Nets"
                // would be stored as a regex.
                if (name == "All Nets") // this is special-cased for historical reasons
                {
                    m_categories.Add(new NetCategory(name)
                    {
                        SimplePattern = pattern
                    });
                }
                else
                {
                    m_categories.Add(new NetCategory(name)
                    {
                        RegExp = pattern
                    });
                }
            }
        }

        #region clone

        /// <inheritdoc />
        public override IFiltersCollection<NetCategory> Clone()
        {
            NetFiltersCollection newCollection = new NetFiltersCollection();

            foreach (NetCategory cat in m_categories)
            {
                // Each category is cloned, so editing the copy leaves this collection unchanged.
                newCollection.AddCategory(cat.Clone());
            }

            return newCollection;
        }
        #endregion

        #region IDeepEquatable

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash follows category order, while DeepEquals compares categories as a set.
            var result = new HashCode();

            foreach (var category in AllCategories)
            {
                result.Add(category);
            }

            return result.ToHashCode();
        }

        /// <inheritdoc />
        public bool DeepEquals(NetFiltersCollection other)
        {
            if (other == null)
            {
                return false;
            }

            // Need to have the same number of categories as each other to be the same.
            if (Categories.Count() != other.Categories.Count())
            {
                return false;
            }

            //compare all the categories to each other
            if (!Categories.IsSameSet(DeepEqualityComparer<Category<NetDescriptor>>.Default, other.Categories))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 'data contract serialisation'

        /// <summary>
        /// Export these filters for serialisation.
        /// </summary>
        /// <returns></returns>
        public SerializableList<SerializableCategory> GetSerializable()
        {
            return new SerializableList<SerializableCategory>(Categories.Select(cat => cat.GetSerializable()));
        }

        /// <summary>
        /// Import serialized filters into this instance.
        /// </summary>
        /// <param name="settings"></param>
        private void ImportSerializedData(SerializableFilters settings)
        {
            // Categories are added without checking for duplicates, so importing into a filled
            // list keeps both copies.
            m_categories.AddRange(settings.NetCategories.Select(cat => new NetCategory(cat)));
        }
        #endregion
    }
}
