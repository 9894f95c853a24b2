/*
 * Declares a details view model reloaded from a given entity, raising property-change
 * notifications.
 */
using System.ComponentModel;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    public interface IEntityDetailsViewModel : INotifyPropertyChanged
    {
        void Reload(EntityBaseViewModel entity);
    }
}
