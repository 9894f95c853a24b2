using System;
using System.Collections.Generic;
using System.Linq;

// Host constants of Rt_EDMS that the parts refer to.
namespace Rt_EDMS
{
    public static class Consts
    {
        /// <summary>The names of the vault special strings, as parameters of documents and reports carry them.</summary>
        public static readonly IReadOnlyDictionary<TEDM_SpecialString, string> cEDM_SpecialStrings =
            Enum.GetValues(typeof(TEDM_SpecialString)).Cast<TEDM_SpecialString>().ToDictionary(s => s, s => s.ToString());
    }
}
