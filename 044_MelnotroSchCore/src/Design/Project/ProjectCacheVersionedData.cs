/*
 * Caches a value computed by a supplied function and recomputes it lazily whenever the owning
 * project's Version differs from the version recorded at the last computation. The copy
 * constructor carries over both value and version, so a copy bound to another project stays
 * current only while that project's version matches.
 */
using System;
using NLog;

namespace Melnotro.Sch.Core.Design.Project;

public class ProjectCacheVersionedData<T>
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    private readonly ProjectData project;
    private readonly Func<T> generateValueFunc;

    private T value;
    private int version;

    public ProjectCacheVersionedData(ProjectData project, Func<T> generateValueFunc)
    {
        this.project = project;
        this.generateValueFunc = generateValueFunc;
        // Starting at -1 makes the first GetValue regenerate unless the project version is itself
        // -1.
        version = -1;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="project">project for version updates</param>
    /// <param name="generateValueFunc">generate value function</param>
    /// <param name="cache">source for value and version</param>
    public ProjectCacheVersionedData(ProjectData project, Func<T> generateValueFunc, ProjectCacheVersionedData<T> cache)
    {
        this.project = project;
        this.generateValueFunc = generateValueFunc;
        this.value = cache.value;
        this.version = cache.version;
    }

    public T GetValue()
    {
        if (!IsUpToDate())
        {
            value = generateValueFunc();
            version = project.Version;
        }

        return value;
    }

    private bool IsUpToDate()
    {
        return version == project.Version;
    }
}
