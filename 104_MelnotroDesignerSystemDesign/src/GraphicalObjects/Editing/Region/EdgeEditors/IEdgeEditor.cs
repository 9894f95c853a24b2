/*
 * Contract shared by the edge editors: feed cursor positions to EditSegments, undo the preview
 * with Cancel, then collect the edit as commands.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public interface IEdgeEditor
	{
		void EditSegments(Point cursorPoint);

		void Cancel();

		ICommand[] GetChangedCommands(RegionDocumentItem region);
	}
}
