/*
 * Entry point of the standalone reporter. It parses the command-line switches; on a parse error it
 * shows the message in a box and exits, and otherwise it opens the main window on the files that
 * passed the checks. CreateMainView wires the view and its presenter to concrete email, file
 * transfer, HTTP, zip and settings services, and ErrorReport.Send calls it too, so both paths
 * build the same dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.CrashReporter.Model;
using MELMELIA.CrashReporter.Presenter;
using MELMELIA.CrashReporter.View;
using MELMELIA.Switches;

namespace MELMELIA.CrashReporter
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Switches switches = new Switches();
            try
            {
                switches.Parse(args);
            }
            catch(CommandLineArgsException e)
            {
                MessageBox.Show(e.Message, typeof(Program).Assembly.GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Materialised once, so the path and existence checks in Switches.Files run a single
            // time and the presenter and details view get the same list.
            List<FileItem> files = switches.Files.ToList();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainView view = CreateMainView(files, switches.Params);
            Application.Run(view);
        }

        internal static MainView CreateMainView(IEnumerable<FileItem> files, UiParams parameters)
        {
            // This single AppConfigStore is shared by the HTTP service and the presenter.
            AppConfigStore appConfigStore = new AppConfigStore(new Common.AppConfig());
            return new MainView(
                new MainPresenter(
                    files, 
                    new OutlookEmailService(), 
                    new FileTransferService(), 
                    new HttpClientService(appConfigStore, () => new System.Net.Http.HttpClientHandler()), 
                    new ZipService(), 
                    new UserRegistryConfigStore(),
                    appConfigStore,
                    parameters),
                () => new DetailsView(new DetailsPresenter(files, GridEntityFactory.MakeGridItem)),
                parameters,
                files);
        }
    }
}
