/*
 * Revision wrapper for project content whose UpdateKeys builds a revision-prefixed primary key
 * from its own GUID.
 */
using VaultExplorer.Common.Classes;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Classes
{
	public sealed class ProjectRevisionWrapper : RevisionWrapper
	{
		public ProjectRevisionWrapper(IULB_Item item = null) : base(item)
		{
		}

		public override string PrimaryKey
		{
			get { return _primaryKey; }
			protected set { _primaryKey = value; }
		}

		public override void UpdateKeys()
		{
			PrimaryKey = BaseItemWrapper.AddPrefix(GUID, ItemUniquenessHelper.ItemRevisionPrefix);
			// The item prefix gives this foreign key the same form as ProjectItemWrapper's primary
			// key.
			ForeignKey = BaseItemWrapper.AddPrefix(Item.GetGUID(), ItemUniquenessHelper.ItemPrefix);
		}

		private string _primaryKey;
	}
}
