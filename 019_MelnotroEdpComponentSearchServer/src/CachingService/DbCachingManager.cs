/*
 * Deletes and measures the files in a ComponentPanelCache folder under the all-users application
 * data folder. Both public methods resolve that path through GetCacheFolderPath and treat a
 * missing folder as empty.
 */
using System;
using System.IO;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces.CachingService;
using Melnotro.Edp.Search.Common.X2;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.CachingService
{
	public class DbCachingManager: IDbCachingManager
	{
		public void ClearAll()
		{
			var cacheFolderPath = GetCacheFolderPath();
			if (!Directory.Exists(cacheFolderPath))
			{
				return;
			}

			var filesList = Directory.EnumerateFiles(cacheFolderPath);
			foreach (var filePath in filesList)
			{
				// A file that cannot be deleted is skipped, so the remaining files are still
				// removed.
				try
				{
					File.Delete(filePath);
				}
				catch (Exception)
				{ }
			}
		}

		public long GetAllSize()
		{
			var cacheFolderPath = GetCacheFolderPath();
			if (!Directory.Exists(cacheFolderPath))
			{
				return 0;
			}

			var filesList = Directory.EnumerateFiles(cacheFolderPath);
            // Only top-level files are summed, in bytes; subfolders are not searched.
            return filesList.Sum(filePath => new FileInfo(filePath).Length);
		}

		private string GetCacheFolderPath()
		{
			var dataFolder = Search.Common.X2.Utils.GetSpecialFolderMelnotroAllUserApplicationData();
			var path = Path.Combine(dataFolder, "ComponentPanelCache");
			return path;
		}
	}
}
