/*
 * Pairs a help file name with a topic; neither can be changed from outside the class after
 * construction.
 */
using System;

namespace MELMELIA.Help
{
	public class HelpLocation
	{
		public HelpLocation(String filename, String topic)
		{
			Filename = filename;
			Topic = topic;
		}

		public String Filename { get; private set; }
		public String Topic { get; private set; }
	}
}
