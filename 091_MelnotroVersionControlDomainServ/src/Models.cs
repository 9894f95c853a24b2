using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Models;

namespace Melnotro.VersionControl.DomainServices
{
    /// <summary>A project file and the folder it is in.</summary>
    public class VcsProjectInfo : IVcsProjectInfo
    {
        public string ProjectFullPath { get; set; }

        public string ProjectFolder { get; set; }
    }

    /// <summary>The local history settings of the preferences page.</summary>
    public class LocalHistoryPreferences : ILocalHistoryPreferences
    {
        public int NumberOfDays { get; set; }
        public bool UseGlobalRepository { get; set; }
        public string GlobalRepositoryPath { get; set; }
        public bool AddAutoSaves { get; set; }

        public void CopyFrom(ILocalHistoryPreferences source)
        {
            NumberOfDays = source.NumberOfDays;
            UseGlobalRepository = source.UseGlobalRepository;
            GlobalRepositoryPath = source.GlobalRepositoryPath;
            AddAutoSaves = source.AddAutoSaves;
        }
    }

    /// <summary>The SVN libraries settings of the preferences page.</summary>
    public class SvnLibrariesPreferences : ISvnLibrariesPreferences
    {
        public int UpdateThreshold { get; set; }
        public string WorkingFolder { get; set; }
        public string CacheFolder { get; set; }

        public void CopyFrom(ISvnLibrariesPreferences source)
        {
            UpdateThreshold = source.UpdateThreshold;
            WorkingFolder = source.WorkingFolder;
            CacheFolder = source.CacheFolder;
        }
    }
}
