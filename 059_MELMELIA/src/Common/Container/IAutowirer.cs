/*
 * Declares wiring of a single object, or of several together.
 */
namespace MELMELIA.Common.Container
{
	public interface IAutowirer
	{
		void Wire(object instance);

		void Wire(params object[] instance);
	}
}
