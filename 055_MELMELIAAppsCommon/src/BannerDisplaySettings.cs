using System;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// The banner a project's views show above their content: for a variant project, which variant
	/// of which project they show.
	/// </summary>
	public class BannerDisplaySettings : IBannerDisplaySettings
	{
		public BannerProperties Properties { get; private set; }
		public bool IsParentProject { get; private set; }
		public bool IsVariantProject { get; private set; }
		public string VariantName { get; private set; }

		public event EventHandler SettingsUpdated;

		public static BannerDisplaySettings CreateForVariantProject(IProjectState projectState, string variantName) =>
			new BannerDisplaySettings
			{
				IsVariantProject = true,
				VariantName = variantName,
				Properties = BannerProperties.CreateForWarning($"Variant '{variantName}' of project {projectState?.ProjectName}", startVisible: true),
			};

		public void NotifySettingsHaveChanged()
		{
			SettingsUpdated?.Invoke(this, EventArgs.Empty);
		}
	}
}
