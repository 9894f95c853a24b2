/*
 * Lists the harness IDs defined in the project that owns the document at the given path. Any null
 * step in the chain, from workspace through document and project to harness definition list, gives
 * an empty list. A project that is not a signal-harness project also gives an empty list.
 */
using System.Collections.Generic;
using Melnotro.Edp.Interfaces.DataHelpers;
using RT_Workspace;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public class SchHelperService : ISchHelperService
    {
        public IEnumerable<string> GetHarnessListFromProject(string fileName)
        {
            List<string> res = new List<string>();
            var list = (DXP.GlobalVars.Client.GetDXPWorkspace()?.DM_GetDocumentFromPath(fileName)?.DM_Project() as ISignalHarnessProject)?.DM_GetHarnessDefinitionList();
            if (list != null)
            {
                // The definitions are loaded before the count is read, so the count reflects the
                // loaded set.
                list.DM_LoadHarnessDefinitions();
                for (int i = 0; i < list.DM_GetState_HarnessDefinitionCount(); i++)
                {
                    IHarnessDefinition c = list.DM_GetState_HarnessDefinition_ByIndex(i);
                    // Null entries are skipped, so the result may be shorter than the definition
                    // count.
                    if (c != null)
                    {
                        res.Add(c.DM_GetState_HarnessID());
                    }
                }
            }

            return res;
        }
    }
}
