/*
 * Do-nothing settings controller: the highlight colours and banner settings are plain
 * auto-properties that keep whatever is assigned to them in memory, and renaming a board changes
 * nothing.
 */
using Autofac;
using MELMELIA.Controls;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
	[Lifetime(Lifetime.SchematicViewerSingleton)]
	class NullSchematicViewerSettingsController : ISchematicViewerSettingsController
	{
		#region ISchematicViewerSettingsController 

		public ISearchOverrideSettings SearchOverrideSettings { get; } 
		
		public int TextSearchHighlightColour { get; set; }
		public int NetlistSearchHighlightColour { get; set; }
        public int PinSearchHighlightColour { get; set; }
		public IBannerDisplaySettings BannerDisplaySettings { get; set; }

		/// <summary>
		/// Leaves every property untouched, so SchematicDisplayController.RenameBoard in effect
		/// only renames the board in the open form.
		/// </summary>
		public void RenameBoard(string oldBoardName, string newBoardName)
        {
        }

		#endregion ISchematicViewerSettingsController 
	}
}
