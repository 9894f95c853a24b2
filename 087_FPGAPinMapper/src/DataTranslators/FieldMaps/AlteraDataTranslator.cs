/*
 * Defines per-vendor tables that map each pin report field kind to a column header in that
 * vendor's pin report file. SingleMeaningFields pair a kind with a header. MultiMeaningFields let
 * one header appear under several kinds, so a single column covers more than one kind. The
 * Melnotro map puts every kind in its single-meaning table and adds two more header names as plain
 * properties. All maps are built once per instance from fixed literals.
 */
using System;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ServerDocument;
using FPGA.PinMapper.Serialization.V1;

namespace FPGA.PinMapper.DataTranslators.FieldMaps
{
    public class FieldMapAltera : FieldMap
    {
        public override System.Collections.Generic.IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> SingleMeaningFields { get; }
            = new System.Collections.Generic.Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>
            {
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.PinName, "Location" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.NetName, "To" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.BankNumber, "I/O Bank" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.IoStandard, "I/O Standard" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Slew, "Toggle Rate" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Strength, "Current Strength" },
            };

        /// <summary>
        /// Each header here serves three kinds. DifferentialPair, VREF and Special use "Special
        /// Function", and IOPin, CLK and Config use "General Function".
        /// </summary>
        public override System.Collections.Generic.IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> MultiMeaningFields { get; }
            = new System.Collections.Generic.Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>
            {
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.DifferentialPair, "Special Function" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_IOPin, "General Function" },

                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_VREF, "Special Function" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_CLK, "General Function" },

                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Config, "General Function" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Special, "Special Function" },
            };
    }

    public class FieldMapMelnotro : FieldMap
    {
        /// <summary>
        /// Each of the twelve kinds has its own distinct header here, so Melnotro needs no shared
        /// columns in this table.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> SingleMeaningFields { get; }
            = new System.Collections.Generic.Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>
            {
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.PinName, "Pin Designator" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.NetName, "Net Name" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.BankNumber, "IO Bank" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.IoStandard, "IO Standard" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.DifferentialPair, "Differential Pair" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Slew, "Slew Rate" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Strength, "Drive Strength" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_IOPin, "IO Pin" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_VREF, "Vref Pin" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_CLK, "CLK Pin" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Config, "Config Pin" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Special, "Special Pin" },
            };

        /// <summary>
        /// Headers for the display name and group columns, kept as separate properties instead of
        /// map entries.
        /// </summary>
        public string DisplayNameFieldName => "Display Name";

        public string BusFieldName => "Group";
    }

    public class FieldMapXilinx : FieldMap
    {
        /// <summary>
        /// Bank, standard and slew use the same headers as the Melnotro map ("IO Bank", "IO
        /// Standard", "Slew Rate"). The pin, net and strength headers differ.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> SingleMeaningFields { get; }
            = new System.Collections.Generic.Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>
            {
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.PinName, "Pin Number" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.NetName, "Signal Name" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.BankNumber, "IO Bank" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.IoStandard, "IO Standard" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Slew, "Slew Rate" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Strength, "Drive (mA)" },
            };

        /// <summary>
        /// DifferentialPair, IOPin, VREF and CLK all read the one "Site Type" column. Config and
        /// Special map to null, so a lookup of those keys finds the key and returns null instead of
        /// throwing KeyNotFoundException.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyDictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string> MultiMeaningFields { get; }
            = new System.Collections.Generic.Dictionary<Rt_PinInfo.Interfaces.TPinReportFileFieldKind, string>
            {
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.DifferentialPair, "Site Type" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_IOPin, "Site Type" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_VREF, "Site Type" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_CLK, "Site Type" },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Config, null },
                { Rt_PinInfo.Interfaces.TPinReportFileFieldKind.MelnotroPinType_Special, null },
            };
    }
}
