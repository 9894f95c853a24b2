/*
 * Declares a Consts class here that holds no constants at all.
 */
namespace RT_DragDrop
{
	public class Consts
	{
	}
}
