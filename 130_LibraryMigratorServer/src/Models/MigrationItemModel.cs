/*
 * Node in a tree of migration items, holding a title, type and count, with child nodes in Items,
 * which starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace LibraryMigrator.Server.Models
{
	public class MigrationItemModel
	{
		public MigrationItemModel()
		{
			Items = new List<MigrationItemModel>();
		}

		public string Title { get; set; }
		public MigrationItemType Type { get; set; }
		public int Count { get; set; }

		public List<MigrationItemModel> Items { get; set; }
	}
}
