namespace MELMELIA.Help
{
	/// <summary>The help topics the viewers' Help menus open.</summary>
	public static class HelpTopics
	{
		/// <summary>The contents page of the schematic viewer's help.</summary>
		public static HelpTopic SchematicViewerContents { get; } = new HelpTopic("schematicviewer.belritix", "/schematicviewer.html");

		/// <summary>The contents page of the layout viewer's help.</summary>
		public static HelpTopic LayoutViewerContents => HelpTopic.LayoutViewerContents;
	}
}
