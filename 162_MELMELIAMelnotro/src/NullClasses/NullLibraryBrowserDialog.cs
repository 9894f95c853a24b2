/*
 * Satisfies ILibraryBrowserDialog so the container can supply it. Every property accessor and
 * ShowDialog throws NotImplementedException, which means any caller that opens the dialog, reads a
 * property or sets one fails with that exception. Nothing else in the class holds state.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Common.Container;
using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs.Interfaces;
using MELMELIA.Library;

namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.PerDependency)]
    class NullLibraryBrowserDialog : ILibraryBrowserDialog
    {
        public bool AllowSelection
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public LibraryFile SelectedFile
        {
            get { throw new NotImplementedException(); }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            throw new NotImplementedException();
        }

        public FileType[] TypesToShow
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
