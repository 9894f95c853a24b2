/*
 * Declares an empty Consts class in UpdateOptions.Interfaces; it defines no constants.
 */
namespace UpdateOptions.Interfaces
{
	public class Consts
	{
	}
}
