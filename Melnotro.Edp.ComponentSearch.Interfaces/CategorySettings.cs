using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings
{
    /// <summary>
    /// A component type (category tag) on the server, with the templates of components of that
    /// type and its sub-types. Id is the path of the type in the tree.
    /// </summary>
    public class CategoryTagInfo
    {
        public CategoryTagInfo(object id, string guid, string value, string parentGuid, IList<string> templatesIds,
            IEnumerable<CategoryTagInfo> subValues, bool templatesChanged = false)
        {
            Id = id;
            Guid = guid;
            Value = value;
            ParentGuid = parentGuid;
            TemplatesIds = templatesIds ?? new List<string>();
            SubValues = subValues ?? Enumerable.Empty<CategoryTagInfo>();
            TemplatesChanged = templatesChanged;
        }

        public object Id { get; }

        public string Guid { get; }

        public string Value { get; }

        public string ParentGuid { get; }

        public IList<string> TemplatesIds { get; }

        public IEnumerable<CategoryTagInfo> SubValues { get; }

        /// <summary>
        /// The templates of the type were changed by the user.
        /// </summary>
        public bool TemplatesChanged { get; }
    }

    /// <summary>
    /// A component template on the server and the component type it makes.
    /// </summary>
    public class TemplateInfo
    {
        public TemplateInfo(string name, string guid, string folderGuid, string folder, string componentTypeGuid)
        {
            Name = name;
            Guid = guid;
            FolderGuid = folderGuid;
            Folder = folder;
            ComponentTypeGuid = componentTypeGuid;
        }

        public string Name { get; }

        public string Guid { get; }

        public string FolderGuid { get; }

        public string Folder { get; }

        public string ComponentTypeGuid { get; private set; }

        /// <summary>
        /// Points the template to another component type.
        /// </summary>
        public void ChangeComponentTypeGuid(string componentTypeGuid)
        {
            ComponentTypeGuid = componentTypeGuid;
        }
    }

    /// <summary>
    /// Reads and changes the component types (and their templates) of one server.
    /// </summary>
    public interface IComponentSettingsServerInteraction
    {
        Task<CategoryTagInfo[]> GetAllCategories();

        CategoryTagInfo[] GetAllFolders();

        void AddNewCategories(CategoryTagInfo[] newCategoryInfos);

        Task AddNewCategoriesAsync(CategoryTagInfo[] newCategoryInfos);

        void RemoveCategories(CategoryTagInfo[] categoriesToDelete);

        void UpdateCategories(CategoryTagInfo[] categoriesToUpdate);

        Task UpdateCategoriesAsync(CategoryTagInfo[] categoriesToUpdate);

        bool CanDeleteCategory(CategoryTagInfo category);

        Task MergeComponentTypes(IList<CategoryTagInfo> sourceCategory, IList<TemplateInfo> templatesFromSourceCategories, CategoryTagInfo targetCategory);

        Task UpdateComponentTypesForTemplates(IList<TemplateInfo> updatedTemplates, bool existingComponentsUpdateNeeded);

        void UpdateCategoriesCache();

        void CheckCategoriesPermissions(out bool canAdd, out bool canUpdate, out bool canDelete);

        Task<IList<TemplateInfo>> GetAllAvailableTemplatesInfoAsync();
    }

    public interface IComponentSettingsServerInteractionFactory
    {
        IComponentSettingsServerInteraction GetSettingsServerInteraction(IAfsConnectionInfo connectionInfo);

        Task<IComponentSettingsServerInteraction> GetSettingsServerInteractionAsync(IAfsConnectionInfo connectionInfo);
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed
{
    /// <summary>
    /// Finds the items that use a component revision.
    /// </summary>
    public interface IWhereUsedManager
    {
        Task<List<IWhereUsedData>> GetWhereUsedAsync(string revisionGuid, string itemGuid);
    }
}
