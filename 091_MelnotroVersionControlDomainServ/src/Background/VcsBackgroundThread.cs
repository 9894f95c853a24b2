/*
 * Collects the paths whose cached status changed while a provider reports statuses. Each
 * ReportStatus call is passed to the setStatus callback given at construction, and a path is
 * appended to StatusChangedFiles only when that callback returns true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices.Background
{
    public class VcsBackgroundThread : IVcsBackgroundThread
    {
        public List<string> StatusChangedFiles { get { return statusChangedFiles; } }
        private readonly List<string> statusChangedFiles = new List<string>();

        private readonly Func<string, TVCSStatusSet, bool> setStatus;

        public VcsBackgroundThread(Func<string, TVCSStatusSet, bool> setStatus)
        {
            this.setStatus = setStatus;
        }

        /// <summary>
        /// The MarshalAs attributes set how the project interface and the BSTR path arrive through
        /// COM interop.
        /// </summary>
        public void ReportStatus([MarshalAs(UnmanagedType.Interface)] IVcsProject argVCSProject, [MarshalAs(UnmanagedType.BStr)]string argFullPath, TVCSStatusSet argStatus)
        {
            if (setStatus(argFullPath, argStatus))
            {
                StatusChangedFiles.Add(argFullPath);
            }
        }

        public void DoNotUse_SetRunningProcess_1() { }
    }
}
