/*
 * Returns the harness names for a project given its file name.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.Interfaces.DataHelpers
{
    public interface ISchHelperService
    {
        IEnumerable<string> GetHarnessListFromProject(string fileName);
    }
}
