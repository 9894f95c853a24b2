/*
 * Attaches a pin to a connection at the pin's location, within the editor's connectivity
 * tolerance.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class PinConnectionConnect : ConnectObjects
	{
		private readonly Layer2Id pinId;
		private readonly Layer2Id connectionId;

		public PinConnectionConnect(Layer2Id pinId, Layer2Id connectionId)
		{
			this.pinId = pinId;
			this.connectionId = connectionId;
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			// Nothing happens if either id does not resolve to the needed type, or if the pin
			// already has a connection.
			if (editHandler.GetObject(this.pinId) is PinBase pinBase &&
				editHandler.GetObject(this.connectionId) is Connection connectionBase &&
				!pinBase.HasConnection())
			{
				var point = pinBase.Location;
				var connectivityTolerance = editHandler.GetConnectivityTolerance();
				var pinConnected = connectionBase.ConnectPin(point, this.pinId, editHandler.IdGenerator, connectivityTolerance);
				// The connection is asked first, and the pin records the connection only if the
				// connection accepted it.
				if (pinConnected)
				{
					pinBase.ConnectConnection(this.connectionId);
				}
			}
		}
	}
}
