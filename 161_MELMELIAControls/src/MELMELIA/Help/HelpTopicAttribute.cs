/*
 * An attribute placed, possibly several times, on classes or fields to name a help topic and an
 * optional help file. ToString gives only the topic when no file is set.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Help
{
	[AttributeUsage( AttributeTargets.Class | AttributeTargets.Field, AllowMultiple = true )]
	public sealed class HelpTopicAttribute : Attribute
	{
		/// <summary>
		/// Unlike the other constructors, this one leaves AppId at its type's default value instead
		/// of AppId.Dft.
		/// </summary>
		public HelpTopicAttribute()
		{
		}

		/// <summary>
		/// Passes an empty help file, so ToString returns just the topic.
		/// </summary>
		public HelpTopicAttribute( String topic ) :
			this( String.Empty, topic )
		{
		}

		public HelpTopicAttribute( String helpFile, String topic )
		{
			HelpFile = helpFile;
			Topic = topic;
			AppId = AppId.Dft;
		}

		public AppId AppId { get; set; }
		public String HelpFile { get; set; }
		public String Topic { get; set; }

		public override String ToString()
		{
			return String.IsNullOrEmpty( HelpFile ) ? Topic : HelpFile + "::" + Topic;
		}
	}
}
