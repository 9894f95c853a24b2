using System;
using System.IO;
using System.Text;
using Melnotro.Dxp.Interfaces;

namespace Melnotro.Dxp.Classes
{
	internal class ImageService : IImageService
	{
		public string GetIconPathFromProjectFileName(string fileName, ImageSize size, bool isManagedProj, bool isActiveConnection)
		{
			// Get the anticipated kind type
			string sDocKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentFileName(fileName, false);
			
			// lookup the window kind
			var wk = DXP.GlobalVars.Client.GetWindowKindByName(sDocKind);

			// Falls back to the document kind as the icon name when no window kind is registered
			// under that name.
			string actualIconFileName = GetActualProjectIconFileName(wk != null ? wk.GetIconName() : sDocKind, isManagedProj, isActiveConnection, size);

			// Get the full path
			return Path.Combine(DXP.GlobalVars.ClientApi.SpecialFolder_MelnotroSystemDocumentImages(), actualIconFileName);
		}

		public string GetIconPathFromDocumentKind(string documentKind, ImageSize size)
		{
			// lookup the window kind
			var wk = DXP.GlobalVars.Client.GetWindowKindByName(documentKind);

			string actualIconFileName = GetIconFileNameBySize(wk != null ? wk.GetIconName() : documentKind, size);

			// Get the full path
			return Path.Combine(DXP.GlobalVars.ClientApi.SpecialFolder_MelnotroSystemDocumentImages(), actualIconFileName);
		}
		
		private string GetActualProjectIconFileName(string fileName, bool isManagedProj, bool isActiveConnection, ImageSize size)
		{
			string iconName = fileName;

			// A project whose kind comes back as "UNKNOWN." gets the general project icon, even if
			// it is managed.
			if (string.Equals(fileName, "UNKNOWN.", StringComparison.OrdinalIgnoreCase))
			{
				// It's a version control non-project file
				iconName = "GeneralProject";
			}
			else if (isManagedProj)
			{
				// For example kind "PcbProject", managed and disconnected, gives
				// "PcbProject_managed_disconnected".
				iconName = isActiveConnection ? $"{fileName}_managed" : $"{fileName}_managed_disconnected";
			}

			return GetIconFileNameBySize(iconName, size);
		}

		private string GetIconFileNameBySize(string iconName, ImageSize size)
		{
			var fileName = new StringBuilder(iconName);

			// Every size other than 16x16 gets the "_x2" suffix; the 16x16 size uses the plain name, so
			// "Pcb" becomes "Pcb_x2.png" or "Pcb.png".
			if (size != ImageSize._16X16)
				fileName.Append("_x2");

			fileName.Append(".png");

			return fileName.ToString();
		}
	}
}
