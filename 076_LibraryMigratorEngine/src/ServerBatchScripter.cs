/*
 * Collects vault scripts, each opened as an atomic group under a fresh upper-case GUID id. It then
 * runs all collected scripts concurrently and returns every id paired with its asynchronous
 * result. Callers fill each script returned by AddScript before calling ExecuteAsync. The list is
 * kept after execution until Clear is called.
 */
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LibraryMigrator.Engine
{
    public class ServerBatchScripter
    {
        private const int ExecuteTimeout = 600000;

        IEDMS_Vault vault;
        List<Tuple<string, IEDM_Script>> scriptInfoList;

        public ServerBatchScripter(IEDMS_Vault vault)
        {
            this.vault = vault ?? throw new ArgumentNullException("vault");
            scriptInfoList = new List<Tuple<string, IEDM_Script>>();
        }

        public IEDM_Script AddScript(out string id)
        {
            id = Guid.NewGuid().ToString().ToUpper();

            IEDM_Script script = vault.CreateScript();
            script.StartAtomicGroup(id);
            // Each later script gets a longer timeout, equal to ExecuteTimeout times its position:
            // the first gets 600000 and the third gets 1800000.
            script.SetTimeOut(ExecuteTimeout * (scriptInfoList.Count + 1));

            scriptInfoList.Add(new Tuple<string, IEDM_Script>(id, script));
            return script;
        }

        public void Clear()
        {
            scriptInfoList.Clear();
        }

        public async Task<List<Tuple<string, IEDM_AsyncScriptResult>>> ExecuteAsync()
        {
            var execList = new List<Tuple<string, Task<IEDM_AsyncScriptResult>>>();
            foreach (var i in scriptInfoList)
            {
                IEDM_Script script = i.Item2;
                Task<IEDM_AsyncScriptResult> task = Task<IEDM_AsyncScriptResult>.Factory.FromAsync(script.BeginExecute, script.EndExecute, null);
                execList.Add(new Tuple<string, Task<IEDM_AsyncScriptResult>>(i.Item1, task));
            }

            // Results are read only after every task has finished; if any task faulted, this await
            // throws.
            await Task.WhenAll(execList.Select(t => t.Item2));

            return execList.Select(result => new Tuple<string, IEDM_AsyncScriptResult>(result.Item1, result.Item2.Result)).ToList();
        }
    }
}
