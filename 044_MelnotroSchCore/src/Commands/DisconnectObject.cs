using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    /// <summary>
    /// Abstract base for disconnect commands. It only stores the target id, exposed to subclasses
    /// as ObjectId.
    /// </summary>
    public abstract class DisconnectObject : Command
    {
        protected Layer2Id ObjectId { get; }

        protected DisconnectObject(Layer2Id objectId)
        {
            ObjectId = objectId;
        }
    }
}
