using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
    [XmlType("SerialNumbersInfo")]
    public class SerialNumbersInfo
    {
        [DefaultValue(SerialNumberSource.None)]
        public SerialNumberSource Source { get; set; }

        /// <summary>
        /// Field used to keep track of the last serial number generated for a project.
        /// This is used when it is the first and only board being tested, so we can
        /// verify if the serial number stored within the board matches the latest
        /// number generated. If not (e.g. due to the project's XML file being overwritten),
        /// the user is prompted to confirm a new serial number to use.
        /// </summary>
        [XmlIgnore]
        [DefaultValue((string)null!)]
        public string LastNumber { get; set; }

        [DefaultValue("")]
        public string NextNumber { get; set; }

        [DefaultValue(false)]
        public bool AllowSerialOverride { get; set; }

        [DefaultValue("%N")]
        public string Format { get; set; }

        public SerialNumbersInfo()
        {
            Source = SerialNumberSource.None;
            NextNumber = "";
            AllowSerialOverride = false;
            Format = @"%N";
        }

        /// <summary>
        /// An empty Format returns the number unchanged. For example Format "SN-%N" with "42" gives
        /// "SN-42".
        /// </summary>
        public string FormatNumber(string number)
        {
            if (string.IsNullOrEmpty(Format))
            {
                return number;
            }

            var formatted = Format.Replace(@"%N", number);
            // Lowercase %n works the same way. Every occurrence is replaced.
            formatted = formatted.Replace(@"%n", number);

            return formatted;
        }

        public SerialNumbersInfo Clone()
        {
            return (SerialNumbersInfo)this.MemberwiseClone();
        }
    }
}
