/*
 * Reads preference values from the PrefFolder.ini file in the system folder. The file is read once
 * in the constructor and its lines are kept. Each GetPreference call rescans them, tracking the
 * current section header, and returns the value of the first matching key=value line in the
 * requested section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Core.Utils
{
    public class PrefFolderFileReader
    {
        private const string PrefFolderFileName = "PrefFolder.ini";

        /// <summary>
        /// Order matters: First takes the earliest prefix match, so the bare [ entry must stay last
        /// or every header would be classed as unknown.
        /// </summary>
        private readonly List<Tuple<string, PrefFolderFileSection>> prefFolderFileSections = new List<Tuple<string, PrefFolderFileSection>>()
        {
            Tuple.Create("[Previous Locations]", PrefFolderFileSection.ePreviousLocations),
            Tuple.Create("[Preference Location]", PrefFolderFileSection.ePreferenceLocation),
            //any other section header
            Tuple.Create("[", PrefFolderFileSection.eUnknown)
        };
        private readonly string[] fileLines;

        public PrefFolderFileReader()
        {
            var filePath = Path.Combine(IoCProvider.Resolve<IGlobalSettings>().GetMelnotroSystemFolderPath(),
                                        PrefFolderFileName);
            fileLines = FileHelper.ReadFileSafe(filePath, null);
        }

        public string GetPreference(PrefFolderFileSection prefSection, string prefIdentHeader)
        {
            var currSection = PrefFolderFileSection.eUnknown;
            foreach (var currFileLine in fileLines)
            {
                // Only a line whose very first character is [ counts as a header; lines before any
                // header belong to eUnknown.
                if (currFileLine.StartsWith("[", StringComparison.OrdinalIgnoreCase))
                {
                    //check which section is currently iterated
                    currSection = prefFolderFileSections.First(section => currFileLine.StartsWith(section.Item1, StringComparison.OrdinalIgnoreCase))
                                                        .Item2;
                }
                else
                {
                    if (currSection != prefSection)
                    {
                        continue;
                    }
                    var indexOfEquals = currFileLine.IndexOf('=');
                    if (indexOfEquals == -1)
                    {
                        continue;
                    }
                    // The key is the raw text before the first = compared case-insensitively
                    // without trimming, so Path=x matches Path but Path =x does not. The value is
                    // everything after that =, so K=a=b yields a=b.
                    if (currFileLine.Substring(0, indexOfEquals)
                                    .Equals(prefIdentHeader, StringComparison.OrdinalIgnoreCase))
                    {
                        return currFileLine.Substring(indexOfEquals + 1);
                    }
                }
            }
            // No match yields an empty string rather than null.
            return string.Empty;
        }
    }
}
