/*
 * Event data that carries the file paths of the libraries the user asked to add.
 */
using System;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration
{
	public class LibrariesAddRequestEventArgs : EventArgs
	{
		public string[] LibraryPathes { get; set; }
	}
}
