/*
 * Item wrapper for project content whose primary key, kept in its own field, is set by UpdateKeys
 * to its GUID with the item prefix.
 */
using VaultExplorer.Common.Classes;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Classes
{
	public sealed class ProjectItemWrapper : ItemWrapper
	{
		public ProjectItemWrapper(IULB_Item item = null) : base(null)
		{
		}

		public override string PrimaryKey
		{
			get { return _primaryKey; }
			protected set { _primaryKey = value; }
		}

		public override void UpdateKeys()
		{
			PrimaryKey = BaseItemWrapper.AddPrefix(GUID, ItemUniquenessHelper.ItemPrefix);
		}

		private string _primaryKey;
	}
}
