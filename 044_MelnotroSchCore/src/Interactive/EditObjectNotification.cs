/*
 * A notification that carries an integer code plus the graphical object being edited, which
 * GetState_GraphicalObject returns unchanged.
 */
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	public class EditObjectNotification : AssistantNotification, IEditObjectNotification
	{
		private readonly IGraphicalObject graphicalObject;

		public EditObjectNotification(int code, IGraphicalObject graphicalObject) : base(code)
		{
			this.graphicalObject = graphicalObject;
		}

		public IGraphicalObject GetState_GraphicalObject()
		{
			return graphicalObject;
		}
	}
}
