/*
 * Wraps one conflicting file for display and lets the user choose between keeping the local copy
 * and preferring the repository's. Every set of UserAction writes the matching ConflictState back
 * into the wrapped ConflictFile. The DevExpress error interface flags the row while the action is
 * still None. The icon comes from the icon service and the conflict type text from an enum
 * description converter, and both are fixed at construction.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Converters;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class ConflictFileViewModel : NotifyPropertyChangedBase, IDXDataErrorInfo
    {
        private BitmapImage icon;
        private UserAction userAction;

        public ConflictFileViewModel(ConflictFile file, IIconService iconService)
        {
            File = file;
            // Picks up any state already stored on the model; a null state becomes None, which
            // GetPropertyError reports until the user chooses.
            userAction = ConvertStateToUserAction(file.State);

            string extension = Path.GetFileName(File.FilePath);
            Icon = iconService.GetImageFromFileName(extension);

            IValueConverter converter = new EnumDescriptionConverter();
            ConflictTypeDescription = converter.Convert(File.ConflictType, null, null, null) as string;
        }

        public BitmapImage Icon
        {
            get => icon;
            set => Set(ref icon, value);
        }

        public string FilePath => File.FilePath;

        public string ConflictTypeDescription { get; }

        public UserAction UserAction
        {
            get => userAction;
            set
            {
                Set(ref userAction, value);
                // File.State is assigned after Set on every call, which keeps the model in step
                // with userAction.
                File.State = ConvertUserActionTo(userAction);
            }
        }

        public ConflictFile File { get; }

        private UserAction ConvertStateToUserAction(ConflictState? state)
        {
            if (state == null)
            {
                return UserAction.None;
            }

            // Any non-null state other than PreferRepository becomes KeepLocal, not just KeepLocal
            // itself.
            return state == ConflictState.PreferRepository
                ? UserAction.PreferRepository
                : UserAction.KeepLocal;
        }

        private ConflictState? ConvertUserActionTo(UserAction action)
        {
            switch (action)
            {
                case UserAction.None:
                    return null;
                case UserAction.KeepLocal:
                    return ConflictState.KeepLocal;
                case UserAction.PreferRepository:
                    return ConflictState.PreferRepository;
                default:
                    // Only None, KeepLocal and PreferRepository are mapped; any other enum value
                    // throws here.
                    throw new ArgumentOutOfRangeException(nameof(action), action, null);
            }
        }

        public void GetPropertyError(string propertyName, ErrorInfo info)
        {
            // The error text appears only on the UserAction property and only while no action has
            // been chosen.
            if (propertyName == nameof(UserAction)
                && userAction == UserAction.None)
            {
                info.ErrorText = "Please choose action";
            }
        }

        public void GetError(ErrorInfo info)
        { }
    }
}
