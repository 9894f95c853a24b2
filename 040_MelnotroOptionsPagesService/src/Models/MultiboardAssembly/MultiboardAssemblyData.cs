/*
 * Adds no members to MultiboardAssemblyDataBase; only its type sets it apart.
 */
namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	public class MultiboardAssemblyData : MultiboardAssemblyDataBase
	{
	}
}
