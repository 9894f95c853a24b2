/*
 * Settings data for a grid, holding column settings keyed by string, plus a factory that builds a
 * settings section wrapping a new instance.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Settings;


public class GridSettings
{
	private ObservableDictionary<string, ColumnSettings> columnSettings;


	public static SettingsSection<GridSettings> CreateSettingsSection(SettingsSectionId sectionId)
	{
		var section = new SettingsSection<GridSettings>(sectionId);

		section.Version = new Version("1.0.0.0");

		section.Data = new GridSettings();

		return section;
	}

	public ObservableDictionary<string, ColumnSettings> ColumnSettings
	{
		get
		{
			// Created lazily on first read, so the getter never returns null.
			if (columnSettings == null)
			{
				columnSettings = new ObservableDictionary<string, ColumnSettings>();
			}

			return columnSettings;
		}
	}
}
}
