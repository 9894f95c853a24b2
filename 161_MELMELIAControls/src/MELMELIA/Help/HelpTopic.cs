/*
 * An immutable help file and topic pair whose ToString yields "file::topic". The attribute
 * constructor takes the file from the attribute, falling back to the given default file.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Help
{
	public class HelpTopic
	{
		public HelpTopic(String filename, String topic)
		{
			Filename = Guard.AgainstNullOrEmptyString(filename, "filename");
			Topic = Guard.AgainstNull(topic, "topic");
		}

		/// <summary>
		/// A null or empty HelpFile on the attribute selects defaultHelpFile.
		/// </summary>
		public HelpTopic(HelpTopicAttribute attr, String defaultHelpFile) :
			this( String.IsNullOrEmpty(attr.HelpFile) ? defaultHelpFile : attr.HelpFile,
				  attr.Topic )
		{
		}

		public override String ToString()
		{
			return Filename + "::" + Topic;
		}

		public String Filename { get; }
		public String Topic { get; }

		/// <summary>The contents page of the layout viewer's help (the topic of its main window).</summary>
		public static HelpTopic LayoutViewerContents { get; } = new HelpTopic("layoutviewer.belritix", "/layoutviewer.html");
	}
}
