/*
 * Links a net label and a connection in both directions. When the ids resolve to a NetLabel and a
 * Connection, the label records the connection and the connection records the label. If either
 * lookup fails the model is left as is.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class NetLabelConnectionConnect : ConnectObjects
    {
        private readonly Layer2Id netLabelId;
        private readonly Layer2Id connectionId;

        public NetLabelConnectionConnect(Layer2Id netLabelId, Layer2Id connectionId)
        {
            this.netLabelId = netLabelId;
            this.connectionId = connectionId;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(netLabelId) is NetLabel netLabel)
            {
                if (editHandler.GetObject(connectionId) is Design.Connection connection)
                {
                    netLabel.ConnectConnection(connectionId);
                    connection.ConnectNetLabel(netLabelId);
                }
            }
        }
    }
}
