/*
 * Holds a plus and a minus port reference. Type stays at its default until assigned after
 * construction.
 */
namespace MELMELIA.Bsdl.Parser
{
	internal class PortGroup
	{
		public PortRef       PortPlus { get; }
		public PortRef       PortMinus { get; }
		public PortGroupType Type { get; set; }

		public PortGroup(PortRef plus, PortRef minus)
		{
			PortPlus = plus;
			PortMinus = minus;
		}
	}
}
