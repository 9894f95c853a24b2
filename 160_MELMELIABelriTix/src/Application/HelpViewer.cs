using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autofac.Features.Metadata;
using CefSharp;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.Controls.Threading;
using MELMELIA.BelriTix.Business;
using MELMELIA.BelriTix.Business.Search;
using MELMELIA.BelriTix.Controller;
using MELMELIA.BelriTix.View;

namespace MELMELIA.BelriTix.Application
{
    /// <summary>
    /// Opens help windows: one window per help file, made with its own archives, search index,
    /// controller and browser handlers.
    /// </summary>
    internal class HelpViewFactory : IHelpViewFactory
    {
        private readonly ThisThreadUiInvoker m_uiInvoker = new ThisThreadUiInvoker();

        public IHelpBrowser Get(string helpFilePath) => Open(new InitialLocation(Path.GetFileName(helpFilePath)), Path.GetDirectoryName(Path.GetFullPath(helpFilePath)));

        /// <summary>Makes the window for <paramref name="start"/>, the help files being in <paramref name="baseDir"/>, and shows it.</summary>
        public HelpWindow Open(InitialLocation start, string baseDir)
        {
            var config = new Config { BaseDir = baseDir, Start = start };
            var cleanup = new CleanupManager();
            var archives = new HelpArchiveFactory(f => new HelpArchive(f), config);
            var controller = new HelpBrowserController(config, archives, new SearchQuery(config, archives, cleanup));
            var requestHandler = new RequestHandler(m_uiInvoker, new LaunchSchemeHandler(config), this, config);
            var schemes = new SchemeRegistry(new[]
            {
                SchemeHandler<HelpSchemeHandler>(() => new HelpSchemeHandler(archives)),
                SchemeHandler<MsItsSchemeHandler>(() => new MsItsSchemeHandler()),
            });
            var menuHandler = new ContextMenuHandler(controller, archives);
            var folders = new SystemFolders();

            var window = new HelpWindow(controller, new ContentsWindow(controller), new IndexWindow(controller), new SearchWindow(),
                () => new HelpDocument(new HelpDocumentController(controller, requestHandler), requestHandler, requestHandler, menuHandler, schemes,
                    () => new BelriTixJavascriptObject(config, folders), cleanup),
                new NullFormLayoutSettings(), cleanup);
            window.Closed += (_, e) => { schemes.Dispose(); menuHandler.Dispose(); archives.Dispose(); };
            window.Load += async (_, e) =>
            {
                if (!m_uiInvoker.IsCaptured)
                    m_uiInvoker.Capture();
                await window.InitialiseAsync(new ApplicationDockingSettings(), CancellationToken.None);
            };
            window.Show();
            return window;
        }

        private static Meta<Func<IResourceHandler>> SchemeHandler<T>(Func<IResourceHandler> create)
        {
            var names = typeof(T).GetCustomAttribute<SchemeAttribute>().SchemeNames;
            return new Meta<Func<IResourceHandler>>(create, new Dictionary<string, object> { ["SchemeNames"] = names });
        }
    }

    internal static class Program
    {
        /// <summary>MELMELIA.BelriTix.exe &lt;help file&gt; [page in it]: shows the help file, at its start page or the given page.</summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: MELMELIA.BelriTix.exe <help file> [page]");
                return;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            var file = Path.GetFullPath(args[0]);
            var window = new HelpViewFactory().Open(new InitialLocation(Path.GetFileName(file), args.Length > 1 ? args[1] : null), Path.GetDirectoryName(file));
            System.Windows.Forms.Application.Run(window);
        }
    }
}
