/*
 * Plain net connection that reports ConnectionType.eNet and sends visitors to its own Visit
 * overload.
 */
namespace Melnotro.Sch.Core.Design
{
	public class Net : Connection
	{
		public Net(Layer2Id id)
			: base(id)
		{
		}

		public Net(Net net)
			: base(net)
		{
		}

		/// <inheritdoc/>
		public override ConnectionType GetConnectionType()
		{
			return ConnectionType.eNet;
		}

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		public override void Accept(ISchObjectVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
