using System;
using System.Collections.Generic;
using System.Windows;
using RT_VcsInterfaces;

namespace Melnotro.Vcs.Common.Classes
{
    /// <summary>
    /// A list of file names as the host's VCS interfaces pass them.
    /// </summary>
    public class VcsFileNames : IVcsFileNames
    {
        private readonly List<string> names = new List<string>();

        public void Add(string argProjectFullPath) => names.Add(argProjectFullPath);

        public void AddStrings(IVcsFileNames argFileNamesInVcsProject)
        {
            for (var i = 0; i < (argFileNamesInVcsProject?.GetCount() ?? 0); i++)
            {
                names.Add(argFileNamesInVcsProject.GetItems(i));
            }
        }

        public void Clear() => names.Clear();

        /// <summary>Removes the name at an index (an int) or the name itself (a string).</summary>
        public void Delete(object argName)
        {
            if (argName is int index)
            {
                names.RemoveAt(index);
            }
            else
            {
                names.Remove(argName as string);
            }
        }

        public int GetCount() => names.Count;

        public string GetItems(int argIndex) => names[argIndex];

        public int IndexOf(string argName) => names.IndexOf(argName);

        public object List() => names.ToArray();
    }

    /// <summary>
    /// One revision of a file: its id, author, comment, time and whether it is the one checked out.
    /// </summary>
    public class VcsRevisionInfo : IVcsRevisionInfo
    {
        private readonly string revision;
        private readonly string userName;
        private readonly string comment;
        private readonly DateTime dateTime;
        private readonly bool checkedOut;
        private readonly string lifeCyclePhase;

        public VcsRevisionInfo(string revision, string userName, string comment, DateTime dateTime, bool checkedOut, string lifeCyclePhase)
        {
            this.revision = revision;
            this.userName = userName;
            this.comment = comment;
            this.dateTime = dateTime;
            this.checkedOut = checkedOut;
            this.lifeCyclePhase = lifeCyclePhase;
        }

        public bool GetCheckedOut() => checkedOut;
        public string GetComment() => comment;
        public double GetDateTime() => dateTime.ToOADate();
        public string GetLifeCyclePhase() => lifeCyclePhase;
        public string GetRevision() => revision;
        public string GetUserName() => userName;
    }

    /// <summary>
    /// The revisions of a file, newest first as the provider adds them.
    /// </summary>
    public class VCSRevisions : IVcsRevisions
    {
        private readonly List<IVcsRevisionInfo> items = new List<IVcsRevisionInfo>();

        public void Add(IVcsRevisionInfo revision) => items.Add(revision);

        public int GetCount() => items.Count;

        public IVcsRevisionInfo GetItems(int argIndex) => items[argIndex];
    }

    /// <summary>
    /// Runs work on the UI thread (at once when there is no application or already on it).
    /// </summary>
    public static class MainThreadHelper
    {
        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public static T Invoke<T>(Func<T> func)
        {
            var dispatcher = Application.Current?.Dispatcher;
            return dispatcher == null || dispatcher.CheckAccess() ? func() : dispatcher.Invoke(func);
        }
    }
}
