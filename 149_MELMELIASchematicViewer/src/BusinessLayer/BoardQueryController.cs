/*
 * Answers board, device, pin, net and schematic queries against the one Project given at
 * construction, reading its Boards and NCCircuit again on every call. Descriptor queries keep
 * boards that have a non-null NCBoard and whose Name equals the given name, flatten their children
 * and end with ToList, so callers get a snapshot of that moment. Schematic lookups index Boards by
 * name and fall back to false or an empty sequence when the board or its schematics are null.
 * SetSchematicInformation stores nothing and only raises PdfInformationUpdated for subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// The attribute asks for one instance per project lifetime scope.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    public class BoardQueryController : IBoardQueryController
    {
        private readonly Project m_project;

        public BoardQueryController(Project project)
        {
            m_project = project;
        }

        public event EventHandler<PdfInformationUpdatedEventArgs> PdfInformationUpdated;

        public bool SchematicsAvailable
        {
            get
            {
                // True as soon as any board has at least one schematic, and false when the project
                // has no boards.
                return m_project.Boards.Any(brd => brd.Schematics.Any());
            }
        }

        public IEnumerable<DeviceDescriptor> GetDeviceDescriptors(string boardName)
        {
            return m_project.Boards.Where(board => board.NCBoard != null).Where(board => board.Name == boardName).SelectMany(board => board.NCBoard.Components, (board, device) => device.ToDescriptor()).ToList();
        }

        public IEnumerable<DeviceDescriptor> GetManualDeviceDescriptors(string boardName)
        {
            return m_project.Boards.Where(board => board.NCBoard != null).Where(board => board.Name == boardName).SelectMany(board => board.ManualDevices, (board, device) => device.ToDescriptor()).ToList();
        }
        public IEnumerable<PinDescriptor> GetPinDescriptors(string boardName)
        {
            // Flattens boards into components and then into pins, so a board whose two devices
            // have 3 and 2 pins yields 5 pin descriptors, and a device with no pins adds nothing.
            return m_project.Boards.Where(board => board.NCBoard != null).Where(board => board.Name == boardName).SelectMany(board => board.NCBoard.Components, (board, device) => new { board = board, device = device }).SelectMany(a => a.device.Pins, (a, pin) => pin.ToDescriptor()).ToList();
        }

        public IEnumerable<NetDescriptor> GetNetDecriptors(string boardName)
        {
            // OfType<NetDescriptor> skips null results from ToDescriptor, so nulls never reach the
            // caller.
            return m_project.Boards.Where(board => board.NCBoard != null).Where(board => board.Name == boardName).SelectMany(board => board.NCBoard.Nets, (board, net) => net.ToDescriptor()).OfType<NetDescriptor>().ToList();
        }

        public bool HasSchematic(string boardName)
        {
            // If the indexer yields null or Schematics is null, the lifted comparison gives false
            // rather than a null bool.
            return m_project.Boards[boardName]?.Schematics?.Any() == true;
        }
        
        public bool IsThreeOrFewerPinDevice(DeviceDescriptor device)
        {
            // Null devices and pin counts below 1 are rejected first, so only 1, 2 and 3 return
            // true: 0 gives false and 4 gives false.
            if (device == null || device.PinCount < 1)
            {
                return false;
            }

            return device.PinCount < 4;
        }
        
        public IEnumerable<SchematicFile> GetSchematicInformation(string board)
        {
            return m_project.Boards[board]?.Schematics ?? Enumerable.Empty<SchematicFile>();
        }

        public IEnumerable<(string boardName, List<SchematicFile> schematicFiles)> GetBoardsWithSchematicFiles()
        {
            // Deferred, so boards are filtered when the caller enumerates, and each board's
            // schematics are copied into a new List at that moment.
            return m_project.Boards.Where(b => b.Schematics.Any()).Select(b => (b.Name, b.Schematics.ToList()));
        }

        public void SetSchematicInformation(string board, IEnumerable<SchematicFile> schematics)
        {
            PdfInformationUpdated?.Invoke(this, new PdfInformationUpdatedEventArgs(board, schematics));
        }

        public IEnumerable<PinDescriptor> GetNetPins(NetDescriptor netDescriptor)
        {
            // Iterator method, so nothing runs until enumeration; if the board or net lookup
            // yields null, the caller just gets no pins.
            foreach (NCPin pin in m_project.NCCircuit.GetBoardByName(netDescriptor.BoardName)?.GetNet(netDescriptor.NetName)?.DirectlyConnectedPins ?? Enumerable.Empty<NCPin>())
            {
                yield return pin.ToDescriptor();
            }
        }
    }

}
