/*
 * Sets a melmeliaCategorisation property on schematic devices by sending text commands to the
 * Lordalia application. Both entry points resolve physical references to LordaliaComponent objects
 * through the netlist builder's board and skip devices already categorised to the target file. For
 * each sheet involved, ActivateSheet first opens that sheet, and SetMelmeliaProperty then sends
 * one setproperty command with the device IDs. One instance exists per project scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses;
using Lordalia.DB;
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    class LordaliaCategorisationController : CategorisationControllerBase
    {
        private readonly IZDG_DEApplication m_zdgApp;

        public LordaliaCategorisationController(IProjectState projState, IXJEaseLibraryController library, IDesignerMessages messages, 
                                             IProjectSaveManager saver, INetlistBuilder importer, IZDG_DEApplication zdgApp)
            : base(projState, library, messages, saver, importer)
        {
            m_zdgApp = zdgApp;
        }

        /// <summary>
        /// Returns false and shows an error only when the reference resolves to no
        /// LordaliaComponent; a device already categorised to fileName, or one with an empty sheet
        /// ID, returns true without any command being sent.
        /// </summary>
        protected override bool CategoriseDevice(string reference, string fileName)
        {
            if (!(m_netlistBuilder.DesignerBoard.GetComponentByReference(reference) is LordaliaComponent zComponent))
            {
                m_messages.DisplayErrorInPluginMessageBox($"Unable to find any device with the physical reference {reference}.",
                                                          "Categorise Device Error");

                return false;
            }

            if (zComponent.CategorisationString != fileName && !string.IsNullOrEmpty(zComponent.SheetId))
            {
                ActivateSheet(zComponent.SheetId);

                SetMelmeliaProperty(new[] { zComponent.Id }, fileName);
            }

            return true;
        }

        protected override void CategoriseDevices(IEnumerable<string> references, string fileName)
        {
            // Keyed by sheet ID so that each sheet is opened once and all its devices share one
            // setproperty command; for example, references on sheets A, A and B give two
            // activations and two commands.
            var devicesBySheet = new Dictionary<string, List<string>>();

            // Find schematic devices which aren't already categorised to the desired file, 
            // and collect their ids#s by the sheet on which they are found.
            foreach (var reference in references)
            {
                // Unknown references are skipped silently here, unlike CategoriseDevice, which
                // reports them.
                if (!(m_netlistBuilder.DesignerBoard.GetComponentByReference(reference) is LordaliaComponent zComponent))
                {
                    continue;
                }

                if (zComponent.CategorisationString == fileName)
                {
                    continue;
                }

                if (!devicesBySheet.TryGetValue(zComponent.SheetId, out var list))
                {
                    list = new List<string>();
                    devicesBySheet[zComponent.SheetId] = list;
                }

                list.Add(zComponent.Id);
            }


            // For each sheet, make sure it is the active sheet and set the categorisation property for each
            // device on that sheet, using the object IDs found above.
            foreach (var sheetDevices in devicesBySheet)
            {
                // Devices with an empty sheet ID are grouped but never receive a command.
                if (string.IsNullOrEmpty(sheetDevices.Key))
                {
                    continue;
                }

                ActivateSheet(sheetDevices.Key);

                SetMelmeliaProperty(sheetDevices.Value, fileName);
            }
        }

        /// <summary>
        /// Builds one open command and sends it through InterpretCmd; both forms name the design's
        /// active top circuit path.
        /// </summary>
        private void ActivateSheet(string sheetId)
        {
            string commandText;
            var circuitPath = m_zdgApp.Design.ActiveTopCircuitPath;

            // If the objectID contains a '/' it's a deep ID, so we can activate the sheet without expanding the sheet
            // tree, otherwise use the index.
            if (sheetId.Contains('/'))
            {
                commandText = $"( openinstance circuitpath:\"{circuitPath}\" objectid:\"{sheetId}\" )";
            }
            else
            {
                // For an ID without '/', fetches the top circuit with argument 1, takes the sheet
                // node at the number parsed from the ID, and opens it by the name
                // circuitPath/sheetName with lockrange sht.
                var top = m_zdgApp.Design.get_Circuit(circuitPath, 1) as IZDG_SchCircuit;
                var number = sheetId.GetSheetNumberFromId();
                var sheet = top[number];
                commandText = $"( open lockrange:\"sht\" circuitpath:\"{circuitPath}\" sheetname:\"{circuitPath}/{sheet.Name}\" )";
            }

            m_zdgApp.InterpretCmd(commandText);
        }
        
        private void SetMelmeliaProperty(IEnumerable<string> deviceIds, string fileName)
        {
            // Construct the command string in the form: (setproperty 1,2,3:"((key1=value1)(key2=value2))" );

            var commandText = $"( setproperty {string.Join(",", deviceIds)}" +
                              $":\"((melmeliaCategorisation {fileName}))\" )";

            m_zdgApp.InterpretCmd(commandText);
        }
    }
}
