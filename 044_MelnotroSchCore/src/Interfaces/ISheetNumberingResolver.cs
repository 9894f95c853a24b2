/*
 * Reports a sheet number for each Layer2Id as a dictionary, plus the total sheet count.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Interfaces
{
    public interface ISheetNumberingResolver
    {
        Dictionary<Layer2Id, int> GetSheetNumbering();
        int GetTotalSheetsNumber();
    }
}
