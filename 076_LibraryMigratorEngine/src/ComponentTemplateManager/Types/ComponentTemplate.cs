/*
 * Models a component template built from one or more source libraries: a component type name, a
 * cloned parameter list and a datasheet count, plus item, revision and folder identifiers and
 * release flags set by callers. Source libraries are kept in a list without duplicates, and the
 * first one that is neither skipped nor split decides the folder path. Violations collected on the
 * template block release when any of them is an error or a warning.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Violations;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine.ComponentTemplateManager.Types
{
    public class ComponentTemplate
    {
        #region Propeties

        public List<Library> SourceLibraryList { get; }

        public string Name { get; set; }

        public string ComponentTypeName { get; }

        public List<ComponentTemplateParameter> ParameterList { get; }

        public int DatasheetCount { get; }

        public string ItemHrid { get; set; }

        public string ItemGuid { get; set; }

        public string RevisionGuid { get; set; }

        public bool IsExistent { get; set; }

        public bool IsReleased { get; set; }

        public string Hash { get; set; }

        /// <summary>
        /// Empty when no source library qualifies or that library has no component entity setting;
        /// otherwise it is the component folder setting of the priority library, passed through
        /// CommonHelper.PrepareEntityPath.
        /// </summary>
        public virtual string FolderPath
        {
            get
            {
                Library library = PrioritySourceLibrary;
                if (library == null)
                {
                    return string.Empty;
                }

                EntityTypeSetting setting = library.Settings.GetEntityTypeSetting(EntityType.Component);
                if (setting == null)
                {
                    return string.Empty;
                }

                return CommonHelper.PrepareEntityPath(library, setting.FolderPath.Value, true);
            }
        }

        public string FolderGuid { get; set; }

        public bool IsMustBeReleased { get; set; }

        public bool IsMigrated { get; set; }

        public List<ViolationComponentTemplateBase> ViolationList { get; }

        /// <summary>
        /// False as soon as one violation has Error or Warning level; violations at other levels do
        /// not block release.
        /// </summary>
        public bool CanBeReleased => 
            !ViolationList.Any(i => i.Level == ViolationLevel.Error || i.Level == ViolationLevel.Warning);

        /// <summary>
        /// The first library in insertion order that is neither skipped nor split, or null if there
        /// is none.
        /// </summary>
        public Library PrioritySourceLibrary => 
            SourceLibraryList.FirstOrDefault(i => !i.Settings.IsSkipped && !i.Settings.IsSplitted);

        public bool IsEmptySourceLibraryList => !SourceLibraryList.Any();

        #endregion

        #region Constructors

        public ComponentTemplate(string componentTypeName, List<ComponentTemplateParameter> parameterList, int datasheetCount)
        {
            ComponentTypeName = componentTypeName;

            ParameterList = new List<ComponentTemplateParameter>();
            // Stores clones of the given parameters rather than the caller's objects; a null list
            // leaves the template with no parameters.
            parameterList?.ForEach(i => ParameterList.Add(i.Clone() as ComponentTemplateParameter));

            DatasheetCount = datasheetCount;
            SourceLibraryList = new List<Library>();
            ViolationList = new List<ViolationComponentTemplateBase>();
        }

        #endregion

        #region Public

        /// <summary>
        /// Null libraries and libraries already present are ignored, so each library appears once.
        /// </summary>
        public void AddSourceLibrary(Library library)
        {
            if (library != null && !SourceLibraryList.Contains(library))
            {
                SourceLibraryList.Add(library);
            }
        }

        public void RemoveSourceLibrary(Library library)
        {
            if (library != null && SourceLibraryList.Contains(library))
            {
                SourceLibraryList.Remove(library);
            }
        }

        public bool IsContainsSourceLibrary(Library library) => SourceLibraryList.Contains(library);

        /// <summary>
        /// True when the given data fits into this template. The type names must match, the
        /// template must have at least as many datasheets, and every given parameter must have a
        /// template parameter with the same name and type guid; extra template parameters do not
        /// matter. For example, a template with 2 datasheets accepts data with 1 datasheet but
        /// refuses data with 3.
        /// </summary>
        public bool IsDataIncluded(string componentTypeName, List<ComponentTemplateParameter> parameterList, int datasheetCount)
        {
            // A template that already exists never takes in new data.
            if (IsExistent)
            {
                return false;
            }

            if (!Utils.IsSameText(componentTypeName, ComponentTypeName))
            {
                return false;
            }

            if (datasheetCount > DatasheetCount)
            {
                return false;
            }

            // A null parameter list skips the parameter check.
            if (parameterList != null)
            {
                foreach (ComponentTemplateParameter parameter in parameterList)
                {
                    ComponentTemplateParameter item = ParameterList.FirstOrDefault(i =>
                        Utils.IsSameText(i.Name, parameter.Name) && Utils.IsSameText(i.TypeGuid, parameter.TypeGuid));
                    if (item == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
