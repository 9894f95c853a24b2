using System;
using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.StartScreen
{
    /// <summary>
    /// What the start screen shows: the recent projects and the pages of its two browser panes.
    /// </summary>
    public interface IStartScreenSettings
    {
        MruList MruList { get; }

        int NumMruItemsDisplayed { get; }

        IHtmlFrontPageSettings HtmlSettings { get; }
    }

    /// <summary>
    /// The start screen's pages: the local page of each pane and the address of the content put
    /// into it (null to keep the local page as it is).
    /// </summary>
    public interface IHtmlFrontPageSettings
    {
        string BaseDir { get; }

        string StartPageMain { get; }

        string StartPageMainContent { get; }

        string StartPageNews { get; }

        string StartPageNewsContent { get; }
    }

    /// <summary>
    /// Loads one pane of the start screen: its local page, then the content downloaded for it.
    /// </summary>
    public interface IStartScreenPaneLoader
    {
        event EventHandler<ValueEventArgs<Uri>> Navigating;

        AuthCodePurpose LicenceType { get; set; }

        void Start(string localUri, string remoteUri);

        void Reload();
    }
}
