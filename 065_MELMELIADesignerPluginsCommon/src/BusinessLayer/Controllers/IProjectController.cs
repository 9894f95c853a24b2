/*
 * Contract implemented by ProjectControllerBase for a MELMELIA project kept beside a designer
 * project. It covers opening, updating, saving, save-as and closing, netlist settings and their
 * dialog, TAP pin clearing, and readiness and netlist checks.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    public interface IProjectController {
        MELMELIA.AppsCommon.IProjectState ProjectState { get; }
        bool JtagAccessEnabled { get; set; }
        bool RequireNetlistSettings { get; }
        NetlistSettings NetlistSettings { get; set; }
        string DesignerProjectFullPath { get; }
        void OpenMelmeliaProject(IProgress<Progress> progress);
        void UpdateMelmeliaProject(bool updateDesigner, IProgress<Progress> progress);
        bool UpdateDesignerProject(IProgress<Progress> progress);
        bool SaveProjectAs(string newPath);
        void SaveProject();
        void ClearTapPins();
        void CloseProject();
        /// <summary>
        /// errorIfNewer defaults to true when omitted.
        /// </summary>
        void CheckProjectReadyToEdit(bool errorIfNewer = true);
        bool CheckProvidedNetlistConsistency();
        bool IsProvidedNetlistUpToDate(IProgress<Progress> progress);
        bool DisplayNetlistSettings(IWin32Window parent);
    }
}
