/*
 * Declares a constants class that has no members.
 */
namespace Rt_CsvFile.Interfaces
{
	public class Consts
	{
		
	}
}
