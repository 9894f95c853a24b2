/*
 * Joins two pins so that they share one connection. If only the second pin has a connection, the
 * pins are swapped. A pin already on an empty connection gets the other pin joined to it.
 * Otherwise a new empty net, or an empty signal harness, is made at the first pin's location. It
 * is added through the add command, both pins are connected to it by factory commands, and its id
 * is registered for auto-connect.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Utils;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class PinPinConnect : Command
	{
		private readonly Layer2Id pin1Id;
		private readonly Layer2Id pin2Id;

		public PinPinConnect(Layer2Id pin1Id, Layer2Id pin2Id)
		{
			this.pin1Id = pin1Id;
			this.pin2Id = pin2Id;
		}

		private Connection ConnectPins(PinBase pin1, PinBase pin2, ModelEditHandler editHandler)
		{
			var connectionId1 = pin1.GetConnectionId();
			var connectionId2 = pin2.GetConnectionId();
			// Example: pin1 is free and pin2 is on net N, so the call repeats with pin2 first,
			// letting N be reused. The swapped call has a non-empty first id, so it cannot swap
			// again.
			if (connectionId1 == Layer2Id.Empty && connectionId2 != Layer2Id.Empty)
			{
				return ConnectPins(pin2, pin1, editHandler);
			}

			var allowToConnectEmptyConnection = pin1.AllowToConnectEmptyConnection() && pin2.AllowToConnectEmptyConnection();
			if (!allowToConnectEmptyConnection)
			{
				return null;
			}

			if (connectionId1 != Layer2Id.Empty)
			{
				// Pins already on the same connection need nothing done.
				if (connectionId1 == connectionId2)
				{
					return null;
				}

				var connection = editHandler.GetObject(connectionId1) as Connection;
				if (connection is IConnectionEmpty connectionEmpty)
				{
					// Use existing empty connection for other pin.
					CommandsFactory.Instance.GetConnectCommand<PinBase, Connection>(pin2.Id, connection.Id)
						.Execute(editHandler);
					// Null is returned although the pins are now joined; a non-null result only
					// means a new connection was made.
					return null;
				}

				// Disconnect from one connection to use only empty connection for connection to other pin.
				new PinBaseDisconnect(pin1.Id).Execute(editHandler);
			}

			var connectionObjId = editHandler.IdGenerator.NewId();
			var connectionUid = editHandler.IdGenerator.NewId();
			Connection newConnection;
			// If either pin has a defined harness type, a signal harness is made instead of a net.
			if (HarnessTypeUtils.HasDefinedHarnessType(pin1) || HarnessTypeUtils.HasDefinedHarnessType(pin2))
			{
				newConnection = new SignalHarnessEmpty(connectionObjId, pin1.Location, connectionUid);
			}
			else
			{
				newConnection = new NetEmpty(connectionObjId, pin1.Location, connectionUid);
			}

			// The new connection is stored in the handler first, so the add and connect commands
			// that follow can find it.
			editHandler.AddOrUpdateObject(newConnection);
			CommandsFactory.Instance.GetAddCommand(newConnection).Execute(editHandler);
			CommandsFactory.Instance.GetConnectCommand(pin1.GetType(), pin1.Id, newConnection.GetType(), newConnection.Id)
				.Execute(editHandler);
			CommandsFactory.Instance.GetConnectCommand(pin2.GetType(), pin2.Id, newConnection.GetType(), newConnection.Id)
				.Execute(editHandler);
			editHandler.RegisterAutoConnectObjectId(newConnection.Id);
			return newConnection;
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			if (editHandler.GetObject(this.pin1Id) is PinBase pin1Base)
			{
				if (editHandler.GetObject(this.pin2Id) is PinBase pin2Base)
				{
					ConnectPins(pin1Base, pin2Base, editHandler);
				}
			}
		}
	}
}
