/*
 * Declares an empty Consts class for the RT_DragDrop2 namespace.
 */
namespace RT_DragDrop2
{
	public class Consts
	{
	}
}
