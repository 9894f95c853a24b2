/*
 * Holds file stage state: Preserve records files with a given status and returns a container for
 * chaining, while Reset and Restore act on what was recorded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using Melnotro.Vcs.Git.Contracts;

namespace Melnotro.Vcs.Git.Implementation.Stage
{
    internal interface IStageStateContainer : IDisposable
    {
        IStageStateContainer Preserve(NGitFileStatus status, ICollection<string> files);

        void Reset();
        void Restore();
    }
}
