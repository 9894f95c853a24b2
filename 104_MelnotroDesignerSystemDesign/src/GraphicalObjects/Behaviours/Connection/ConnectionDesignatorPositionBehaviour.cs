/*
 * Same placement as the branch designator behaviour, with nothing changed.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
	public class ConnectionDesignatorPositionBehaviour : ConnectionBranchDesignatorPositionBehaviour
	{
	}
}
