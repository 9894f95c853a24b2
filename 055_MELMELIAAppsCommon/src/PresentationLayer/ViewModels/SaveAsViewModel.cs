/*
 * Holds the inputs of a save-as dialog: a target directory, a file name, a
 * keep-directory-structure flag and a list of additional files. Directory, Filename and
 * KeepDirectoryStructure raise PropertyChanged on every set so that bound views refresh. Data
 * annotations require both the directory and the file name and check the name against the "xjd"
 * extension.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Autofac;
using MELMELIA.Controls.Validation;

namespace MELMELIA.AppsCommon.PresentationLayer.ViewModels
{
    [Lifetime(Lifetime.Instance)]
    public class SaveAsViewModel : INotifyPropertyChanged
    {
        private string m_directory;
        private string m_fileName;

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising safe when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public class AdditionalFile
        {
            public AdditionalFile(string file)
            {
                File = file;
            }

            public string File { get; }
        }

        [Required(ErrorMessage = "The base directory name is required")]
        [ValidateDirectory]
        public string Directory
        {
            get { return m_directory; }
            set
            {
                // Raises the notification even when the assigned value is unchanged.
                m_directory = value;
                FirePropertyChanged(nameof(Directory));
            }
        }

        [Required(ErrorMessage = "The new project file name is required")]
        [ValidateFilename(Extension="xjd")]
        public string Filename
        {
            get { return m_fileName; }
            set
            {
                m_fileName = value;
                FirePropertyChanged(nameof(Filename));
            }
        }

        /// <summary>
        /// Starts true, so the structure is kept unless the user clears it.
        /// </summary>
        private bool m_keepDirectoryStructure = true;

        public bool KeepDirectoryStructure
        {
            get { return m_keepDirectoryStructure; }
            set
            {
                m_keepDirectoryStructure = value;
                FirePropertyChanged(nameof(KeepDirectoryStructure));
            }
        }

        /// <summary>
        /// A plain auto-property raises no change notification, so later changes are not pushed to
        /// bindings.
        /// </summary>
        public bool ShowAdditionalFiles { get; set; }

        /// <summary>
        /// The list instance is fixed, and BindingList reports adds and removes through its own
        /// ListChanged event.
        /// </summary>
        public BindingList<AdditionalFile> AdditionalFiles { get; } = new BindingList<AdditionalFile>();

        public string InitialDirectory { get; set; }
    }
}
