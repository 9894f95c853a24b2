using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.Controls.Util;
using MELMELIA.Errors;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PinMapping
{
    /// <summary>
    /// A class to store pinmap device info
    /// </summary>
    public class DeviceInfo : IComparable
    {
        public const string BsdlError = "Matched BSDL file(s) contain errors. Fix these and try again.";
        uint m_chosenIRLength;
        string m_bsdlFile;

        /// <summary>
        /// Get / set the name of the device
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the board position of the device
        /// </summary>
        public int Position { get; }

        /// <summary>
        /// Get / set the id code of the device
        /// </summary>
        public int IdCode { get; set; }

        /// <summary>
        /// Gets the path to the file containing the device info
        /// </summary>
        public LibraryFile LibraryFile { get; private set; }

        /// <summary>
        /// Gets / sets the path to the BSDL file, depending on the whether bsdl files are used or not
        /// </summary>
        public string BsdlFile
        {
            // A chosen library file takes priority, giving its full path through its own IO
            // context; the stored path is used only when none is set.
            get => LibraryFile != null ? LibraryFile.MelmeliaFile.ProjectIoContext.GetFullPath(LibraryFile.MelmeliaFile.ProjectFileName) : m_bsdlFile;
            set => m_bsdlFile = value;
        }

        /// <summary>
        /// Determines whether the bsdl file is from the bsdl library
        /// </summary>
        public bool IsBsdlFileFromLibrary { get; private set; }

        /// <summary>
        /// The board that the device is on
        /// </summary>
        public string Board => DevRef != null ? DevRef.BoardName : string.Empty;

        /// <summary>
        /// The reference of the device
        /// </summary>
        public string Reference => DevRef != null ? DevRef.Reference : string.Empty;

        /// <summary>
        /// The packages of this device
        /// </summary>
        public List<string> Packages
        {
            get
            {
                if (LibraryFile != null)
                    return LibraryFile.PackageFiles.ToList();

                return new List<string>();
            }
        }

        /// <summary>
        /// Gets a list of possible IR lengths that this device can have
        /// </summary>
        public List<uint> PossibleIRLengths { get; }

        /// <summary>
        /// Reads as 0 whenever BSDL files are in use, so a stored length only counts once
        /// UseBSDLFile is false.
        /// </summary>
        public uint ChosenIRLength
        {
            get => UseBSDLFile ? 0 : m_chosenIRLength;
            set
            {
                m_chosenIRLength = value;

                // Without BSDL files any library file is dropped, which also rebuilds Comp and
                // sets bypass for a non-zero length.
                if (!UseBSDLFile)
                {
                    // If we're setting the IR length, we aren't using BSDL files
                    // so we should remove those (whether they are set or not)
                    SetLibraryFile(null, false);
                }
            }
        }

        /// <summary>
        /// Removes all the IR lengths that have been found.
        /// </summary>
        public void ClearIRLength()
        {
            PossibleIRLengths.Clear();
            ResetIRLength();
        }

        /// <summary>
        /// Resets the chosen IR length.
        /// </summary>
        public void ResetIRLength()
        {
            // A length is chosen automatically only when exactly one is possible; none or several
            // leave it 0.
            if (PossibleIRLengths.Count == 1)
                ChosenIRLength = PossibleIRLengths[0];
            else
                ChosenIRLength = 0;
            if (!UseBSDLFile)
            {
                SetLibraryFile(null, false);
            }
        }

        /// <summary>
        /// Get / set the details the device info refers to
        /// </summary>
        public DeviceRef DevRef { get; set; }

        public NCComponent Comp { get; private set; }

        public bool UseBSDLFile { get; set; } = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The position of the device on the chain</param>
        /// <param name="idCode">The id code of the device</param>
        public DeviceInfo(int position, int idCode)
        {
            Position = position;
            IdCode = idCode;
            LibraryFile = null;
            PossibleIRLengths = new List<uint>();
            m_chosenIRLength = 0;
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The position of the device on the chain</param>
        /// <param name="idCode">The id code of the device</param>
        /// <param name="refDetails">The details the device refers to</param>
        public DeviceInfo(int position, int idCode, DeviceRef refDetails) : this(position, idCode)
        {
            DevRef = refDetails;
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="position">The position of the device on the chain</param>
        /// <param name="idCode">The id code of the device</param>
        /// <param name="irLen">The IR length of the device, used instead of a bsdl file</param>
        public DeviceInfo(int position, int idCode, uint irLen) : this(position, idCode)
        {
            // UseBSDLFile must be cleared before the length is set, or the setter would keep the
            // BSDL state and not set bypass.
            UseBSDLFile = false;
            ChosenIRLength = irLen;
        }

        /// <summary>
        /// Sets the path to the BSDL file for either device or shared BSDL file in pinmap configuration.
        /// </summary>
        public List<Error> SetLibraryFile(LibraryFile file, bool isFromLibrary)
        {
            // The flag is updated even when the early return below skips the rest.
            IsBsdlFileFromLibrary = isFromLibrary;

            var errors = new List<Error>();
            // Setting the same named file again is a no-op and keeps the current Comp.
            if (LibraryFile == file && file != null && !string.IsNullOrEmpty(file.MelmeliaFile.FileName))
                return errors;

            // A fresh component is built on every other call, named by the device reference or
            // "dev" plus the position, e.g. "dev3".
            Comp = new NCComponent(DevRef != null ? DevRef.Reference : $"dev{Position}");

            if (file == null)
            {
                LibraryFile = null;
                // A zero length means none chosen, so bypass is set only for a real length.
                if (m_chosenIRLength != 0)
                {
                    ChainUtils.SetBypass(Comp, m_chosenIRLength);
                }
            }
            else
            {
                LibraryFile = file;
                var bsdlParser = new BsdlParser(file.MelmeliaFile.ProjectIoContext, file.MelmeliaFile.ProjectFileName)
                {
                    Packages = file.PackageFiles.Select(f => new Package(f)).ToList()
                };

                bsdlParser.Parse(Comp);

                // Even on parse errors LibraryFile stays set from above; the errors go back to the
                // caller.
                if (!bsdlParser.Errors.Any())
                    LibraryFile = file;
                else
                    errors.AddRange(bsdlParser.Errors);
            }

            return errors;
        }

        /// <summary>
        /// Standard compare to method, in this case allows the comparison based on the position
        /// because it should never be the same
        /// </summary>
        /// <param name="obj">The object to be compared</param>
        /// <returns>The results of the comparison</returns>
        public int CompareTo(object obj)
        {
            // Only DeviceInfo can be compared; ordering is by chain position alone.
            if (!(obj is DeviceInfo))
                throw new ArgumentException("object is not a DeviceInfo");

            return Position.CompareTo(((DeviceInfo)obj).Position);
        }
    }
}
