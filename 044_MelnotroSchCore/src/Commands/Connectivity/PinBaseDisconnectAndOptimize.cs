/*
 * Disconnects a pin the way its base class does, then asks the pin's connection to optimize itself
 * at the pin's location. The pin comes from GetObjectOriginal, and the connection is looked up
 * before base.Execute runs. A pin with no connection, or whose connection cannot be found, is not
 * disconnected at all.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Utils;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class PinBaseDisconnectAndOptimize : PinBaseDisconnect
    {
        public PinBaseDisconnectAndOptimize(Layer2Id pinId) : base(pinId)
        {
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObjectOriginal(ObjectId) is PinBase pin) {
                if (pin.HasConnection()) {
                    if (editHandler.GetObject(pin.GetConnectionId()) is Connection connection) {
                        base.Execute(editHandler);
                        connection.OptimizeConnectionAtPoint(pin.Location);
                    }
                }
            }
        }
    }
}
