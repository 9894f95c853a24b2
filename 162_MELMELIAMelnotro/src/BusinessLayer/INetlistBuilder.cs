using System;
using MELMELIA.Common;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using EDP = Melnotro.Designer.ProjectClasses;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// Each operation takes a design project and reports progress as GenerateNetlistProgress
    /// values.
    /// </summary>
    interface INetlistBuilder
    {
        MelnotroBoard MelnotroBoard { get; }

        void GenerateMelnotroBoard(EDP.IProject proj, IProgress<GenerateNetlistProgress> progress);

        string Build(EDP.IProject proj, IIoContext ioContext, bool updateBoard, IProgress<GenerateNetlistProgress> progress);
    }
}
