/*
 * Parses and builds the semicolon-separated persist string of a dock content. The first segment is
 * the content's id, and each later segment is a key[]value pair. Parsed pairs live in a dictionary
 * that callers read, set and enumerate, and ToPersistString rebuilds the string from the id
 * followed by the pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Docking;
using MELMELIA.Reflection;

namespace MELMELIA.Controls.Settings;

public class DockContentSettings : IEnumerable<KeyValuePair<string, string>>
{
	private readonly Dictionary<string, string> m_dockContentSettings = new Dictionary<string, string>();

	public string? Id { get; init; }

	private DockContentSettings()
	{
	}

	public DockContentSettings(string persistString) : this()
	{
		if (string.IsNullOrEmpty(persistString))
		{
			return;
		}

		var settings = persistString.Split(';').ToList();
		if (settings.Count < 1)
		{
			return;
		}

		// The id is normalised through the dock panel; for example, "Log;Filter[]err;Bad" gives
		// the normalised "Log" and the single pair Filter=err.
		Id = DockPanel.NormalisePersistId(settings[0]);

		settings
			.Skip(1)
			.ForEach(setting => AddSetting(setting));
	}

	public static DockContentSettings Empty<T>() where T : IDockContent => Empty(typeof(T));

	public static DockContentSettings Empty(Type type)
	{
		// Empty needs a dock content type; its id is the type's short name and it starts with no
		// pairs.
		if (!type.Implements<IDockContent>())
		{
			throw new ArgumentException("type must implement IDockContent", nameof(type));
		}

		return new DockContentSettings
		       {
			       Id = type.Name
		       };
	}

	public bool TryGetValue(string key, out string? value)
	{
		return m_dockContentSettings.TryGetValue(key, out value);
	}

	public void Set(string key, string value)
	{
		m_dockContentSettings[key] = value;
	}

	public string ToPersistString()
	{
		// Each pair is written as key[]value, in dictionary order after the id.
		IEnumerable<string> settings = m_dockContentSettings.Select(kvp => kvp.Key + "[]" + kvp.Value);

		settings = settings.Prepend(Id);

		return settings.StringJoin(";");
	}

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
	{
		return m_dockContentSettings.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	private void AddSetting(string setting)
	{
		var elements = setting.Split(["[]"], StringSplitOptions.None);
		// Segments without exactly one [] separator are dropped, and a repeated key keeps its last
		// value.
		if (elements.Length != 2)
		{
			return;
		}

		m_dockContentSettings[elements[0]] = elements[1];
	}
}
