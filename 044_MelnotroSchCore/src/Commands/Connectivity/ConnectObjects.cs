/*
 * Abstract base that groups the commands linking two objects; it adds no members.
 */
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public abstract class ConnectObjects : Command
    {
    }
}
