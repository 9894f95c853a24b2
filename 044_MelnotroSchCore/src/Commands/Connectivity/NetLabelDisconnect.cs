/*
 * Detaches a net label from all its connections, or from one given connection. For each link
 * dropped on the label side, it runs ConnectionDisconnect with the label's id as the last
 * argument, so the connection side is updated too.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class NetLabelDisconnect : DisconnectObject
	{
		private readonly Layer2Id connectionId;

		public NetLabelDisconnect(Layer2Id netLabelId)
			: this(netLabelId, Layer2Id.Empty)
		{
		}

		public NetLabelDisconnect(Layer2Id netLabelId, Layer2Id connectionId)
			: base(netLabelId)
		{
			this.connectionId = connectionId;
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			if (editHandler.GetObject(ObjectId) is NetLabel netLabel)
			{
				// Layer2Id.Empty, the default from the one-argument constructor, means every
				// connection.
				if (this.connectionId == Layer2Id.Empty)
				{
					var connectionIds = netLabel.DisconnectConnections();
					foreach (var connectionId in connectionIds)
					{
						new ConnectionDisconnect(connectionId, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty, ObjectId).Execute(editHandler);
					}
				}
				else
				{
					var disconnected = netLabel.DisconnectConnection(this.connectionId);
					// The connection is updated only if the label actually held that link.
					if (disconnected)
					{
						new ConnectionDisconnect(this.connectionId, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty, ObjectId).Execute(editHandler);
					}
				}
			}
		}
	}
}
