/*
 * Suggests library files for a device by taking the library controller's candidates and, when
 * there are at least two, ranking them by how well each parsed device file matches the device's
 * net-class component. Candidates that fail to match or score below the threshold are dropped. If
 * no candidate matches at all, the unranked list is returned. The multi-device overload merges the
 * suggestions for each device and removes duplicates with a library-file comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer;

[Lifetime(Lifetime.Scoped, LifetimeScope.Project)]
public class TestDeviceCategorisationSuggester : ITestDeviceCategorisationSuggester
{
    private readonly IDefinitionFromLibraryController m_libraryDefinitionController;
    private readonly INetClassesController m_netClassesController;
    private readonly IDeviceFileMatcher m_deviceFileMatcher;
    private readonly ILibraryFileParser m_libraryFileParser;

    /// <summary>
    /// Used twice: as the minimum number of candidates worth ranking, and as the minimum match
    /// score that is kept.
    /// </summary>
    internal const int ScoreMinThreshold = 2;

    public TestDeviceCategorisationSuggester(
        IDefinitionFromLibraryController libraryDefinitionController,
        INetClassesController netClassesController, IDeviceFileMatcher deviceFileMatcher,
        ILibraryFileParser libraryFileParser)
    {
        m_libraryDefinitionController = libraryDefinitionController;
        m_netClassesController = netClassesController;
        m_deviceFileMatcher = deviceFileMatcher;
        m_libraryFileParser = libraryFileParser;
    }

    public IEnumerable<LibraryFile> GetSuggestions(DeviceDescriptor device)
    {
        return SelectBestMatches(device, m_libraryDefinitionController.SuggestXJEase(device));
    }

    public bool? CompareCheckSumToLibrary(MelmeliaFile file)
    {
        return m_libraryDefinitionController.CompareCheckSumToLibrary(file);
    }

    public IEnumerable<LibraryFile> GetSuggestions(IEnumerable<DeviceDescriptor> devices)
    {
        // ToList makes sure each device's suggestions are computed once. The same file suggested
        // for several devices collapses to one entry.
        return devices.SelectMany(GetSuggestions).Distinct(LibraryFileEqualityComparer.Instance).ToList();
    }

    private IEnumerable<LibraryFile> SelectBestMatches(DeviceDescriptor device, IEnumerable<LibraryFile> suggestions)
    {
        // With zero or one candidate there is nothing to rank, so the list is returned untouched
        // and no file is parsed.
        if (suggestions.Count() < ScoreMinThreshold)
        {
            return suggestions;
        }

        var matches = new List<FileMatch>();
        foreach (var file in suggestions)
        {
            if (ComparePinsAndNets(device, file, out var match))
            {
                matches.Add(match);
            }
        }

        if (matches.Any())
        {
            // Scores come from the device file matcher. For scores 5, 1 and 3, the result lists
            // the files scoring 5 then 3, and the file scoring 1 is dropped. If every match scores
            // below 2, the result is empty rather than the raw candidates.
            return matches.Where(m => m.Score >= ScoreMinThreshold).OrderByDescending(m => m.Score).Select(m => m.File);
        }

        // Reached only when no candidate matched, so the raw candidate list is used as the
        // fallback.
        return suggestions;
    }

    private bool ComparePinsAndNets(DeviceDescriptor device, LibraryFile file, out FileMatch match)
    {
        match = FileMatch.Empty;

        var deviceFile = m_libraryFileParser.ParseDeviceFile(file, false);
        var component = m_netClassesController.GetNCComponent(device);

        if (m_deviceFileMatcher.MatchFileToComponent(component, deviceFile, out var score))
        {
            match = new FileMatch(file, score);
            return true;
        }

        return false;
    }

    private record FileMatch(LibraryFile File, int Score)
    {
        public static FileMatch Empty => new(null!, 0);
    }
}
