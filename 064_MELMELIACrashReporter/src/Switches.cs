/*
 * Declares the reporter's command-line switches for the SwitchesDefBase parser and turns them into
 * UI parameters and a file list. Each -f value is recorded as a file kept after sending, and each
 * -fd value as a file deleted after sending, in the order the values are added. Files then drops
 * entries whose path is invalid or missing on disk and removes duplicates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.CrashReporter.Model;
using MELMELIA.Switches;
using MELMELIA.CrashReporter.Presenter;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using MELMELIA.CrashReporter.View;
using MELMELIA.IO;

namespace MELMELIA.CrashReporter
{
    class Switches : SwitchesDefBase
    {
        [SwitchDef(ShortSwitch = "-a", LongSwitch = "--appname", Description = "The name of the application")]
        public string AppName
        {
            get;
            set;
        }

        [SwitchDef(ShortSwitch = "-f", LongSwitch = "--file", Description = "A file to include in the report that is kept afterwards")]
        public IList<string> PermanentFiles
        {
            get;
            set;
        }

        [SwitchDef(ShortSwitch = "-fd", LongSwitch = "--file-delete", Description = "A file to include in the report that is deleted afterwards")]
        public IList<string> TemporaryFiles
        {
            get;
            set;
        }
        
        [SwitchDef(ShortSwitch = "-m", LongSwitch = "--message", Description = "The message to display to the user")]
        public string Message
        {
            get;
            set;
        }


        [SwitchDef(ShortSwitch = "-s", LongSwitch = "--subheading", Description = "The subheading below the message to display to the user")]
        public string SubHeading
        {
            get;
            set;
        }

        [SwitchDef(ShortSwitch = "-d", LongSwitch = "--details", Description = "Default details to enter into the textbox")]
        public string Details
        {
            get;
            set;
        }

        /// <summary>
        /// A new object is built on every read. For command-line runs the email subject is always
        /// null and app restart is always enabled.
        /// </summary>
        public UiParams Params
        {
            get { return new UiParams(AppName, Message, SubHeading, Details, null, true); }
        }

        private readonly List<FileItem> m_files = new List<FileItem>();

        /// <summary>
        /// The list properties are backed by observable collections. Each string added to either
        /// list is turned into a FileItem in the shared m_files list at once, and the delete flag
        /// tells the two lists apart.
        /// </summary>
        public Switches()
        {
            ObservableCollection<string> permanentFiles = new ObservableCollection<string>();
            permanentFiles.CollectionChanged += (_, e) =>
                {
                    // Only additions are mirrored; removing or replacing an entry in either list
                    // leaves m_files unchanged.
                    if (e.Action == NotifyCollectionChangedAction.Add)
                    {
                        m_files.AddRange(e.NewItems.OfType<string>().Select(i => new FileItem(i, false)));
                    }
                };
            PermanentFiles = permanentFiles;

            ObservableCollection<string> temporaryFiles = new ObservableCollection<string>();
            temporaryFiles.CollectionChanged += (_, e) =>
                {
                    if (e.Action == NotifyCollectionChangedAction.Add)
                    {
                        m_files.AddRange(e.NewItems.OfType<string>().Select(i => new FileItem(i, true)));
                    }
                };
            TemporaryFiles = temporaryFiles;
        }

        public IEnumerable<FileItem> Files
        {
            get
            {
                // The filter runs on every read, so a file deleted after parsing is left out the
                // next time Files is read.
                return m_files
                    .Where(f => f.FullPath.IsPathValid() && File.Exists(f.FullPath))
                    .Distinct();
            }
        }
    }
}
