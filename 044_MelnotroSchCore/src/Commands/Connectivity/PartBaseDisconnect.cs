/*
 * Disconnects each pin of a part that has a connection, using the disconnect command the factory
 * gives for the pin's runtime type. Pins without a connection are skipped.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
	public class PartBaseDisconnect : DisconnectObject
	{
		public PartBaseDisconnect(Layer2Id partId)
			: this(partId, Layer2Id.Empty)
		{
		}

		public PartBaseDisconnect(Layer2Id partId, Layer2Id pinId)
			: base(partId)
		{
		}

		public override void Execute(ModelEditHandler editHandler)
		{
			if (editHandler.GetObject(ObjectId) is PartBase part)
			{
				foreach (PinBase pinBase in part.GetPinsBase(true))
				{
					if (pinBase.HasConnection())
					{
						var command = CommandsFactory.Instance.GetDisconnectCommand(pinBase.GetType(), pinBase.Id);
						command.Execute(editHandler);
					}
				}
			}
		}
	}
}
