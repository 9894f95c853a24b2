/*
 * Serves board queries without a project, from a board name, device names and schematic files
 * given at construction. Queries ignore the board name they are passed and answer from those
 * fields. Nets, pins, net pins and manual devices are always empty, and no device counts as a
 * three-or-fewer-pin device. SetSchematicInformation only raises PdfInformationUpdated and leaves
 * the stored files unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// A controller that doesn't have access to a project.
    /// </summary>
    internal class NoBoardQueryController : IBoardQueryController
    {
        private readonly IEnumerable<DeviceDescriptor> m_devices;
        private readonly List<SchematicFile> m_schematicFiles;
        private readonly string m_board;

        public NoBoardQueryController(List<MelmeliaFile> schematicFiles, string boardName, IEnumerable<string> devices)
        {
            m_board = boardName ?? throw new ArgumentNullException(nameof(boardName));
           
            // The Select is lazy, so each enumeration of GetDeviceDescriptors builds new
            // DeviceDescriptor objects from the names; a null devices argument leaves this null,
            // and the next line throws.
            IEnumerable<DeviceDescriptor> deviceDescriptors = devices?.Select(d => new DeviceDescriptor(boardName, d));
            m_devices = deviceDescriptors ?? throw new ArgumentNullException(nameof(devices));
            // Each MelmeliaFile is wrapped once here; a null file list throws on this call.
            m_schematicFiles = schematicFiles.ConvertAll(f => new SchematicFile(f));
        }

        public bool SchematicsAvailable => m_schematicFiles.Count > 0;

        public event EventHandler<PdfInformationUpdatedEventArgs> PdfInformationUpdated;

        public IEnumerable<DeviceDescriptor> GetDeviceDescriptors(string boardName)
        {
            return m_devices;
        }

        public IEnumerable<DeviceDescriptor> GetManualDeviceDescriptors(string boardName)
        {
            return Enumerable.Empty<DeviceDescriptor>();
        }

        public IEnumerable<NetDescriptor> GetNetDecriptors(string boardName)
        {
            return Enumerable.Empty<NetDescriptor>();
        }

        public IEnumerable<PinDescriptor> GetPinDescriptors(string boardName)
        {
            return Enumerable.Empty<PinDescriptor>();
        }

        public IEnumerable<(string boardName, List<SchematicFile> schematicFiles)> GetBoardsWithSchematicFiles()
        {
            // Always exactly one entry, which holds the stored list itself, so the board is
            // reported even when that list is empty.
            return new[] { (m_board, m_schematicFiles) };
        }

        public IEnumerable<SchematicFile> GetSchematicInformation(string board)
        {
            // Returns the same stored list whatever board name is passed.
            return m_schematicFiles;
        }

        public bool HasSchematic(string boardName)
        {
            return m_schematicFiles.Count > 0;
        }

        public bool IsThreeOrFewerPinDevice(DeviceDescriptor device)
        {
            return false;
        }

        public void SetSchematicInformation(string board, IEnumerable<SchematicFile> schematicFiles)
        {
            PdfInformationUpdated?.Invoke(this, new PdfInformationUpdatedEventArgs(board, schematicFiles));
        }

        public IEnumerable<PinDescriptor> GetNetPins(NetDescriptor net)
        {
            return Enumerable.Empty<PinDescriptor>();
        }
    }
}
