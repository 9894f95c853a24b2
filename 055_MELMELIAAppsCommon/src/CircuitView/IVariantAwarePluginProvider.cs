namespace MELMELIA.AppsCommon.CircuitView
{
	/// <summary>
	/// Provides all the plugins that interact with the [ViewInCurrentVariant] user setting appropriately
	/// </summary>
	internal interface IVariantAwarePluginProvider
	{
		/// <summary>
		/// All four plugins follow ViewInCurrentVariant, so changing it affects every view.
		/// </summary>
		IAnalyserPlugin Analyser { get; }
		
		IExplorerPlugin Explorer { get; }
		
		ILayoutPlugin Layout { get; }
		
		ISchematicPlugin Schematic { get; }

		bool ViewInCurrentVariant { get; set; }
	}
}
