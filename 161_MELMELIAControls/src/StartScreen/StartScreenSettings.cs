using System.Drawing;
using System.IO;

using Autofac;

using MELMELIA.Common;
using MELMELIA.Controls.Settings;

namespace MELMELIA.Controls.StartScreen
{
    /// <summary>
    /// AppIdentity extensions
    /// </summary>
    public static class AppIdentityExtensions
    {
        /// <summary>
        /// Not all applications use HTML resources, but for those that do,
        /// we're interested in whether the resources are installed relative to the
        /// application binary directory or in the Bin folder of the install root dir.
        /// Obviously we don't want to write this complicated code more than once.
        /// </summary>
        public static string GetFullHtmlDir(this AppIdentity app)
        {
            // An application without an HtmlDir cannot have a front page, so this throws instead
            // of building a path from null.
            var htmlDir = app.HtmlDir ?? throw new System.InvalidOperationException($"Application \"{app.Name}\" has no HTML directory");

            // The Bin-relative location is preferred when it exists.
            var fromBin = Path.Combine(SystemFolders.Bin, htmlDir);
            if (Directory.Exists(fromBin))
            {
                return fromBin;
            }

            // This fallback is returned without an existence check, so the caller may get a path
            // that does not exist.
            return Path.Combine(SystemFolders.Installation, "Bin", htmlDir);
        }

        /// <summary>
        /// Returns the URL to be used for the web browser.
        /// </summary>
        public static string GetDefaultWebsiteBaseUrl(this AppIdentity app)
        {
            // The lower-cased application id forms one path segment. The trailing "/" lets page
            // names be appended directly.
            var name = app.Id.ToString().ToLowerInvariant();
            return $"https://www.vendor.example/app/{name}/";
        }
    }

    /// <summary>
    /// Standard implementation that loads from the application installation.
    /// </summary>
    [Lifetime(Lifetime.Shared)]
    public class HtmlFrontPageSettings : IHtmlFrontPageSettings
    {
        private readonly IApplicationConfigSettings m_settings;
        private readonly System.Uri m_baseAppUrl;

        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlFrontPageSettings(AppIdentity app, IApplicationConfigSettings settings)
        {
            m_settings = settings;

            BaseDir = app.GetFullHtmlDir();
            // A "BaseAppUrl" entry in the configuration overrides the default website base.
            m_baseAppUrl = settings.GetUrl("BaseAppUrl", defaultUrl: app.GetDefaultWebsiteBaseUrl());
        }

        /// <summary>
        /// The directory where the HTML files are copied to.
        /// </summary>
        public string BaseDir { get; }

        /// <summary>
        /// Base class is attached to the version of the applications and the release channel.
        /// This allows us to track the number of installations.
        /// </summary>
        protected virtual HttpQueryValues UrlQueryParameters
            {
                get
                {
                    // A new set of query values is built on every read, so each URL reports the
                    // current version and channel.
                    var queries = new HttpQueryValues();
                    queries.Add("version", MelmeliaVersion.CurrentString);
                    queries.Add("channel", MelmeliaVersion.BuildType.ChannelName());
                    return queries;
                }
            }

        /// <summary>
        /// The full path of the main file containing start page HTML
        /// </summary>
        public string StartPageMain => Path.Combine(BaseDir, "startpage.html");

        /// <summary>
        /// Returns the URL of the start page content,
        /// or null when the local start page is to be used instead.
        /// </summary>
        public string StartPageMainContent
        {
            get
            {
                System.Uri website = null;
                // Only the presence of "UseLocalStartPage" matters: any non-null value, even
                // "false", selects the local page and makes this return null.
                if (m_settings.Get("UseLocalStartPage") is null)
                {
                    website = m_settings.GetUrl("StartPageMain",
                        defaultUrl: m_baseAppUrl?.ToString() + "index3.php",
                        queryParameters: UrlQueryParameters);
                }

                return website?.ToString();
            }
        }

        /// <summary>
        /// The full path of the main file containing news start page HTML
        /// </summary>
        public string StartPageNews => Path.Combine(BaseDir, "news.html");

        /// <summary>
        /// Returns the URL of the news page content,
        /// or null when the local start page is to be used instead.
        /// </summary>
        public string StartPageNewsContent
        {
            get
            {
                System.Uri website = null;
                // This uses the same presence rule as the main page, so one setting switches both
                // pages to local content.
                if (m_settings.Get("UseLocalStartPage") is null)
                {
                    website = m_settings.GetUrl("StartPageNews",
                        defaultUrl: m_baseAppUrl?.ToString() + "news3.php",
                        queryParameters: UrlQueryParameters);
                }

                return website?.ToString();
            }
        }
    }

    /// <summary>
    /// Event arguments passed when an item in the MRU list is clicked.
    /// </summary>
    public class MruItemClickedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Clicked text
        /// </summary>
        public readonly string Item;

        /// <summary>
        /// Constructor
        /// </summary>
        public MruItemClickedEventArgs(string item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// Helpful implementation if you really don't want to load any content.
    /// Returns blank pages.
    /// </summary>
    public class NullHtmlFrontPageSettings : IHtmlFrontPageSettings
    {
        /// <summary>
        /// The directory where the HTML files are copied to.
        /// </summary>
        public string BaseDir => "";

        /// <summary>
        /// Does not return any content.
        /// </summary>
        public string StartPageMainContent => "about:blank";

        /// <summary>
        /// Does not return any content.
        /// </summary>
        public string StartPageMain => "about:blank";

        /// <summary>
        /// Does not return any content.
        /// </summary>
        public string StartPageNewsContent => "about:blank";

        /// <summary>
        /// Does not return any content.
        /// </summary>
        public string StartPageNews => "about:blank";
    }

    /// <summary>
    /// Mostly empty implementation used when we don't want to load any content.
    /// </summary>
    class NullStartScreenSettings : IStartScreenSettings
    {
        /// <summary>
        /// Does not provide an MRU list
        /// </summary>
        public MruList MruList { get; } = new MruFileList();

        /// <summary>
        /// Empty implementation
        /// </summary>
        public int NumMruItemsDisplayed => 0;

        /// <summary>
        /// Mostly empty implementation
        /// </summary>
        public IHtmlFrontPageSettings HtmlSettings { get; } = new NullHtmlFrontPageSettings();
    }

    /// <summary>
    /// Describes a custom element that can be set as a shortcut button
    /// on the startscreen.
    /// </summary>
    public class StartScreenButton
    {
        /// <summary>
        /// Text associated with this button
        /// </summary>
        public readonly string Text;

        /// <summary>
        /// The image/icon that should be displayed on the button
        /// </summary>
        public readonly Image Image;

        /// <summary>
        /// Callback when the button is clicked
        /// </summary>
        public readonly System.Action OnClick;

        /// <summary>
        /// Constructor
        /// </summary>
        public StartScreenButton(string text, Image image, System.Action onClick)
        {
            Text = text;
            Image = image;
            OnClick = onClick;
        }
    }
}
