/*
 * Contract for creating a named folder aspect for a client.
 */
using DXP;

namespace VaultExplorer.Plugins
{
	public interface IFolderAspectFactory
	{
		#region Methods
		object CreateAspect(string name, IClient client);
		#endregion
	}
}
