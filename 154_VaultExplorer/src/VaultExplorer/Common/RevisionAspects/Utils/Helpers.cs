namespace VaultExplorer.Common.RevisionAspects.Utils
{
    public static class Helpers
    {
        /// <summary>The host's schematic server; null while it is not loaded.</summary>
        public static Rt_Schematic.ISch_ServerInterface SchServer => global::SCH.GlobalVars.SchServer;

        /// <summary>The preview that shows a file of that extension (".SchLib", ".png", ...); Other for the rest.</summary>
        public static Classes.PreviewType GetPreviewType(string extension)
        {
            switch ((extension ?? string.Empty).ToLowerInvariant())
            {
                case ".schlib":
                    return Classes.PreviewType.SchLib;
                case ".schdoc":
                    return Classes.PreviewType.SchDoc;
                case ".pcblib":
                    return Classes.PreviewType.PcbLib;
                case ".mdl":
                case ".ckt":
                case ".scb":
                    return Classes.PreviewType.SimModel;
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".gif":
                case ".tif":
                case ".tiff":
                    return Classes.PreviewType.Image;
                case ".htm":
                case ".html":
                    return Classes.PreviewType.Html;
                case ".rtf":
                    return Classes.PreviewType.Rtf;
                case ".step":
                case ".stp":
                case ".x_t":
                case ".igs":
                case ".iges":
                case ".wrl":
                    return Classes.PreviewType.Model3D;
                case ".stackup":
                    return Classes.PreviewType.LayerStack;
                default:
                    return Classes.PreviewType.Other;
            }
        }

        /// <summary>Whether the text is an absolute URL (http, https, ftp or file).</summary>
        public static bool IsURL(string input)
        {
            return System.Uri.TryCreate(input, System.UriKind.Absolute, out var uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps || uri.Scheme == System.Uri.UriSchemeFtp || uri.Scheme == System.Uri.UriSchemeFile);
        }

        /// <summary>The letter of a component part: 0 gives "A", 25 "Z", 26 "AA".</summary>
        public static string IndexToLetter(int index)
        {
            var text = string.Empty;
            for (var i = index; i >= 0; i = i / 26 - 1)
            {
                text = (char)('A' + i % 26) + text;
            }
            return text;
        }
    }
}
