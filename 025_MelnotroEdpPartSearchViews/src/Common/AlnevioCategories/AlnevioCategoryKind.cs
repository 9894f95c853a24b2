/*
 * Filters category lists down to a fixed set of top-level category ids and sorts them into a fixed
 * display order. Each order array becomes a map from id string to its position, and that map
 * serves as both the membership test and the sort key. GetStartupCategories works on the
 * subcategories of view-model categories. GetAvailableCategories works on a tree's root items
 * after a synthetic custom-parts root has been appended.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;

namespace Melnotro.Edp.PartSearch.Views.Common.AlnevioCategories
{
    public static class AlnevioCategoryKind
    {
        /// <summary>
        /// Must stay above the order arrays, because static initializers run in text order and
        /// moving it below AllAvailableCategoryOrder would put null into that array. Its text,
        /// "5000000", matches the numeric Id given to the synthetic root in GetRootCategories.
        /// </summary>
        public static readonly string CustomDatabaseParts = (5000000).ToString(System.Globalization.CultureInfo.InvariantCulture);

        private static readonly string[] StartupScreenCategoryOrder =
        {
            PassiveComponents,
            Connectors,
            DiscreteSemiconductors,
            IntegratedCircuits,
            Optoelectronics,
            CircuitProtection,
            Sensors,
            Electromechanical,
            PowerProducts,
            CablesAndWire
        };

        /// <summary>
        /// Holds the startup categories followed by the custom-parts id, so the custom entry always
        /// sorts last, at position 10.
        /// </summary>
        private static readonly string[] AllAvailableCategoryOrder =
            StartupScreenCategoryOrder
                .Concat(new[]
                {
                    CustomDatabaseParts
                })
                .ToArray();

        public const string ToolsSupplies = "1102";

        public const string DiscreteSemiconductors = "1064";
        public const string TestEquipment = "1065";

        public const string CircuitProtection = "1070";
        public const string MachiningDrill = "1101";

        public const string Sensors = "1110";

        public const string PassiveComponents = "1119";
        public const string Connectors = "1120";
        public const string Optoelectronics = "1132";
        public const string PowerProducts = "1151";
        public const string Electromechanical = "1153";
        public const string CablesAndWire = "1179";

        public const string IntegratedCircuits = "1156";
        public const string Resistors = "1093";
        public const string Capacitors = "1268";
        public const string IndustrialControl = "1232";
        public const string Uncategorized = "2000";
        public const string AllStub = "99999";

        /// <summary>
        /// Maps each id to its index, for example Connectors "1120" to 1. ToDictionary throws if an
        /// order array ever holds the same id twice.
        /// </summary>
        private static readonly IDictionary<string, int> StartupScreenCategories = StartupScreenCategoryOrder
            .Select((category, index) => new { category, index })
            .ToDictionary(item => item.category, item => item.index);

        private static readonly IDictionary<string, int> AllAvailableCategories = AllAvailableCategoryOrder
            .Select((category, index) => new { category, index })
            .ToDictionary(item => item.category, item => item.index);

        public static IReadOnlyCollection<CategoryViewModel> GetStartupCategories(
            IEnumerable<CategoryViewModel> categories)
        {
            // Flattens only one level, so only direct subcategories of the passed categories are
            // considered. Ids are compared as strings, and ids missing from the startup order are
            // dropped.
            return categories
                .SelectMany(category => category.SubCategories)
                .Where(category => StartupScreenCategories.ContainsKey(category.Id.ToString()))
                .OrderBy(category => StartupScreenCategories[category.Id.ToString()])
                .ToList();
        }
        public static IReadOnlyCollection<CategoriesTreeItem> GetAvailableCategories(CategoriesTree source)
        {
            return GetRootCategories(source)
                .Where(category => AllAvailableCategories.ContainsKey(category.Id.ToString()))
                .OrderBy(category => AllAvailableCategories[category.Id.ToString()])
                .ToList();
        }

        /// <summary>
        /// Works on a copy so that source.RootItems is left unchanged. Adds an entry with Id
        /// 5000000 when none exists, so the custom-parts category is offered even when the tree
        /// lacks it.
        /// </summary>
        private static IList<CategoriesTreeItem> GetRootCategories(CategoriesTree source)
        {
            var rootItems = new List<CategoriesTreeItem>(source.RootItems);
            if (rootItems.Any(item => item.Id == 5000000))
            {
                return rootItems;
            }

            rootItems.Add(new CategoriesTreeItem
            {
                Id = 5000000,
                Name = "Custom Parts Provider",
                Children = new List<CategoriesTreeItem>(0)
            });

            return rootItems;
        }
    }
}
