/*
 * Builds an absolute URL from a named config value, optionally replacing its host with the
 * WebsiteHost config value and appending query values.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Controls.Settings;

public static class IApplicationConfigSettingsExtensions
{
	public static Uri? GetUrl(this IApplicationConfigSettings settings, string name, WebsiteTarget target, HttpQueryValues? queryValues = null)
	{
		// This overload uses the site's address for the target as the default when the named key
		// is absent.
		string website = Website.GetUri(target)!.ToString();

		return settings.GetUrl(name, website, queryValues);
	}

	public static Uri? GetUrl(this IApplicationConfigSettings settings, string name, string? defaultUrl = null, HttpQueryValues? queryParameters = null)
	{
		HttpQueryValues? queryValues = queryParameters;
		string? url = settings.Get(name, defaultUrl);
		if (url == null)
		{
			return null;
		}

		if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri))
		{
			OutputSource.Error.WriteLine("Warning: failed to parse URL " + url);
			return null;
		}

		var host = settings.Get("WebsiteHost");
		if (host == null && queryValues == null)
		{
			return uri;
		}
	
		var uriBuilder = new UriBuilder(uri);
		if (host != null)
		{
			uriBuilder.Host = host;
		}

		if (uri.IsDefaultPort)
		{
			uriBuilder.Port = -1;
		}

		if (queryValues != null)
		{
			// UriBuilder.Query includes the leading '?', so it is stripped before appending;
			// "?a=1" with b=2 becomes "a=1&b=2".
			if (uriBuilder.Query?.Length > 1)
			{
				uriBuilder.Query = uriBuilder.Query.Substring(1) + "&" + queryValues;
			}
			else
			{
				uriBuilder.Query = queryValues.ToString();
			}
		}
		
		return uriBuilder.Uri;
	}
}
