/*
 * Carries a file dialog's title, formatted filter and starting directory and filename as
 * serializable event arguments.
 */
using System;

namespace MELMELIA.XJEase.Runtime
{
    [Serializable]
    public class FileDialogEventArgs : EventArgs
    {
        public string Title           {get;}
        public FileDialogFilter Filters {get;}
        public FileDialogInitialPaths InitialPaths  {get;}

        public FileDialogEventArgs(string title, FileDialogFilter filters, FileDialogInitialPaths initialPaths)
        {
            Title = title;
            Filters = filters;
            InitialPaths = initialPaths;
        }
    }
}
