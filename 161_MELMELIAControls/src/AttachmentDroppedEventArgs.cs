/*
 * Carries a dropped attachment's file name and content stream to event handlers, both fixed at
 * construction.
 */
using System;
using System.IO;

namespace MELMELIA.Controls
{
	public class AttachmentDroppedEventArgs : EventArgs
	{
		public string Filename { get; }
		public Stream FileContents { get; }

		public AttachmentDroppedEventArgs( string filename, Stream fileContents )
		{
			Filename = filename;
			FileContents = fileContents;
		}
	}
}
