/*
 * Returns model libraries of the given type. When the argument is omitted, Undefined is passed.
 */
using System.Collections.Generic;
using LibraryMigrator.Engine.ModelManager.Types;

namespace LibraryMigrator.Engine.Interfaces
{
    public interface ILibraryModelManager
    {
        List<LibraryModel> GetModelList(ModelLibraryType type = ModelLibraryType.Undefined);
    }
}
