/*
 * An empty subclass; its type alone distinguishes sub-assembly records from the others.
 */
namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	public class MultiboardSubAssemblyData : MultiboardAssemblyDataBase
	{
	}
}
