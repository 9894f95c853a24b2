/*
 * Holds a project's device files keyed by file name and keeps the project's file list and error
 * reporting in step with them. Add sets the file's Project, subscribes to include-file events,
 * registers the file and its include files in project.Files, publishes its errors and warnings,
 * and then attaches every known observer. RemoveKey unsubscribes, withdraws errors and warnings,
 * removes the files from project.Files and clears Project. Parse errors are kept one per file and
 * bus errors as a list per file, both keyed by ConvertKey of the file key. Attach registers an
 * observer with every file and bus error and remembers it for later additions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    public class DeviceFileCollection : FilenameKeyCollection<DeviceFile>, IErrorAndWarningObservable
    {
        private readonly Project m_project;

        /// <summary>
        /// At most one parse error per converted file key; a different error replaces the old one.
        /// </summary>
        private readonly SortedList<string, Error> m_parseErrors = new SortedList<string, Error>();

        //errors occuring when checking existence of busses on a component
        private readonly SortedList<string, List<ErrorContainer>> m_busErrors =
            new SortedList<string, List<ErrorContainer>>();

        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        public DeviceFileCollection(Project project)
        {
            m_project = project;
        }

        /// <summary>
        /// Looks up the stored instance by key, so another object with the same key works and an
        /// unknown file is ignored. AutoAdd is switched off here and back on in
        /// GenerateErrorsAndWarnings.
        /// </summary>
        public void RemoveErrorsAndWarnings(DeviceFile df)
        {
            df = this[df.Key];
            if (df == null)
            {
                return;
            }

            string key = ConvertKey(df.Key);
            df.ClearWarnings();

            if (m_parseErrors.ContainsKey(key))
            {
                m_observers.RemoveError(m_parseErrors[key]);
                m_parseErrors.Remove(key);
            }

            df.RemoveErrors();
            df.AutoAdd = false;
            df.CodeErrors.RemoveAll();
            df.CodeErrors.AutoAdd = false;

            if (m_busErrors.ContainsKey(key))
            {
                foreach (ErrorContainer e in m_busErrors[key])
                {
                    // Each container's Value is cleared before the list is dropped.
                    e.Value = null;
                }

                m_busErrors[key].Clear();
                m_busErrors.Remove(key);
            }
        }

        /// <summary>
        /// Relies on df.Project being set, which Add does first. Devices are instantiated only when
        /// the project is not in its initial load.
        /// </summary>
        public void GenerateErrorsAndWarnings(DeviceFile df)
        {
            df = this[df.Key];
            if (df == null)
            {
                return;
            }

            df.UpdateWarnings();
            df.UpdateErrorsToProject();
            df.AutoAdd = true;
            df.CodeErrors.AutoAdd = true;

            if (!df.Project.InitialLoad)
            {
                foreach (TestDevice td in df.Devices)
                {
                    td.Instantiate();
                }
            }
        }

        /// <summary>
        /// A file that is already present is not added again, but its Project is still set.
        /// Observers attach last, after the file's errors and warnings have been generated.
        /// </summary>
        public override void Add(DeviceFile df)
        {
            df.Project = m_project;

            if (Contains(df))
            {
                return;
            }

            df.IncludeFileAdded += IncludeFileAdded;
            df.IncludeFileRemoved += IncludeFileRemoved;

            base.Add(df);

            m_project.Files.Add(df.FileName);
            foreach (MelmeliaFile inclf in df.IncludeFiles)
            {
                m_project.Files.Add(inclf);
            }

            GenerateErrorsAndWarnings(df);

            m_observers.AttachAllTo(df);
        }

        public override bool RemoveKey(string filename)
        {
            DeviceFile df = this[filename];
            if (df == null)
            {
                return false;
            }

            df.IncludeFileAdded -= IncludeFileAdded;
            df.IncludeFileRemoved -= IncludeFileRemoved;

            RemoveErrorsAndWarnings(df);

            foreach (MelmeliaFile inclf in df.IncludeFiles)
            {
                m_project.Files.Remove(inclf);
            }

            m_project.Files.Remove(df.FileName);

            df.Project = null;

            return base.RemoveKey(filename);
        }

        /// <summary>
        /// The error text is the project file name, a colon, then the exception message. An equal
        /// error already stored for the file is ignored. A different one replaces the old error in
        /// the observers and in m_parseErrors, and it is also added to the file as a hard error.
        /// </summary>
        public void AddParseError(DeviceFile df, ParseException e)
        {
            df = this[df.Key];
            if (df == null)
            {
                return;
            }

            var error = Error.FromString($"{df.FileName.ProjectFileName}: {e.Message}");
            string key = ConvertKey(df.Key);

            if (m_parseErrors.TryGetValue(key, out Error existing))
            {
                if (Equals(existing, error))
                {
                    return;
                }

                m_observers.RemoveError(m_parseErrors[key]);
                m_parseErrors.Remove(key);
            }

            m_observers.AddError(error);
            m_parseErrors.Add(key, error);

            df.AddHardError(error);
        }

        /// <summary>
        /// Uses only the converted key and does not look up the stored instance. An error equal to
        /// one already listed for the file is ignored. Otherwise it is wrapped in a new container,
        /// which is attached to all current observers before its Value is set.
        /// </summary>
        public void AddBusError(DeviceFile df, Error e)
        {
            string key = ConvertKey(df.Key);

            if (m_busErrors.ContainsKey(key))
            {
                //doesn't add busErrors that exist already
                if (m_busErrors[key].Any(sec => sec.Value.Equals(e)))
                {
                    return;
                }

                var ec = new ErrorContainer(null);
                m_observers.AttachAllTo(ec);
                ec.Value = e;
                m_busErrors[key].Add(ec);
            }
            else
            {
                var ec = new ErrorContainer(null);
                m_observers.AttachAllTo(ec);
                ec.Value = e;
                var list = new List<ErrorContainer> {ec};
                m_busErrors[key] = list;
            }
        }

        public override void RefreshKeys()
        {
            base.RefreshKeys();
            foreach (DeviceFile df in this)
            {
                df.RefreshKeys();
            }
        }

        private void IncludeFileAdded(MelmeliaFile file)
        {
            m_project.Files.Add(file);
        }

        private void IncludeFileRemoved(MelmeliaFile file)
        {
            m_project.Files.Remove(file);
        }

        /// <summary>
        /// Existing files and bus error containers get the observer now. Keeping it in m_observers
        /// lets Add and AddBusError attach it to later items. The result is what m_observers.Add
        /// returns.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            foreach (DeviceFile df in this)
            {
                df.Attach(observer);
            }

            foreach (var entry in m_busErrors)
            {
                foreach (var e in entry.Value)
                {
                    e.Attach(observer);
                }
            }

            return m_observers.Add(observer);
        }
    }

    /// <summary>
    /// Thrown by DeviceFile.CreateBussesBasedOnDevice when no board component has the requested
    /// display name.
    /// </summary>
    [Serializable]
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException(string message) : base(message)
        {            
        }
    }
}
