/*
 * Builds the list of files to pack without loading the layout. It runs on a producer task and adds
 * an ArchivePackEntry to the shared blocking queue for each expected file that exists. Entries are
 * added in this order: matrix and misc info, valid step headers, root step profile and EDA data,
 * then each layer's components, features and picture files, and finally the user-defined symbol
 * files collected across all layers. Features and picture files are parsed only to find the symbol
 * names and image file names they reference.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.Odb
{
    // Stripped down ODB reader that goes through the archive creating a list of entries.
    // It doesn't actually run any of the code dealing with the layout data, so it's significantly
    // quicker than loading the full odb file.
    internal class PackEnumerator
    {
        private readonly BlockingCollection<PackEntry> m_queue;
        private readonly IArchive m_archive;
        private readonly CancellationToken m_cancelToken;
        private readonly IUserDefinedSymbols m_userDefinedSymbols;
        private Step m_rootStep;

        public PackEnumerator(BlockingCollection<PackEntry> queue, IArchive archive, CancellationToken cancelToken)
        {
            m_queue = queue;
            m_archive = archive;
            m_cancelToken = cancelToken;

            // This symbol lookup is built once over the same archive and is shared by every
            // layer's features parser.
            m_userDefinedSymbols = new UserDefinedSymbols(m_archive);
        }

        public void Run(IEnumerable<Step> steps, Step rootStep)
        {
            m_rootStep = rootStep;
            try
            {
                AddProjectEntries();
                AddStepHeaders(steps);
                AddRootStepEntries();
                AddLayerEntries();
            }
            finally
            {
                // CompleteAdding runs even when an exception or a cancellation escapes; without it
                // a consumer blocked on GetConsumingEnumerable would wait forever.
                m_queue.CompleteAdding();
            }
        }

        private void AddProjectEntries()
        {
            AddEntry("matrix\\matrix");
            AddEntry("misc\\info");
        }

        private void AddStepHeaders(IEnumerable<Step> steps)
        {
            // Steps marked invalid, such as those whose header failed to parse while the root step
            // was being chosen, get no header entry.
            var validSteps = steps.Where(s => s.IsValid);

            foreach (var step in validSteps)
            {
                AddEntry(Structure.GetStepHdrFile(step.Name));
            }
        }

        private void AddRootStepEntries()
        {
            AddEntry(Structure.GetStepProfileFile(m_rootStep.Name));
            AddEntry(Structure.GetEdaDataFile(m_rootStep.Name));
        }

        private void AddLayerEntries()
        {
            // A set, so a symbol used on several layers yields one entry; symbol files are added
            // only after every layer has been visited.
            var userDefinedSymbols = new HashSet<string>();

            foreach (var layer in m_rootStep.Layers)
            {
                // Only the components file with index 0 is looked up for each layer.
                var componentsFile = Structure.GetLayerComponentsFile(m_rootStep.Name, layer.Name, 0);
                AddEntry(componentsFile);

                var featuresFile = Structure.GetLayerFeaturesFile(m_rootStep.Name, layer.Name);
                // AddEntry returns false for a missing file, so the parse is skipped when the
                // layer has no features file.
                if (AddEntry(featuresFile))
                {
                    // No point parsing symbol names if the layers features does not exist.
                    userDefinedSymbols.AddRange(GetUserDefinedSymbolsForLayer(featuresFile));
                }

                if (layer.IsImageLayer)
                {
                    AddImageLayerEntries(layer);
                }
            }

            foreach (var symbol in userDefinedSymbols)
            {
                AddEntry(Structure.GetUserDefinedSymbolFeaturesFile(symbol));
            }
        }

        // Read all symbols used on any layers of the current step.
        private IEnumerable<string> GetUserDefinedSymbolsForLayer(string featuresFile)
        {
            try
            {
                using (var layerFeaturesData = m_archive.GetFileContents(featuresFile))
                {
                    var featuresParser = new LayerFeaturesUserDefinedSymbolParser(layerFeaturesData, featuresFile,
                        m_userDefinedSymbols);
                    return featuresParser.Parse();
                }
            }
            catch (OdbException)
            {
                return Enumerable.Empty<string>();
            }
        }

        private void AddImageLayerEntries(Layer layer)
        {
            var imageLayerFile = Structure.GetLayerPictureFile(m_rootStep.Name, layer.Name);
            // If the picture file is missing, neither it nor any image file is added.
            if (!AddEntry(imageLayerFile))
            {
                return;
            }

            try
            {
                using (var imageLayerData = m_archive.GetFileContents(imageLayerFile))
                {
                    // Only the image's file name is used from the parse result, and it is packed
                    // if it exists in the archive.
                    var picParser = new LayerPictureParser(m_archive, imageLayerData, imageLayerFile, Units.Imperial);
                    var image = picParser.Parse();
                    AddEntry(image.Filename);
                }
            }
            catch (OdbException)
            {
                // User has specified a picture layer, but doesn't actually have and image layers.
                // Ignore as LayerPictureParser will generate warning message at the right time.
            }
        }

        private bool AddEntry(string filename)
        {
            // Cancellation is checked before every entry. It throws OperationCanceledException out
            // of Run after the queue has been completed.
            m_cancelToken.ThrowIfCancellationRequested();

            // Missing files are skipped silently, and the return value tells callers whether to go
            // on and parse the file.
            if (!m_archive.FileExists(filename))
            {
                return false;
            }

            var entry = new ArchivePackEntry(m_archive, filename);
            m_queue.Add(entry);
            return true;
        }
    }
}
