/*
 * Pairs a name with its collection of port maps, whose keys match ignoring case.
 */
namespace MELMELIA.Bsdl.Parser
{
	internal class PinMapping
	{
		public string          Name { get; }
		public PortMapCollection PortMaps { get; }

		public PinMapping(string name, PortMapCollection maps)
		{
			Name = name;
			PortMaps = maps;
		}
	}
}
