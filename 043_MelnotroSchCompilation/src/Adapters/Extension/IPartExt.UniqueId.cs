/*
 * Adds two write-only setters to the partial interface, one for a unique id name and one for a
 * path.
 */
using Melnotro.Sch.Base.Components;
using Melnotro.Sch.Interfaces.Items;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public partial interface IPartExt
    {
        void SetUniqueIdName(string value);
        void SetUniqueIdPath(string value);
    }
}
