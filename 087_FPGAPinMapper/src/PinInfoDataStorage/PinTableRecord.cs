/*
 * One row of a pin table: an id, a pin name, and a raw data array sized to the table's field
 * count. The indexers send reads and writes through the table and its DataTranslator, and the
 * table regroups the record after writes to the net-name field. Group managers attach bus and pair
 * membership here. NormalizedNetName falls back to the external net name while no normalized name
 * is set.
 */
using System;
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.PinInfoDataStorage.Groups.Buses;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class PinTableRecord : IdentifiableObject
    {
        private string normalizedNetName;

        public PinTableRecord(int id, PinTable table, string pinName, string[] data)
            : base(id)
        {
            Table = table;
            PinName = pinName;
            // The array reference is stored as given, so the caller and the record share it.
            Data = data;
        }

        /// <summary>
        /// Starts with one null slot for each field the table has at construction.
        /// </summary>
        public PinTableRecord(int id, PinTable table, string pinName)
            : this(id, table, pinName, new string[table.FieldCount])            
        {
        }

        public PinTable Table { get; }
        public string PinName { get; }

        public string MelnotroPinName { get; set; }

        public string[] Data { get; }

        /// <summary>
        /// Position in the table's record list; PinTable sets it on add and renumbers it on
        /// removal.
        /// </summary>
        public int Index { get; set; }

        public int FieldCount => Table.FieldCount;

        public PinTableField GetField(int fieldIndex)
        {
            return Table.GetField(fieldIndex);
        }

        public PinTableField GetField(string fieldName)
        {
            return Table.GetField(fieldName);
        }
        public PinTableField GetField(TPinReportFileFieldKind fieldKind)
        {
            return Table.GetField(fieldKind);
        }

        public string this[int fieldIndex]
        {
            get
            {
                return Table.GetValue(this, fieldIndex);
            }
            set
            {
                Table.SetValue(this, fieldIndex, value);
            }
        }

        public string this[string fieldName]
        {
            get
            {
                return Table.GetValue(this, fieldName);
            }
            set
            {
                Table.SetValue(this, fieldName, value);
            }
        }

        public string this[TPinReportFileFieldKind fieldKind]
        {
            get
            {
                return Table.GetValue(this, fieldKind);
            }
            set
            {
                // The setter resolves the field by kind first, so a kind with no field gives null
                // and throws; the getter instead asks the translator by kind directly.
                Table.SetValue(this, GetField(fieldKind).FieldIndex, value);
            }
        }

        public PinBusInfo BusInfo { get; set; }

        public Bus Bus => BusInfo?.Bus;

        public PinDiffPairInfo NetDiffPairInfo { get; set; }

        public DifferentialPair NetDiffPair => NetDiffPairInfo?.DiffPair;

        public PinDiffPairInfo PinDiffPairInfo { get; set; }

        public DifferentialPair PinDiffPair => PinDiffPairInfo?.DiffPair;

        /// <summary>
        /// Computed through the translator on every access, not cached.
        /// </summary>
        public string ExternalNetName => Table.GetExternalNetName(this);

        public string NormalizedNetName
        {
            get
            {
                // A null or empty stored name counts as unset, so the external net name is
                // returned instead.
                if (!string.IsNullOrEmpty(normalizedNetName))
                {
                    return normalizedNetName;
                }
                
                return ExternalNetName;
            }
            set { normalizedNetName = value; }
        }        

        public string RebuiltNetName(string melnotroNetName)
        {
            return Table.RebuiltNetName(this, melnotroNetName);
        }

        public string BankNumber => Table.GetBankNumber(this);

        public bool IsIoPin => Table.IsIoPin(this);
    }
}
