using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>
    /// The environment the process started with, kept so that child processes can be given a
    /// clean environment (<see cref="ProcessJobInfo.UseCleanEnvironment"/>).
    /// </summary>
    public static class EnvVars
    {
        private static Dictionary<string, string> s_initial;

        public static IReadOnlyDictionary<string, string> Initial => s_initial;

        public static void Initialise()
        {
            if (s_initial != null)
                return;
            var vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry entry in Environment.GetEnvironmentVariables())
                vars[(string)entry.Key] = (string)entry.Value;
            s_initial = vars;
        }
    }
}
