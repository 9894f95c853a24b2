/*
 * Builds an RTF document with the licence of each flagged third-party component, taking titles
 * from ComponentTitleAttribute and texts from resources.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common.Reflection;

namespace MELMELIA.Controls
{
	internal class RtfLicenceTextFactory
	{
		public string GetRtf(ThirdPartyComponent components)
		{
			// No components gives an empty string rather than an empty RTF document.
			if(components == ThirdPartyComponent.None)
			{
				return "";
			}
			var sb = new StringBuilder(@"{\rtf1" + "\r\n");
			foreach(var component in components.GetFlags())
			{
				string title = GetTitle(component);
				// A flag without a title attribute is left out entirely, its text included.
				if(title != null)
				{
					sb.AppendFormat("{{\\b {0}\\par}}\r\n", title);

					string text = GetLicenceText(component).Trim();
					// Each line break becomes an RTF paragraph mark, so "a\r\nb" turns into
					// "a\par", a line break, then "b".
					text = Regex.Replace(text, @"\r?\n", "\\par\r\n");
					
					sb.AppendFormat("{{{0}\\par\\par\\par}}\r\n", text);
				}
			}
			sb.AppendLine("}");
			return sb.ToString();
		}

		internal static string GetLicenceText(ThirdPartyComponent component)
		{
			// The resource name is "Licence" plus the enum member name, and a missing resource
			// yields an empty string.
			string name = "Licence" + component;
			return Properties.Resources.ResourceManager.GetString(name, Properties.Resources.Culture) ?? "";
		}
		
		private static string GetTitle(ThirdPartyComponent component)
		{
			var attr = component.GetAttribute<ComponentTitleAttribute>();
			if(attr == null)
			{
				return null;
			}
			return attr.Title;
		}
	}
	
	[AttributeUsage(AttributeTargets.Field)]
	sealed class ComponentTitleAttribute : Attribute
	{
		public readonly string Title;
		
		public ComponentTitleAttribute(string title)
		{
			this.Title = title;
		}
	}
}
