using System.Text;
using Melnotro.Infrastructure.IO;
// using PCBInterfaces = Melnotro.PCB.Interfaces; (host interop namespace of this name is the global one)
// using PCB = Melnotro.PCB.Basic; (host interop namespace of this name is the global one)
using System;
using Melnotro.LayerStackManager.Services;
using System.IO;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// <summary>
    /// Imports a XML stackup document from
    /// the stackup data embedded into the PCB document.
    /// </summary>
    public class PcbXmlContainerStackupImporter
    {
        public PcbXmlContainerStackupImporter(PCBInterfaces.IPCB_Board4 pcbBoard, IStackupDocumentDataSerializer documentSerializer)
        {
            this.PcbBoard = pcbBoard;
            this.DocumentSerializer = documentSerializer;
        }

        public PCBInterfaces.IPCB_Board4 PcbBoard { get; }

        public IStackupDocumentDataSerializer DocumentSerializer { get; }

        /// <summary>
        /// Reads layer stackup data from
        /// the container inside the PCB board.
        /// </summary>
        public IStackupDocumentData Import()
        {
            // Every failure, including an unsupported stack interface and bad XML, is swallowed
            // and ends as null, so callers cannot tell missing data from corrupt data.
            try
            {
                var masterStackV2 = PcbBoard.GetState_MasterStack() as RT_PCB.IPCB_MasterLayerStack2;
                if (masterStackV2 == null)
                {
                    throw new Exception("IPCB_MasterLayerStack2 interface is not supported");
                }

                string data = masterStackV2.GetState_CustomData();

                // A null or empty custom data string means no stackup has been saved in the board
                // yet.
                if (string.IsNullOrEmpty(data))
                {
                    return null;
                }

                data = RemoveUtf8Bom(data);

                // The string is encoded back to UTF-8 bytes because the serializer reads from a
                // stream; the detected format is not used.
                using (var ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(data)))
                {
                    StackupDocumentFormat unused;
                    return this.DocumentSerializer.Deserialize(ms, out unused);
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return null;
        }

        /// <summary>
        /// Drops everything before the first '&lt;', whatever those characters are. If there is no
        /// '&lt;' or it is already at index 0, the input comes back unchanged.
        /// </summary>
        private string RemoveUtf8Bom(string inputData)
        {
            // Find position of Open xml tag.
            var bomPos = inputData.IndexOf('<');
            if (bomPos <= 0) // BOM is zero char, thus first char should be '<'.
            {
                return inputData;
            }
            return inputData.Substring(bomPos);
        }
    }
}
