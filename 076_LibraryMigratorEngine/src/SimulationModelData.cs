/*
 * Holds the simulation settings of one model, filled from a component's parameters in
 * ComponentData.LoadModels. Kind and SubKind fall back to fixed default text when unset or empty.
 * Clone gives an independent copy that has its own parameter list.
 */
using System;
using System.Collections.Generic;

namespace LibraryMigrator.Engine
{
    public class SimulationModelData : ICloneable
    {
        private string kind;
        private string subKind;

        public string Description { get; set; }

        /// <summary>
        /// A null or empty stored value reads as "General", so setting an empty string restores the
        /// default.
        /// </summary>
        public string Kind
        {
            get
            {
                if (!string.IsNullOrEmpty(kind))
                    return kind;

                return "General";
            }
            set
            {
                kind = value;
            }
        }

        /// <summary>
        /// A null or empty stored value reads as "Generic Editor".
        /// </summary>
        public string SubKind
        {
            get
            {
                if (!string.IsNullOrEmpty(subKind))
                    return subKind;

                return "Generic Editor";
            }
            set
            {
                subKind = value;
            }
        }

        public string Netlist { get; set; }

        public string SpicePrefix { get; set; }

        public string PortMap { get; set; }

        public string ExcludedParts { get; set; }

        public List<KeyValuePair<string, string>> Parameters { get; }

        public string FilePath { get; set; }

        public SimulationModelData()
        {
            Parameters = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Copies through the getters, so an unset Kind or SubKind is stored in the clone as the
        /// default text. The Parameters list is new, so adding to or removing from one list leaves
        /// the other unchanged.
        /// </summary>
        public object Clone()
        {
            var result = new SimulationModelData()
            {
                Description = Description,
                Kind = Kind,
                SubKind = SubKind,
                Netlist = Netlist,
                SpicePrefix = SpicePrefix,
                PortMap = PortMap,
                ExcludedParts = ExcludedParts,
                FilePath = FilePath
            };

            Parameters.ForEach(i =>
            {
                result.Parameters.Add(new KeyValuePair<string, string>(i.Key, i.Value));
            });

            return result;
        }
    }
}
