/*
 * Declares nothing of its own; its type alone identifies step-file records.
 */
namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	public class MultiboardStepFileData : MultiboardAssemblyDataBase
	{
	}
}
