/*
 * Holds waveform view state: view model, config, current function, row definitions, custom logic
 * pins and custom logic blocks keyed by int. Setters choose the test function and pins, and
 * lookups return device definitions by reference or node text.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.WaveformView;
using MELMELIA.XJEase.Runtime;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;
using MELMELIA.AppsCommon.BusinessLayer.Running;

namespace MELMELIA.AppsCommon
{
    public interface IXJEaseWaveformViewStatePersistor
    {
        ViewModel ViewModel { get; }

        WaveformConfig WaveformConfig { get; }

        RunnerTestFunction CurrentFunction { get; }

        IEnumerable<RowDefinition> RowDefinitions { get; }

        List<PinDescriptor> CustomLogicPins { get; }

        Dictionary<int, NCLogicBlock> CustomLogicBlocks { get; }

        void SetWaveformTest(RunFunction function);

        void SetWaveformPins(List<string> pins, IEnumerable<RowDefinition> rows);

        void ClearMissingLogicPinsAndBlocks();

        TestDeviceDefinition GetTestDeviceDefinition(string deviceRef);

        NonTestDeviceDefinition GetNonTestDeviceDefinition(string nodeText);
    }
}
