/*
 * Document view for the 3D movie panel that implements the panel interface by forwarding to a
 * handler supplied at construction. Entry supplies the movie view model as that handler. Both
 * interface methods use null-conditional calls, so after Dispose clears the handler they do
 * nothing.
 */
using System.Runtime.InteropServices;
using DevExpress.Xpf.Ribbon;
using BD_Panel_ServerPanelEntryInterface;
using CommonClientServerPanelInterfaces;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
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
using RT_ServerPanelInterface;
using RT_ServerSCHEngineInterface;
using PCBInterfaces;

namespace Melnotro.PCB.DocumentViews
{
    public class Pcb3DMovieNavigator : WpfDocumentView, IPCB3DMoviePanelInterface
    {
        private IPCB3DMoviePanelInterface pcb3DMoviePanel;

        public Pcb3DMovieNavigator(ServerPanelForm argFrm, string argViewName, IServerDocument argOwnerDocument, IPCB3DMoviePanelInterface pcb3DPanelHandler, string argCaption)
            : base(argFrm, argViewName, argOwnerDocument, argCaption)
        {
            this.pcb3DMoviePanel = pcb3DPanelHandler;
        }

        /// <summary>
        /// MarshalAs(I1) marshals the flag as a one-byte boolean for COM callers.
        /// </summary>
        public void EnableDisableControls([In, MarshalAs(UnmanagedType.I1)] bool argEnable)
        {
            pcb3DMoviePanel?.EnableDisableControls(argEnable);
        }

        /// <summary>
        /// Passes the key frame id on unchanged; any focusing happens in the handler.
        /// </summary>
        public void UpdateFromBoard([In] int argToFocusKeyFrameID)
        {
            pcb3DMoviePanel?.UpdateFromBoard(argToFocusKeyFrameID);
        }

        /// <summary>
        /// Only drops the reference; the handler is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            pcb3DMoviePanel = null;
            base.Dispose(disposing);
        }
    }
}
