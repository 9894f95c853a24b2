/*
 * Declares an empty Consts class; this namespace defines no constants.
 */
namespace RT_LoggerInterfaces
{
	public class Consts
	{
	}
}
