/*
 * Looks up a named appSettings value; a missing key or a configuration load error both yield the
 * caller's default.
 */
using System.Configuration;
using Autofac;

namespace MELMELIA.Controls.Settings;

[Lifetime(Lifetime.Singleton)]
public class ApplicationConfigSettings : IApplicationConfigSettings
{
	public string? Get(string name, string? defaultValue = null)
	{
		string? value = null;
		try
		{
			value = ConfigurationManager.AppSettings.Get(name);
		}
		catch (ConfigurationErrorsException)
		{
			// ignored
		}

		return value ?? defaultValue;
	}
}
