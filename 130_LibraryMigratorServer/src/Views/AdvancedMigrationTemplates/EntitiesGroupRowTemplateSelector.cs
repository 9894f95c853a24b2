/*
 * A template selector that holds separate group-row templates for included and excluded entities.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace LibraryMigrator.Server.Views.AdvancedMigrationTemplates
{
	internal class EntitiesGroupRowTemplateSelector : DataTemplateSelector
	{
		public DataTemplate IncludedTemplate { get; set; }

		public DataTemplate ExcludedTemplate { get; set; }
	}
}
