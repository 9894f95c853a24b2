/*
 * Finds component definitions for alternate library links in a project's variant library file.
 * Lookups first try components imported one at a time, and those are cached by name or design item
 * ID with case-insensitive keys. Failing that, the component list of the whole loaded library is
 * scanned for one with matching identity fields. LoadVariantLibrary reloads the file and empties
 * the cache, and the constructor calls it once.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;
using NLog;
using RT_SchDataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using System.IO;

namespace Melnotro.Sch.Core.Model
{
    public class VariantLibraryCache
    {
        private readonly string variantLibraryPath;
        private ISchDataLibrary variantLibrary;
        
        private readonly Dictionary<string, PartDefinition> variantLibraryComponents = new Dictionary<string, PartDefinition>(StringComparer.OrdinalIgnoreCase);

        public VariantLibraryCache(string projectPath)
        {
            // The path is the project path with "Variants" appended directly, with no separator
            // added.
            variantLibraryPath = projectPath + "Variants";
            LoadVariantLibrary();
        }

        /// <summary>
        /// A missing file sets the library to null; an existing file that fails to read keeps
        /// whatever library was loaded before. The cache is cleared in every case, so imports made
        /// against an older file are not reused.
        /// </summary>
        public void LoadVariantLibrary()
        {
            if (File.Exists(variantLibraryPath))
            {
                if (SchDataModelAccess.ReadSchLib(variantLibraryPath, out var variantLib))
                {
                    variantLibrary = variantLib;
                }
            }
            else
            {
                variantLibrary = null;
            }

            variantLibraryComponents.Clear();
        }

        public bool GetComponentFromVariantLibrary(Project.AlternateLibraryLink altLibraryLink, out PartDefinition partDefinition)
        {
            bool found = false;
            partDefinition = null;

            if (File.Exists(variantLibraryPath))
            {
                // For a database library source, the cache key is the link's symbol reference and
                // an import counts only if its design item ID matches. For other sources, the key
                // is the design item ID and the component's source library name must match the
                // link's library identifier. Only verified imports are cached, and both kinds
                // share one dictionary.
                if (FileExtensionsHelper.IsDbLibraryFile(altLibraryLink.SourceLibraryName))
                {
                    string componentName = altLibraryLink.SymbolReference;
                    if (variantLibraryComponents.TryGetValue(componentName, out partDefinition))
                    {
                        found = true;
                    }
                    else
                    {
                        if (SchDataModelAccess.ImportComponent(variantLibraryPath, componentName, out partDefinition))
                        {
                            ISchDataComponent component = partDefinition.SchData;
                            if (component.GetDesignItemId().Equals(altLibraryLink.DesignItemId,
                                StringComparison.OrdinalIgnoreCase))
                            {
                                variantLibraryComponents[componentName] = partDefinition;
                                found = true;
                            }
                        }
                    }
                }
                else
                {
                    string componentId = altLibraryLink.DesignItemId;
                    if (variantLibraryComponents.TryGetValue(componentId, out partDefinition))
                    {
                        found = true;
                    }
                    else
                    {
                        if (SchDataModelAccess.ImportComponent(variantLibraryPath, componentId, out partDefinition))
                        {
                            ISchDataComponent component = partDefinition.SchData;
                            if (component.GetSourceLibraryName().Equals(altLibraryLink.LibraryIdentifier,
                                StringComparison.OrdinalIgnoreCase))
                            {
                                variantLibraryComponents[componentId] = partDefinition;
                                found = true;
                            }
                        }
                    }
                }
            }

            // This scan runs only when the direct import failed or the file is missing while a
            // library is still loaded. Vault-linked links match on vault, item and revision GUIDs;
            // others match on design item ID, source library name and table name.
            if (found == false && variantLibrary != null)
            {
                ISchDataObjectList list = variantLibrary.GetComponentList();
                foreach (ISchDataComponent component in SchematicUtils
                             .GetObjects<ISchDataComponent>(list.Count(), list.Get))
                {
                    bool match;
                    if (altLibraryLink.IsLinkedToVault())
                    {
                        match = altLibraryLink.VaultGuid.Equals(component.GetVaultGUID(), StringComparison.OrdinalIgnoreCase)
                                && altLibraryLink.ItemGuid.Equals(component.GetItemGUID(), StringComparison.OrdinalIgnoreCase)
                                && altLibraryLink.RevisionGuid.Equals(component.GetRevisionGUID(), StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        match = altLibraryLink.DesignItemId.Equals(component.GetDesignItemId(),
                                    StringComparison.OrdinalIgnoreCase)
                                && altLibraryLink.SourceLibraryName.Equals(component.GetSourceLibraryName(),
                                    StringComparison.OrdinalIgnoreCase)
                                && altLibraryLink.DatabaseTableName.Equals(component.GetDatabaseTableName(),
                                    StringComparison.OrdinalIgnoreCase);
                    }

                    if (match)
                    {
                        // The first match is built into a new part definition and is not added to
                        // the cache, so a later call scans again.
                        partDefinition = ModelBuilder.BuildPartDefinition(component);
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }
    }
}
