/*
 * A behaviour that only carries an IsSelected flag, which is false until set.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
	public class SelectableBehaviour : BehaviourBase
	{
		public bool   IsSelected { get; set; }
	}
}
