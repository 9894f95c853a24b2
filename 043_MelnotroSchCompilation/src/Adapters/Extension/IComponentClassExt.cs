/*
 * Declares how a component class exposes the room linked to it.
 */
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.Extension
{
    public interface IComponentClassExt
    {
        IRoom GetRoom();
    }
}
