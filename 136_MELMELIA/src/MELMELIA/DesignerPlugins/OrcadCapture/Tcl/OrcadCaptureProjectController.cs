/*
 * Controls a project's life cycle against the design that is active in the schematic editor,
 * talking to it through OrcadCaptureMain, whose Tcl calls return strings. Opening checks that the
 * design is saved and then imports it through the importer. Later edits are allowed only while the
 * same design is active, unmodified and unchanged on disk. Netlist settings let the user supply
 * their own netlist instead of a generated one. They are loaded lazily, checked against the copy
 * stored in the project, and edited through a dialog that can close the open project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using MELMELIA.AppsCommon;

namespace MELMELIA.DesignerPlugins.OrcadCapture.Tcl
{
    using IO;
    using Common.PresentationLayer;
    using Common.BusinessLayer;
    using Common.BusinessLayer.Controllers;
    using Common.Properties;
    using BusinessLayer;
    using Autofac;
    
    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    class OrcadCaptureProjectController : ProjectControllerBase
    {
        readonly IOrcadCaptureImporter m_importer;
        /// <summary>
        /// Set when a project is opened and cleared on close. CheckProjectReadyToEdit compares the
        /// active design against it.
        /// </summary>
        string m_captureDesignFileFullPath;

        public override bool RequireNetlistSettings => true;

        public override string DesignerProjectFullPath
        {
            get
            {
                var designPath = OrcadCaptureMain.GetActiveDesignName();
                // The Tcl side reports failure with the MelmeliaError sentinel string rather than
                // an exception.
                if (designPath == TclParserHelper.MelmeliaError)
                {
                    throw new BusinessLayer.NetClasses.ProjectExtractorException(
                        "Failed to get design name",
                        "No active design found.\nPlease open a design and try again.");
                }

                return designPath;
            }
        }
        
        public OrcadCaptureProjectController(ProjectScopeManager projectScopeManager, IProjectOpener projectOpener, IProjectSaveManager projectSaveManager, IDesignerMessages messages, IOrcadCaptureImporter importer) : base(projectScopeManager, projectOpener, projectSaveManager, messages, importer)
        {
            m_importer = importer;
        }

        public override void OpenMelmeliaProject(IProgress<Progress> progress)
        {
            m_captureDesignFileFullPath = OrcadCaptureMain.GetActiveDesignName();
            if (m_captureDesignFileFullPath == TclParserHelper.MelmeliaError)
            {
                throw new BusinessLayer.NetClasses.ProjectExtractorException(
                    "Netlist generation failed",
                    "No active design found.\nPlease open a design then try generating again.");
            }
        
            // IsModified returns text, and anything other than "0" counts as unsaved.
            if (OrcadCaptureMain.IsModified() != "0")
            {
                throw new ProjectNotReadyException("Design has outstanding changes.\nPlease save then regenerate the netlist before continuing.");
            }
        
            // The && short-circuits, so ResetWiresAndNets runs only when JTAG access is disabled.
            if (!JtagAccessEnabled && OrcadCaptureMain.ResetWiresAndNets() == "1")
            {
                OrcadCaptureMain.SaveProject(); // If forcing a regen, ensure the original design names (if reverted) are committed to disk.
            }
        
            base.OpenMelmeliaProject(progress);
        }

        /// <summary>
        /// Components and nets are combined only when no user-provided netlist is in use.
        /// </summary>
        public override bool UpdateDesignerProject(IProgress<Progress> progress) => m_importer.ImportProject(m_captureDesignFileFullPath, progress, !NetlistSettings.ProvidedNetlistChecked);

        public override void CloseProject()
        {
            base.CloseProject();
            m_captureDesignFileFullPath = null;
        }

        public override void CheckProjectReadyToEdit(bool errorIfNewer = true)
        {
            var activeDesignPath = OrcadCaptureMain.GetActiveDesignName();
            if (activeDesignPath == TclParserHelper.MelmeliaError)
            {
                throw new ProjectNotReadyException("No active design found.");
            }

            // PathUtils.PathsEqual is used instead of ==, so that paths written differently can
            // still match.
            if (!PathUtils.PathsEqual(activeDesignPath, m_captureDesignFileFullPath))
            {
                throw new ProjectNotReadyException("Different active design detected.");
            }

            if (OrcadCaptureMain.IsModified() != "0")
            {
                throw new ProjectNotReadyException("Design has outstanding changes.\nPlease save then regenerate the netlist before continuing.");
            }

            // The following checks are skipped when errorIfNewer is false, as the settings dialog
            // does.
            if (errorIfNewer)
            {
                // Byte-compares the user's netlist file with the copy referenced by the open
                // project. Any difference, or a read error, means the project is stale.
                if (NetlistSettings?.ProvidedNetlistChecked == true &&
                    ProjectState != null &&
                    !AreFileContentsEqual(ProjectState.Preamble.FirstBoard.NetList.Filename.GetAbsolutePath(),
                                        NetlistSettings.ProvidedNetlistFullPath))
                {
                    throw new ProjectNotReadyException("Provided netlist appears different to the currently loaded netlist.\nPlease regenerate.");
                }
                
                var designModifiedTime = GetDesignFileDateTime();
                // Exact equality against the time recorded by the importer. A save through the
                // importer's SaveProject keeps them in step, but any other write to the file fails
                // this check.
                if (!designModifiedTime.Equals(m_importer.ExpectedDesignModifiedTime))
                {
                    throw new ProjectNotReadyException("Design has changed.\nPlease regenerate the netlist before continuing.");
                }
            }
        }
        
        protected override void CreateMelmeliaBoard(bool updateDesigner, IProgress<Progress> progress)
        {
            if (!UpdateDesignerProject(progress))
            {
                // A failed import is reported as Progress.Fail and no board is created.
                progress?.Report(Progress.Fail);
                return;
            }

            // When a provided netlist is checked, Build is asked not to generate one.
            var netlistFile = m_importer.Build(ProjectState.ProjectIo, progress, false, !NetlistSettings.ProvidedNetlistChecked);

            CreateMelmeliaBoardCore(netlistFile, m_importer.DesignerBoard, progress);
        }

        DateTime GetDesignFileDateTime()
        {
            try
            {
                // The same timestamp read as the importer's, using the path stored on open.
                return File.GetLastWriteTime(m_captureDesignFileFullPath);
            }
            catch
            {
                throw new ProjectNotReadyException("Unable to check when design was last modified.");
            }
        }

        public override bool CheckProvidedNetlistConsistency()
        {
            var netlistInProjectFilePath = ProjectState.Preamble.FirstBoard.NetList.Filename.GetAbsolutePath();
            return AreFileContentsEqual(netlistInProjectFilePath, NetlistSettings.ProvidedNetlistFullPath);
        }

        public override bool IsProvidedNetlistUpToDate(IProgress<Progress> progress)
        {
            // Reading DesignerProjectFullPath first throws if no design is active, before any
            // settings are loaded.
            var projectPath = DesignerProjectFullPath;
            
            if (NetlistSettings == null)
            {
                // Settings are loaded from the design's folder only when none are held. If none
                // can be loaded, the check fails.
                NetlistSettings ??= NetlistSettings.Load(Path.GetDirectoryName(projectPath));
                if (NetlistSettings == null) return false;
            }

            // Without a provided netlist there is nothing external to be out of date.
            if (!NetlistSettings.ProvidedNetlistChecked) return true;

            if (!File.Exists(NetlistSettings.ProvidedNetlistFullPath))
            {
                m_messages.DisplayErrorInDesigner("Netlist not found.", "Netlist Error");
                return false;
            }

            // Whether the file is current cannot be checked here, so the user is asked, and only a
            // Yes continues.
            var isUpToDate = m_messages.DisplayQuestionInPluginMessageBox(String.Format("Is netlist '{0}' up to date?", Path.GetFileName(NetlistSettings.ProvidedNetlistFullPath)), "Update netlist") == DialogResult.Yes;
            if (!isUpToDate)
            {
                MELMELIA.Common.OutputSource.Log.WriteLine("User provided netlist not up to date.");
                return false;
            }
            return true;
        }

        public override bool DisplayNetlistSettings(IWin32Window parent)
        {
            if (ProjectState != null)
            {
                // Active design and unsaved changes are still enforced, but stale files and
                // timestamps are tolerated.
                CheckProjectReadyToEdit(false); // Don't throw if CJF is newer
            }

            NetlistSettings GetDefaultNetlistSettings(string projectDirectory)
            {
                return new NetlistSettings(false, null, projectDirectory);
            }

            var projectPath = DesignerProjectFullPath;
            var projectDirectory = Path.GetDirectoryName(projectPath);

            if (NetlistSettings == null)
            {
                NetlistSettings ??= NetlistSettings.Load(projectDirectory);
            }
            
            // Held settings from another project folder, or none at all, are replaced by defaults
            // for this folder.
            if (NetlistSettings?.ProjectDirectoriesMatch(projectDirectory) != true)
            {
                NetlistSettings = GetDefaultNetlistSettings(projectDirectory);
            }

            using var netlistSettingsDialog = new NetlistSettingsDialog(projectDirectory, NetlistSettings);

            if (netlistSettingsDialog.ShowDialog(parent) == DialogResult.OK)
            {
                if (netlistSettingsDialog.HasNetlistChanged)
                {
                    // A changed netlist invalidates the open project, so it is closed before the
                    // new settings are stored.
                    CloseProject();
                    MELMELIA.Common.OutputSource.Log.WriteLine("Netlist changed while updating settings.");
                }

                NetlistSettings = netlistSettingsDialog.GetNetlistSettings();
                return true;
            }
            // A cancelled dialog leaves the current settings untouched.
            return false;
        }
        
        protected static bool AreFileContentsEqual(string path1, string path2)
        {
            try
            {
                // Reads both files whole into memory. Any exception, such as a missing path,
                // counts as not equal.
                var file1Bytes = File.ReadAllBytes(path1);
                var file2Bytes = File.ReadAllBytes(path2);

                return file1Bytes.SequenceEqual(file2Bytes);
            }
            catch
            {
                return false;
            }
        }
    }
}
