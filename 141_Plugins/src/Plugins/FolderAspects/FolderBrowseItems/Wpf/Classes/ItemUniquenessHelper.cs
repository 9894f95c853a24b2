/*
 * Picks the wrapper type for an item or revision. A fixed content-type identifier, matched
 * case-insensitively, selects the project wrappers; any other value, including null, selects the
 * base wrappers built with null.
 */
using System;
using VaultExplorer.Common.Classes;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Classes
{
	internal static class ItemUniquenessHelper
	{
		internal static bool IsProjectContent(string contentTypeId)
		{
			return string.Equals("16C6919C-C9B4-49F1-B756-7133C0A6963D", contentTypeId, StringComparison.OrdinalIgnoreCase);
		}

		internal static RevisionWrapper CreateRevisionWrapper(string contentTypeId)
		{
			if(!IsProjectContent(contentTypeId))
				return new RevisionWrapper(null);
			return new ProjectRevisionWrapper();
		}

		internal static ItemWrapper CreateItemWrapper(string contentTypeId)
		{
			if (!IsProjectContent(contentTypeId))
				return new ItemWrapper(null);
			return new ProjectItemWrapper();
		}

		/// <summary>
		/// Separate prefixes keep item keys and revision keys in distinct key spaces.
		/// </summary>
		internal const string ItemPrefix = "ITM-";
		internal const string ItemRevisionPrefix = "REV-";
	}
}
