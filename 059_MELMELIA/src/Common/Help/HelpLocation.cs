/*
 * Holds a help file name and topic pair, fixed once constructed.
 */
namespace MELMELIA.Common.Help
{
	public class HelpLocation
	{
		public string Filename { get; private set; }
		public string Topic { get; private set; }

		public HelpLocation(string filename, string topic)
		{
			Filename = filename;
			Topic = topic;
		}
	}
}
