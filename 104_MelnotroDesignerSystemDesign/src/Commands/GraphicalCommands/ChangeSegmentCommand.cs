/*
 * Wraps one segment's recorded edit as an undoable command: Execute asks the region to replace the
 * segment with the state's new copy, and saves the state only when the region reports success.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
	public class ChangeSegmentCommand : ICommand
	{
		public ChangeSegmentCommand(RegionDocumentItem region, SegmentState segment)
		{
			if(region == null)
			{
				throw new ArgumentNullException(nameof(region));
			}

			if(segment == null)
			{
				throw new ArgumentNullException(nameof(segment));
			}

			Region = region;
			Segment = segment;
		}

		private RegionDocumentItem Region { get; }

		private SegmentState Segment { get; }

		public void Execute()
		{
			if(Region.ReplaceSegment(Segment.Segment, Segment.NewSegment))
			{
				Segment.Save();
			}
		}

		/// <summary>
		/// Rolls back whether or not Execute's replacement succeeded.
		/// </summary>
		public void UnExecute() => Segment.Rollback();
	}
}
