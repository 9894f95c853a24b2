/*
 * Holds address-bar state for a version-control panel: the current folder, whether the active
 * document relates to SVNDB libraries, and the hide-files-not-in-project switch. That switch keeps
 * no field of its own. It reads and writes the injected preferences object, raises
 * HideProjectFilesNotInProjectChanged, and then exports the preferences.
 */
using System;

using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;


namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class AddressBarViewModel : NotifyPropertyChangedBase, IAddressBarViewModel, IFilesInProjectViewModel
    {
        #region Fields
        readonly IVcsPreferences vcsPreferences;

        string projectPath;
        bool documentIsSvndbLibRelated;
        #endregion


        #region EventHandlers
        public event EventHandler<ValueChangedEventArgs<bool>> HideProjectFilesNotInProjectChanged;
        #endregion


        #region Constructors
        public AddressBarViewModel(IVcsPreferences vcsPreferences)
        {
            this.vcsPreferences = vcsPreferences;
        }
        #endregion


        #region Properties
        public string CurrentFolder
        {
            get => projectPath;
            set => this.Set(ref projectPath, value);
        }

        public bool HideProjectFilesNotInProject
        {
            get => this.vcsPreferences.GetHideNotInProject();
            // The steps run in the order store, notify, export, so handlers that read the getter
            // already see the new value. The event's old value is simply the negation of value.
            set
            {
                var success = value;

                this.vcsPreferences.SetHideNotInProject(success);

                this.HideProjectFilesNotInProjectChanged?.Invoke(this, new ValueChangedEventArgs<bool>(!value, value));
                this.vcsPreferences.ExportToIni();
            }
        }

        public bool DocumentIsSVNDBLibRelated
        {
            get => this.documentIsSvndbLibRelated;
            set => this.Set(ref this.documentIsSvndbLibRelated, value);
        }
        #endregion
    }
}
