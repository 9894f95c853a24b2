/*
 * Reads a named configuration string, with an optional default value.
 */
namespace MELMELIA.Controls
{
	public interface IApplicationConfigSettings
	{
		string Get(string name, string defaultValue = null);
	}
}
