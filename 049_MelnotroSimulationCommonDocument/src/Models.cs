using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml
{
    /// <summary>The simulation settings of one schematic document and its results.</summary>
    [Serializable]
    public class DocumentConfig
    {
        public string Name { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
        public List<ResultConfig> Results { get; set; } = new List<ResultConfig>();
    }

    /// <summary>A stored simulation result: its analysis settings and the chart tabs showing it.</summary>
    [Serializable]
    public class ResultConfig
    {
        public string Name { get; set; } = string.Empty;
        public string Type { get; set; } = string.Empty;
        public string Date { get; set; } = string.Empty;
        public string Config { get; set; } = string.Empty;
        public bool IsLocked { get; set; }
        public List<ChartConfig> Charts { get; set; } = new List<ChartConfig>();
    }

    /// <summary>A chart tab of the simulation data document.</summary>
    [Serializable]
    public class ChartConfig
    {
        public string Name { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
    }
}

namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
    /// <summary>A warning of the verification step, shown in the dashboard.</summary>
    public interface IVerificationWarning
    {
        SCHInterfaces.ISchDocument SchDocument { get; }
        int Count { get; }
    }
}

namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep
{
    /// <summary>A parameter swept from a start to a stop value by a step.</summary>
    public class SweepParameterBase
    {
        public SweepParameterBase(string name, string from, string to, string step)
        {
            Name = name;
            From = from;
            To = to;
            Step = step;
        }

        public string Name { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Step { get; set; }
        public bool Enabled { get; set; }
    }
}

namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings
{
    /// <summary>What the simulator says about one of its options.</summary>
    public class SpiceOptionInfo
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object DefaultValue { get; set; }
        public string[] ValuesList { get; set; } = new string[0];
    }
}
