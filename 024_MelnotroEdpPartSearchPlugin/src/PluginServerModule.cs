using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using DXP;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces;
using Melnotro.Edp.PartSearch.Views;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using RT_ClientServerInterface;
using RT_PartSearch;
using ManufacturerPart = Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart;

namespace Melnotro.Edp.PartSearch.Plugin
{
    /// <summary>
    /// The part search server: it starts the supply chain it searches, offers its part search
    /// manager to the host and to other plug-ins, and shows the part search panel.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal class PluginServerModule : ServerModule, IPartSearchServer
    {
        public const string ServerModuleName = "Melnotro.Edp.PartSearch.Plugin";
        private const string SupplyChainServerName = "Melnotro.Edp.SupplyChain";
        private const string PanelCaption = "Manufacturer Part Search";

        private readonly PartSearchManager partSearchManager;
        private ServerPanelView panelView;
        private PartSearchViewModel panelViewModel;

        public PluginServerModule(IClient client) : base(client, ServerModuleName)
        {
            // The part search works on the process-wide supply chain, which its own server sets up.
            client?.StartServer(SupplyChainServerName);
            ServiceFactory.Init(new ServiceProvider());
            partSearchManager = new PartSearchManager(this);
            PartSearchEntry.Initialize(partSearchManager);
        }

        public IPartSearchManager GetPartSearchManager()
        {
            return partSearchManager;
        }

        /// <summary>
        /// Creates the panel on first use; with focus the panel is brought to the front.
        /// </summary>
        public void StartPanel(bool focus)
        {
            if (panelView == null)
            {
                PartSearchViewInitialization.Init();
                panelViewModel = new PartSearchViewModel();
                var form = new ServerPanelForm();
                form.Controls.Add(new System.Windows.Forms.Integration.ElementHost
                {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                    Child = new Views.PartSearch.PartSearch { DataContext = panelViewModel },
                });
                panelView = new ServerPanelView(form, ServerModuleName, PanelCaption);
                AddServerView(panelView);
                GlobalVars.Client.AddServerView(panelView);
            }

            if (focus)
            {
                panelView.SetFocus();
            }
        }

        /// <summary>
        /// Searches in the panel (started when needed); an empty text only shows it.
        /// </summary>
        public void Search(string searchString, bool focus)
        {
            StartPanel(focus);
            if (!string.IsNullOrEmpty(searchString))
            {
                panelViewModel.Search(searchString, false);
            }
        }

        /// <summary>
        /// The parts selected in the panel; none before the panel was opened.
        /// </summary>
        public IEnumerable<ManufacturerPart> GetSelectedManufacturerParts()
        {
            return panelViewModel?.SelectedParts.Select(part => part.Data).ToList() ?? new List<ManufacturerPart>();
        }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("Search", SearchCommand);
        }

        /// <summary>
        /// Shows the panel and searches for the parameter text.
        /// </summary>
        private void SearchCommand(IServerDocumentView view, StringBuilder parameters)
        {
            partSearchManager.Search(parameters.ToString());
        }

        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            // This server opens no documents.
            return null;
        }
    }
}
