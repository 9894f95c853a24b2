using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Help;
using MELMELIA.Reflection;

namespace MELMELIA.Controls.ThirdParty
{
    internal static class ThirdPartyComponentExtensions
    {
        public static string GetCopyrightText(this ThirdPartyComponent component)
        {
            return Properties.Resources.ResourceManager.GetString("Copyright" + component, Properties.Resources.Culture) ?? "";
        }

        public static Licence GetLicence(this ThirdPartyComponent component)
        {
            return component.GetAttribute<ComponentLicenceAttribute>()?.Licence ?? Licence.None;
        }
    }

    internal static class LicenceExtensions
    {
        public static string GetName(this Licence licence) => EnumStringAttribute.ToString(licence);

        public static HelpTopic GetHelpTopic(this Licence licence)
        {
            var helpTopicAttribute = licence.GetAttribute<HelpTopicAttribute>();
            return helpTopicAttribute == null ? null : new HelpTopic(helpTopicAttribute, "Licences.belritix");
        }
    }

    internal class RtfLicenceTextFactory
    {
        public string GetRtf(ThirdPartyComponent components)
        {
            // None has no flags, so the result is an empty string rather than an empty RTF group.
            if (components == ThirdPartyComponent.None)
            {
                return "";
            }

            var sb = new StringBuilder("{\\rtf1\r\n");

            var paddingSpaceCount = 0;

            // The default string ordering puts null titles first, and the title check below then
            // skips those components.
            foreach (var component in components.GetFlags().OrderBy(GetTitle))
            {
                var title = GetTitle(component);
                if (title != null)
                {
                    sb.Append($@"{{\b {title}\par}}
");

                    sb.Append(GetCopyrightRtf(component));

                    sb.Append(GetLicenceRtf(component, ref paddingSpaceCount));

                    sb.Append(@"{\par}
");
                }
            }

            sb.Append(new string(' ', paddingSpaceCount));
            sb.AppendLine("}");

            return sb.ToString();
        }

        private static string GetTitle(ThirdPartyComponent component) => component.GetAttribute<ComponentTitleAttribute>()?.Title;

        private static string GetCopyrightRtf(ThirdPartyComponent component)
        {
            var copyrightText = component.GetCopyrightText().Trim();

            var rtfCopyright = Regex.Replace(copyrightText, @"\r?\n", @"\par
");

            return $@"{{{rtfCopyright}\par}}
";
        }

        private static string GetLicenceRtf(ThirdPartyComponent component, ref int paddingSpaceCount)
        {
            var licence = component.GetLicence();
            if (licence == Licence.None)
            {
                return "";
            }

            string linkText;
            var helpTopic = licence.GetHelpTopic();

            // Without a help topic, the licence name is written as plain text instead of a link.
            if (helpTopic == null)
            {
                linkText = licence.GetName();
            }
            else
            {
                var url = BelriTixUri.Make(helpTopic);
                linkText = MakeRtfHyperlink(url.ToString(), licence.GetName(), ref paddingSpaceCount);
            }

            return $@"{{Licence: {linkText}\par}}
";
        }

        private static string MakeRtfHyperlink(string url, string text, ref int paddingSpaceCount)
        {
            // Declares a one-entry colour table and a HYPERLINK field whose visible text is
            // underlined in colour 1.
            var result = $@"{{\colortbl ;\red0\green102\blue204;}}{{\field{{\*\fldinst HYPERLINK ""{url}""}}{{\fldrslt{{\ul\cf1{text}}}}}}}";

            // For example, a 20-character URL adds 31 spaces to the padding written at the end of
            // GetRtf.
            paddingSpaceCount += url.Length + 11;
            return result;
        }
    }
}
