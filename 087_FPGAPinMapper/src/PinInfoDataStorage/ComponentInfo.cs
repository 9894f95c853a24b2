/*
 * Links one pin table to a component that is identified by a string key inside its owning
 * document. The PinTable setter keeps the link two-way. It first clears the old table's
 * back-reference, then points the new table's ComponentInfo here, so the table can reach the
 * document's file name. CreatePinTable and RemovePinTable allow at most one table at a time and
 * throw otherwise.
 */
using System;
using System.Collections.Generic;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    public class ComponentInfo : BaseDataObject
    {
        private PinTable pinTable;

        public ComponentInfo(PinInfoDocument document, string key)
        {
            Document = document;
            Key = key;
        }

        public PinInfoDocument Document { get; }
        public string Key { get; }

        public bool KeyIs(string key)
        {
            // Ordinal, case-sensitive comparison; a null key matches a null Key.
            return String.Equals(key, Key);
        }

        public PinTable PinTable
        {
            get
            {
                return pinTable;
            }
            set
            {
                if (pinTable == value)
                {
                    return;
                }                
                if (pinTable != null)
                {
                    pinTable.ComponentInfo = null;
                }                
                pinTable = value;                
                if (pinTable != null)
                {
                    pinTable.ComponentInfo = this;
                }
            }
        }

        public PinTable CreatePinTable(IEnumerable<string> fieldNames)
        {
            if (PinTable != null)
            {
                throw new Exception("Pin Table already exists.");
            }

            PinTable = new PinTable(fieldNames);
            return PinTable;
        }

        public void RemovePinTable()
        {
            if (PinTable == null)
            {
                throw new Exception("Pin Table doesn't exist.");
            }
            PinTable = null;
        }
    }
}
