/*
 * Looks up a ReferenceContentType from a file name's lowercased extension in a fixed table of
 * spreadsheet, word-processor and PDF extensions. Any other extension, or no extension, falls back
 * to Default.
 */
using System.Collections.Generic;
using System.IO;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.Search.Common.View.Converters
{
	public static class ContentTypeConverter
	{
		private static Dictionary<string, ReferenceContentType> extensionContentTypes = new Dictionary<string, ReferenceContentType>
		{
			{ ".xls",  ReferenceContentType.Excel },
			{ ".xlsx",  ReferenceContentType.Excel },
			{ ".doc",  ReferenceContentType.Word },
			{ ".docx",  ReferenceContentType.Word },
			{ ".pdf",  ReferenceContentType.Pdf },
		};

		public static ReferenceContentType GetReferenceContentType(string fileName)
		{
			// Path.GetExtension keeps the leading dot, so "Spec.XLSX" becomes ".xlsx" and matches
			// Excel; a null name gives a null extension and so Default.
			var extension = Path.GetExtension(fileName)?.ToLower();
			if (extension != null && extensionContentTypes.ContainsKey(extension))
			{
				return extensionContentTypes[extension];
			}
			return ReferenceContentType.Default;
		}
	}
}
