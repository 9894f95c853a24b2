/*
 * Clears a pin's connection and, if it had one, runs ConnectionDisconnect with the pin's id so the
 * connection drops the pin as well.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class PinBaseDisconnect : DisconnectObject
	{
		public PinBaseDisconnect(Layer2Id pinId)
			: base(pinId)
		{
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			if (editHandler.GetObject(ObjectId) is PinBase pinBase)
			{
				var connectionId = pinBase.Disconnect();

				if (connectionId != Layer2Id.Empty)
				{
					new ConnectionDisconnect(connectionId, pinBase.Id, Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty).Execute(editHandler);
				}
			}
		}
	}
}
