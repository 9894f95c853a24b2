/*
 * COM-visible document server entry that builds and owns four WPF panels for a PCB document: 3D
 * movies, pad/via templates, rules and violations, and board configuration. DoInit creates each
 * panel in the same order: view model, then view, then a WpfServerPanelForm wrapper, then a
 * navigator that ties the form to the document, then RegisterPanel. The navigators are kept in
 * fields, and Dispose disposes and clears each one before the base class disposes.
 */
using System.Runtime.InteropServices;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DXP;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.PCB.Common.DocumentViews;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration;
using Melnotro.PCB.DocumentViews.ViewModels;
using Melnotro.PCB.DocumentViews.Views;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views;
using Melnotro.Views.Common;
using Melnotro.PCB.DrcRule.Rules;
using RT_ServerPanelInterface;
using RT_ClientServerInterface;
using RT_DXP_DXP_ServerOperationsInterface;
using RT_Document;
using RT_EDIFU_EDIFU_ServerOperationsInterface;
using RT_MSO_CDB_ITEMS;
using RT_PCB_ObjectModelInterface;
using RT_PCBInterface;
using RT_PCBRuleAndConstraintEditorInterface;
using RT_PCBRuleAndConstraintsEditorInterface;
using RT_PCBRules_And_Violations_Panel_ServerInterface;
using Melnotro.PCB.Common.DocumentViews.Views;
using RT_ServerSCHEngineInterface;

namespace Melnotro.PCB.DocumentViews
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated. COM clients reach this object
    /// only through the interfaces it implements.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Entry : EntryServerDocument
    {
        protected override void DoInit(IClient client, DXP.ServerDocumentReference documentReference)
        {
            var navigatorViewModel_3dMovies = new Pcb3DMoviesNavigatorPanelViewModel(documentReference);
            var navigatorPanel_3dMovies = new Pcb3DMoviesNavigatorPanel(navigatorViewModel_3dMovies);
            navigatorPcb3DMovieEditor = new Pcb3DMovieNavigator(new WpfServerPanelForm(navigatorPanel_3dMovies), "PCB3DMoviesNavigator", documentReference.Document, navigatorViewModel_3dMovies, Properties.Resources.PanelCaption_Pcb3DMovieEditor);
            // The movie view model is registered for server view notifications here, from the
            // outside. The rules navigator instead registers its view model in its own
            // constructor.
            navigatorPcb3DMovieEditor.RegisterServerViewNotificationHandler(navigatorViewModel_3dMovies);
            RegisterPanel(navigatorPcb3DMovieEditor);

            //TemplatesPanel
            var templatesPanel = new PCBPadViaTemplatesPanel(documentReference, client.GetServerModuleByName("PCB"));
            // The templates panel acts as both view and handler. It receives the PCB server
            // module, looked up by name from the client. Its caption comes from the shared Common
            // resources, not this project's.
            navigatorTemplatesPanel = new PcbPadViaTemplatesNavigator(new WpfServerPanelForm(templatesPanel), "PadViaLibraryTemplates", 
                documentReference.Document, templatesPanel, Common.DocumentViews.Properties.Resources.Panel_PCBPadViaTemplates);
            RegisterPanel(navigatorTemplatesPanel);

            var viewModel = new PCBRulesAndViolationsPanelViewModel(documentReference);
            var view = new PCBRulesAndViolationsPanel(viewModel);
            navigatorPcbRulesNavigator = new PcbRulesAndViolationsNavigator(new WpfServerPanelForm(view),
                "PCBRulesAndViolationsNavigator", documentReference.Document, viewModel,
                Properties.Resources.Panel_PCBRulesAndViolationsPanel);
            RegisterPanel(navigatorPcbRulesNavigator);

            var boardConfigurationViewModel = new BoardConfigurationViewModel(documentReference);
            // Unlike the other panels, this form gets a factory lambda. The
            // BoardConfigurationPanel is built only when the form invokes it, while the view model
            // already exists and is captured.
            var boardConfigurationServerPanelForm = new WpfServerPanelForm(() => new BoardConfigurationPanel(boardConfigurationViewModel), null);
            navigatorPcbBoardConfiguration = new PcbBoardConfigurationNavigator(boardConfigurationServerPanelForm, "BoardConfiguration", documentReference.Document, boardConfigurationViewModel, Common.DocumentViews.Properties.Resources.Panel_BoardConfiguration);
            RegisterPanel(navigatorPcbBoardConfiguration);

            WinFormsExtenstions.DetachDevExpressMessageFilter();
        }

        /// <summary>
        /// Each navigator is disposed and then set to null, so a second Dispose call finds nulls
        /// and skips them. The base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            navigatorPcb3DMovieEditor?.Dispose();
            navigatorPcb3DMovieEditor = null;
            navigatorTemplatesPanel?.Dispose();
            navigatorTemplatesPanel = null;
            navigatorPcbRulesNavigator?.Dispose();
            navigatorPcbRulesNavigator = null;
            navigatorPcbBoardConfiguration?.Dispose();
            navigatorPcbBoardConfiguration = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created in DoInit and held until Dispose; null before DoInit has run and after Dispose.
        /// </summary>
        private Pcb3DMovieNavigator navigatorPcb3DMovieEditor;

        private PcbPadViaTemplatesNavigator navigatorTemplatesPanel;

        private PcbBoardConfigurationNavigator navigatorPcbBoardConfiguration;

        private PcbRulesAndViolationsNavigator navigatorPcbRulesNavigator;
    }
}
