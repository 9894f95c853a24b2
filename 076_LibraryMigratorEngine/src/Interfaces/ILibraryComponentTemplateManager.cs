/*
 * Exposes the component templates known to the template manager through a single get-only list
 * property.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;

namespace LibraryMigrator.Engine.Interfaces
{
    public interface ILibraryComponentTemplateManager
    {
        List<ComponentTemplate> TemplateList { get; }
    }
}
