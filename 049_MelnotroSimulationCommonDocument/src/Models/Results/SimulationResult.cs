/*
 * Describes one stored simulation result. Its type and name are fixed when it is created, while
 * its date and lock flag can change later, for example when a launch reuses it or when other
 * results are locked.
 */
using System;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Results
{
    public class SimulationResult
    {
        public SimulationResult(SimulationResultType type, string name, DateTimeOffset date, bool isLocked)
        {
            Type = type;
            Name = name;
            Date = date;
            IsLocked = isLocked;
        }

        public SimulationResultType Type { get; }

        public string Name { get; }

        public DateTimeOffset Date { get; set; }

        public bool IsLocked { get; set; }
    }
}
