/*
 * An empty MultiboardAssemblyDataBase subclass whose type alone marks layer records.
 */
namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	public class MultiboardLayerData : MultiboardAssemblyDataBase
	{
	}
}
