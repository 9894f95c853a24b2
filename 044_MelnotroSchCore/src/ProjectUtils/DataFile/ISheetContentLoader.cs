/*
 * Loads one sheet file into DocumentContent, drawing ids from the supplied IIdGenerator.
 */
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public interface ISheetContentLoader
    {
        DocumentContent LoadSheet(string deviceFilePath, IIdGenerator idGenerator);
    }
}
