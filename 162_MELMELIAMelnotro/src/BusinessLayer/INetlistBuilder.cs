/*
 * Declares the contract for a component that builds a MelnotroBoard from a project and produces a
 * string result from Build, reporting progress through the supplied IProgress as it works.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;

namespace MELMELIA.Melnotro.BusinessLayer
{
    using MELMELIA.IO;
    using GenerateNetlistProgress = MELMELIA.DesignerPlugins.Common.BusinessLayer.Progress;
    using EDP = RT_Workspace;
    interface INetlistBuilder
    {
        MelnotroBoard MelnotroBoard { get; }

        void GenerateMelnotroBoard(EDP.IProject proj, IProgress<GenerateNetlistProgress> progress);

        string Build(EDP.IProject proj, IIoContext ioContext, bool updateBoard, IProgress<GenerateNetlistProgress> progress);
    }
}
