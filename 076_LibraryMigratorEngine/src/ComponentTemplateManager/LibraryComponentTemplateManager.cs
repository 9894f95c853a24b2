/*
 * Keeps a shared list of component templates and records which libraries each one came from. Data
 * from a library is first offered to the existing templates through TryToUseExistentTemplate. If
 * none accepts it, CreateNewTemplate adds and names a new template, then merges into it every
 * non-existent template whose data it includes, taking over their source libraries. Templates from
 * CreateExistingTemplate are marked existent and are never merged or renamed. When removals or
 * merges drop templates, all non-existent templates are renamed in list order, and each new name
 * avoids, ignoring case, the names already given in that pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.ComponentTemplateManager
{
    public class LibraryComponentTemplateManager : ILibraryComponentTemplateManager
    {
        public List<ComponentTemplateManager.Types.ComponentTemplate> TemplateList { get; }

        public LibraryComponentTemplateManager()
        {
            TemplateList = new List<ComponentTemplateManager.Types.ComponentTemplate>();
        }

        /// <summary>
        /// Returns true only if some template's IsDataIncluded accepts the data; the first such
        /// template gets the library as a source and nothing is created.
        /// </summary>
        public bool TryToUseExistentTemplate(Library library, string componentTypeName, List<ComponentTemplateManager.Types.ComponentTemplateParameter> parameterList, int datasheetCount)
        {
            var template = TemplateList.FirstOrDefault(i => i.IsDataIncluded(componentTypeName, parameterList, datasheetCount));
            template?.AddSourceLibrary(library);
            return template != null;
        }

        public void CreateNewTemplate(Library library, string componentTypeName, List<ComponentTemplateManager.Types.ComponentTemplateParameter> parameterList, int datasheetCount)
        {
            var template = new ComponentTemplateManager.Types.ComponentTemplate(componentTypeName, parameterList, datasheetCount);
            // All current names, existent templates included, are reserved ignoring case, so an
            // existing "Resistor" also blocks "resistor".
            var usedNames = new HashSet<string>(TemplateList.Select(i => i.Name), StringComparer.OrdinalIgnoreCase);
            template.Name = GenerateTemplateName(library, componentTypeName, usedNames);
            template.AddSourceLibrary(library);
            TemplateList.Add(template);

            // This runs after the add, and the identity check skips the new template itself while
            // it absorbs the templates it covers.
            ReplaceTemplatesWith(template);
        }

        /// <summary>
        /// Registers a template already stored in the vault by its GUIDs, with an empty type name,
        /// null parameters and zero datasheets, and gives it no generated name.
        /// </summary>
        public void CreateExistingTemplate(Library library, string itemGuid, string revisionGuid)
        {
            var template = new ComponentTemplateManager.Types.ComponentTemplate(String.Empty, null, 0)
            {
                ItemGuid = itemGuid,
                RevisionGuid = revisionGuid,
                IsExistent = true,
                IsReleased = true
            };

            template.AddSourceLibrary(library);
            TemplateList.Add(template);
        }

        public void RemoveLibraryTemplates(Library library)
        {
            var needRebuildName = false;
            // ToList takes a snapshot so templates can be removed from TemplateList inside the
            // loop without breaking the enumeration.
            foreach (var template in TemplateList.Where(i => i.IsContainsSourceLibrary(library)).ToList())
            {
                template.RemoveSourceLibrary(library);
                if (template.IsEmptySourceLibraryList)
                {
                    TemplateList.Remove(template);
                    needRebuildName = true;
                }
            }

            if (needRebuildName)
            {
                RebuildTemplatesName();
            }
        }

        public List<ComponentTemplateManager.Types.ComponentTemplate> GetPrioritySourceLibraryTemplateList(Library library)
        {
            return TemplateList.Where(i => i.PrioritySourceLibrary == library).ToList();
        }

        public List<ComponentTemplateManager.Types.ComponentTemplate> GetIncludedSourceLibraryTemplateList(Library library)
        {
            return TemplateList.Where(i => i.IsContainsSourceLibrary(library)).ToList();
        }

        public void Clear()
        {
            TemplateList.Clear();
        }

        private void ReplaceTemplatesWith(ComponentTemplateManager.Types.ComponentTemplate template)
        {
            if (template.IsExistent)
            {
                return;
            }

            var needRebuildName = false;
            foreach (var i in TemplateList.ToList())
            {
                // A template is absorbed only when both are non-existent, it is not the new one,
                // and the new template's IsDataIncluded accepts its type name, parameters and
                // datasheet count; its sources move over before it is removed.
                if (!i.IsExistent && i != template && template.IsDataIncluded(i.ComponentTypeName, i.ParameterList, i.DatasheetCount))
                {
                    foreach (var sourceLibrary in i.SourceLibraryList)
                    {
                        template.AddSourceLibrary(sourceLibrary);
                    }
                    TemplateList.Remove(i);
                    needRebuildName = true;
                }
            }

            if (needRebuildName)
            {
                RebuildTemplatesName();
            }
        }

        /// <summary>
        /// Earlier templates in the list get first claim on a name, so two "Capacitor" templates
        /// become "Capacitor" and then a library-prefixed or indexed name.
        /// </summary>
        private void RebuildTemplatesName()
        {
            var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var template in TemplateList)
            {
                if (!template.IsExistent)
                {
                    template.Name = GenerateTemplateName(template.PrioritySourceLibrary, template.ComponentTypeName, usedNames);
                    usedNames.Add(template.Name);
                }
            }
        }

        /// <summary>
        /// The candidates are tried in order: the type name, a library-prefixed name, the default,
        /// and then numbered variants. For example, type "Diode" from a library with NativeName
        /// "Lib" and TableName "T", with "Diode" and "Lib.T.Diode" both taken, gives "Lib.T.Diode
        /// 1".
        /// </summary>
        private string GenerateTemplateName(Library library, string componentTypeName, HashSet<string> usedNames)
        {
            var name = componentTypeName;
            if (!string.IsNullOrEmpty(name) && !usedNames.Contains(name))
            {
                // Use name as is if name is not empty and it's unique
                return name;
            }

            if (library != null)
            {
                var templatePrefix = string.IsNullOrEmpty(library.TableName) ? library.NativeName ?? "" : library.NativeName + "." + library.TableName;
                // An empty type name falls back to the prefix plus Category if there is one, e.g.
                // "Lib.T.Passive".
                name = string.IsNullOrEmpty(name) ? (string.IsNullOrEmpty(library.Category) ? templatePrefix : templatePrefix + "." + library.Category) : templatePrefix + "." + name;
                if (!usedNames.Contains(name))
                {
                    // Return library-based name if not empty and it's unique
                    return name;
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                // Try default name if name is empty
                name = "Component Template";
                if (!usedNames.Contains(name))
                {
                    return name;
                }
            }

            // Numbering starts at 1 and stops at the first unused suffix, e.g. "Component Template
            // 2" when the default and "Component Template 1" are taken.
            var index = 1;
            while (true)
            {
                var indexedName = String.Format("{0} {1}", name, index);
                if (!usedNames.Contains(indexedName))
                {
                    // Use indexed-based name
                    return indexedName;
                }

                // Generate new indexed-based name
                ++index;
            }
        }
    }
}
