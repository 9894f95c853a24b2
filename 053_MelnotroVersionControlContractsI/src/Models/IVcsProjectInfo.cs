/*
 * Pairs a project's full file path with its project folder.
 */
namespace Melnotro.VersionControl.Contracts.Interfaces.Models
{
    public interface IVcsProjectInfo
    {
        string ProjectFullPath { get; set; }

        string ProjectFolder { get; set; }
    }
}
