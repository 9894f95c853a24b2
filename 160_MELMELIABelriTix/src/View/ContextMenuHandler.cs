/*
 * Builds the browser's right-click menu from scratch each time it opens and carries out the
 * handler's own menu commands. OnBeforeContextMenu clears the model CEF supplies, then adds items
 * based on the clicked link and the page's edit state, and sets keyboard accelerators.
 * OnContextMenuCommand runs the matching Handle method for the three custom command ids and leaves
 * every other id to CEF. Viewing raw source writes archive content to files in a temporary
 * directory, which is created on first use and released in Dispose.
 */
using CefSharp;
using CefSharp.Callbacks;
using MELMELIA.Common;
using MELMELIA.Help;
using MELMELIA.BelriTix.Controller;
using System;
using System.Diagnostics;
using System.IO;
using CefContextMenuParams = CefSharp.IContextMenuParams;
using IBrowser = CefSharp.IBrowser;
using IFrame = CefSharp.IFrame;
using IMenuModel = CefSharp.IMenuModel;
using IWebBrowser = CefSharp.IWebBrowser;
using Keys = System.Windows.Forms.Keys;

namespace MELMELIA.BelriTix.View
{
    [Lifetime(Lifetime.PerControllerProperty)]
    class ContextMenuHandler : IContextMenuHandler, IDisposable
    {
        /// <summary>
        /// Ids handled by OnContextMenuCommand; each must differ from CEF's built-in CefMenuCommand
        /// values so the switch never captures a built-in command.
        /// </summary>
        private const CefMenuCommand
            ViewRawSource = (CefMenuCommand)26501,
            CopyUrl = (CefMenuCommand)26502,
            OpenInNewTab = (CefMenuCommand)26503
            ;

        private readonly IHelpBrowserController m_controller;
        private readonly IHelpArchiveFactory m_archiveFactory;
        /// <summary>
        /// Created on the first raw-source view and disposed in Dispose; it stays null if that
        /// command never runs.
        /// </summary>
        private TempDir m_tempDir;
        /// <summary>
        /// Advanced on every raw-source request, so each file in the temp directory gets a new name
        /// (source0.txt, source1.txt and so on), even after an earlier write failed.
        /// </summary>
        private int m_tempFileCounter;

        public ContextMenuHandler(IHelpBrowserController controller, IHelpArchiveFactory archiveFactory)
        {
            m_controller = controller;
            m_archiveFactory = archiveFactory;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_tempDir?.Dispose();
            }
        }

        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, CefContextMenuParams parameters, IMenuModel model)
        {
            // Starting from an empty model discards CEF's default entries, so only the items added
            // below appear.
            model.Clear();

            if (parameters.LinkUrl?.Length > 0)
            {
                model.AddItem(OpenInNewTab, "Open in new tab");
            }

            // Example: a link is present but nothing is copyable. The menu becomes Open in new
            // tab, separator, Back; the next call finds the separator already last and adds none.
            AddSeparatorIfMissing(model);

            if ((parameters.EditStateFlags & ContextMenuEditStateFlags.CanCopy) != 0)
            {
                model.AddItem(CefMenuCommand.Copy, "&Copy");
            }

            if ((parameters.EditStateFlags & ContextMenuEditStateFlags.CanSelectAll) != 0)
            {
                model.AddItem(CefMenuCommand.SelectAll, "Select All");
            }

            AddSeparatorIfMissing(model);
            model.AddItem(CefMenuCommand.Back, "&Back");
            model.AddItem(CefMenuCommand.Forward, "&Forward");
            AddSeparatorIfMissing(model);
            model.AddItem(CefMenuCommand.Print, "&Print…");
            model.AddItem(CefMenuCommand.ViewSource, "&View Source");

            // The arguments after the key code are shift, ctrl and alt, giving Ctrl+C, Ctrl+A,
            // Alt+Left, Alt+Right and Ctrl+P as the shortcuts.
            model.SetAccelerator(CefMenuCommand.Copy, (int)Keys.C, false, true, false);
            model.SetAccelerator(CefMenuCommand.SelectAll, (int)Keys.A, false, true, false);
            model.SetAccelerator(CefMenuCommand.Back, (int)Keys.Left, false, false, true);
            model.SetAccelerator(CefMenuCommand.Forward, (int)Keys.Right, false, false, true);
            model.SetAccelerator(CefMenuCommand.Print, (int)Keys.P, false, true, false);
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, CefContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            // Returning true marks the command as handled. Returning false lets CEF run its
            // default action, which is how Copy, Back, Print and the other built-in ids take
            // effect.
            switch (commandId)
            {
                case ViewRawSource:
                    HandleViewRawSource(frame);
                    return true;

                case CopyUrl:
                    HandleCopyUrl(frame);
                    return true;

                case OpenInNewTab:
                    HandleOpenInNewTab(parameters.LinkUrl);
                    return true;

                default:
                    return false;
            }
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }

        public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, CefContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            // False lets CEF display the menu built in OnBeforeContextMenu itself.
            return false;
        }

        private void HandleCopyUrl(IFrame frame)
        {
            try
            {
                // It's not important if this fails, but it shouldn't crash the app.
                System.Windows.Forms.Clipboard.SetText(frame.Url);
            }
            catch
            {
                // Swallow exceptions
            }
        }

        private void HandleViewRawSource(IFrame frame)
        {
            try
            {
                (string archiveId, string file) = BelriTixUri.Split(frame.Url);
                var archive = m_archiveFactory.Open(archiveId);
                Stream content = archive.RetrieveContent(file);

                if (m_tempDir == null)
                {
                    m_tempDir = new TempDir();
                }

                // The post-increment puts the current counter value in the name and then advances
                // the counter.
                string tempFileName = m_tempDir.GetPath($"source{m_tempFileCounter++}.txt");
                using (FileStream tempFile = File.OpenWrite(tempFileName))
                {
                    content.CopyTo(tempFile);
                    Process.Start(tempFileName);
                }
            }
            catch
            {
                // Swallow any exceptions
            }
        }

        private void HandleOpenInNewTab(string linkUrl)
        {
            // A null, empty or relative link fails TryCreate, and the command then does nothing.
            if (Uri.TryCreate(linkUrl, UriKind.Absolute, out var uri))
            {
                m_controller.Navigate(uri, navigateToNewTab: true);
            }
        }

        private static void AddSeparatorIfMissing(IMenuModel model)
        {
            // Skipping an empty model keeps a separator from leading the menu, and checking the
            // last item prevents two separators in a row.
            if (model.Count > 0 && model.GetTypeAt(model.Count - 1) != MenuItemType.Separator)
            {
                model.AddSeparator();
            }
        }
    }
}
