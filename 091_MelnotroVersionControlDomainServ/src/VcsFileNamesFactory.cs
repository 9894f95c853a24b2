/*
 * Creates IVcsFileNames lists: either an empty VcsFileNames, or a new empty list with one given
 * name added.
 */
namespace Melnotro.VersionControl.DomainServices
{
	using Melnotro.VersionControl.Contracts.Models;
	using RT_VCSFileNames;

	public class VcsFileNamesFactory : IVcsFileNamesFactory
	{
		public IVcsFileNames CreateFromSingleFileName(string fileName)
		{
			IVcsFileNames result = GetEmptyList();
			result.Add(fileName);
			return result;
		}

		public IVcsFileNames GetEmptyList()
		{
			return new VcsFileNames();
		}
	}
}
