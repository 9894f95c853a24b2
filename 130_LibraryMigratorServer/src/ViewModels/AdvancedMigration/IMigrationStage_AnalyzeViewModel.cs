/*
 * Runs analysis over several library paths asynchronously, exposing a cancel command and
 * property-change notifications.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration
{
    public interface IMigrationStage_AnalyzeViewModel : INotifyPropertyChanged
    {
        Task Analyze(string[] libraryPathes);

        ICommand CancelCommand { get; }
    }
}
