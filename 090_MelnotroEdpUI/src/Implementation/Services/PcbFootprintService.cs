/*
 * Exported through MEF. It resolves a PCB footprint key to the footprint's data file path and
 * source library path through the integrated library manager. Each resolved answer is cached by
 * key for the life of the service instance, and a lookup without forceLoad only reads the cache.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Melnotro.Edp.UI.Contracts;
using Melnotro.Edp.UI.Contracts.Services;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.UI.Implementation.Services
{
    [Export(typeof(IPcbFootprintService))]
    internal class PcbFootprintService : IPcbFootprintService
    {
        private readonly Dictionary<KeyPcbFootprint, PcbFootprintInfo> cacheFootprints =
            new Dictionary<KeyPcbFootprint, PcbFootprintInfo>();

        public PcbFootprintInfo GetFootprint(KeyPcbFootprint keyPcbFootprint, bool forceLoad)
        {
            PcbFootprintInfo result;
            // A cached entry wins even when forceLoad is set, so this class never refreshes an
            // entry once it is stored.
            if (cacheFootprints.TryGetValue(keyPcbFootprint, out result))
            {
                return result;
            }
            // Without forceLoad, a miss returns null and stores nothing, so a later forced call
            // still does the lookup.
            if (forceLoad)
            {
                result = FindPcbFootprint(keyPcbFootprint);
                // The result is cached even when no path was found, so an unresolved key is not
                // searched again.
                cacheFootprints[keyPcbFootprint] = result;
            }

            return result;
        }

        private PcbFootprintInfo FindPcbFootprint(KeyPcbFootprint keyPcbFootprint)
        {
            IIntegratedLibraryManager libraryManager = EDP.Utils.LoadIntegratedLibraryManager();
            string datafileEntityDatafilePath;
            string datafileEntityLibraryPath;

            datafileEntityDatafilePath = libraryManager.FindDatafileEntityDatafilePath(
                keyPcbFootprint.LibIdentifierKind,
                keyPcbFootprint.LibraryIdentifier,
                keyPcbFootprint.Name, "PCBLIB", true);

            datafileEntityLibraryPath = string.Empty;
            // The source library path is searched for only after a data file path was found;
            // otherwise it stays empty.
            if (!string.IsNullOrEmpty(datafileEntityDatafilePath))
            {
                datafileEntityLibraryPath = libraryManager.FindDatafileEntitySourceDatafilePath(
                    keyPcbFootprint.LibIdentifierKind,
                    keyPcbFootprint.LibraryIdentifier,
                    keyPcbFootprint.Name, "PCBLIB", true);
            }
            return new PcbFootprintInfo(keyPcbFootprint.Name, datafileEntityDatafilePath, datafileEntityLibraryPath);
        }
    }
}
