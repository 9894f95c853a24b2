/*
 * Declares no members; its type alone separates component records from the other record kinds.
 */
namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	public class MultiboardComponentData : MultiboardAssemblyDataBase
	{

	}
}
