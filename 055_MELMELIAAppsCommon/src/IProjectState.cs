/*
 * Everything an open project exposes: its IO context, preamble, developer project, pack file,
 * engine, paths, name, settings, tracker and generated log files. It is IDisposable, so its owner
 * must dispose it.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon
{
    public interface IProjectState: IDisposable
    {
        RootIoContext ProjectIo { get; }

        Project Preamble { get; }

        MelmeliaProject DeveloperProject { get; }

        IPackFileData PackFile { get; }

        XJEEngine Engine { get; }

        string PreamblePath { get; }

        string ProjectPath { get; }

        string ProjectName { get; }

        IProjectSettings ProjectSettings { get; }

        ITracker Tracker { get; }

        List<string> GeneratedLogFiles { get; }

        string GetProjectFilename(string path);

        bool IsOngoingRevision { get; }
    }
}
