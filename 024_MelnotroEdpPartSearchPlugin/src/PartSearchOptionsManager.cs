/*
 * Options manager that hands the fixed server name "PartSearchSettings" to BaseOptionsManager.
 */
using Melnotro.Edp.Search.Common.X2.Options;

namespace Melnotro.Edp.PartSearch.Plugin
{
	internal class PartSearchOptionsManager : BaseOptionsManager
	{
		private const string ServerName = "PartSearchSettings";

		public PartSearchOptionsManager() : base(ServerName)
		{
		}
	}
}
