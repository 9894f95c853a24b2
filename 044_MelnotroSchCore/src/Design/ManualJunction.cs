/*
 * Junction placed by hand, modelled as a net whose path is the same point twice, so it has a
 * single zero-length segment at its location.
 */
namespace Melnotro.Sch.Core.Design
{
	using Melnotro.Sch.Core.Interfaces;
	using RT_SchDataModel;

	public sealed class ManualJunction : Net
	{
		public new ISchDataJunction? SchData => this.GetSchData() as ISchDataJunction;

		public ManualJunction(Layer2Id id, Point location, IIdGenerator idGenerator)
			: base(id)
		{
			this.SetPath(new[] { location, location }, idGenerator);
			this.Location = location;
		}

		public ManualJunction(ManualJunction manualJunction)
			: base(manualJunction)
		{
		}

		public override void Accept(ISchObjectVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
