/*
 * Supplies a list of DocumentInfo entries, and ISchematicReader.LoadSchematics takes this
 * provider.
 */
using System.Collections.Generic;
using Melnotro.Sch.Data.Project;
using Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils
{
    public interface IProjectInfoProvider
    {
        List<DocumentInfo> GetDocumentInfoList();
    }
}
