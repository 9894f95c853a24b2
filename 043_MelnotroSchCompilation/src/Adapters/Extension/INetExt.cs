/*
 * Declares one read-write string property that lets callers replace a net's name.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.Base;
using Melnotro.Sch.Data.Model;
using Melnotro.Sch.Interfaces;
using Melnotro.Sch.Interfaces.Items;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public interface INetExt
    {
        string OverrideNetName { get; set; }
    }
}
