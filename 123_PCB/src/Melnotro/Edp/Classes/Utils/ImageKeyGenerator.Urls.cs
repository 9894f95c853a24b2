using System.Collections.Generic;
using System.Linq;
using RT_EDMS_SERVER;

namespace Melnotro.Edp.Classes.Utils {
    internal partial class ImageKeyGenerator {
        /// <summary>
        /// One request per key, in key order; non-OK results are dropped.
        /// </summary>
        private IEnumerable<string> GetImageDownloadUrls(IEnumerable<string> imageKeys) {
            return imageKeys.Select(key => vault.ObtainDownloadUrls(key))
                .Where(urlResult => urlResult.Status == IULB_URLResultStatus.STATUS_OK)
                .SelectMany(urlResult => urlResult.Urls)
                .ToList();
        }
    }
}
