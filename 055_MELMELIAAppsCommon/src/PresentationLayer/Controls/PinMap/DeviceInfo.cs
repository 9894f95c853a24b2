/*
 * Models one device in a JTAG scan chain, identified by its chain position and the IDCODE read
 * from it, and builds the NCComponent that describes it. A device is described in one of two ways.
 * It can use a BSDL library file, which BsdlParser parses into a fresh component. Or, when
 * UseBSDLFile is false, it can use a bare instruction-register length, which yields a bypass-only
 * component. ChosenIRLength, ResetIRLength and the constructors call SetLibraryFile, which
 * rebuilds Comp on most calls, and CompareTo orders devices by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Errors;
using MELMELIA.Bsdl;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public class DeviceInfo : IComparable
    {
        #region Constants

        public const string BsdlError = "Matched BSDL file(s) contain errors. Fix these and try again.";

        #endregion

        #region Fields

        /// <summary>
        /// Raw IR length that is kept even while UseBSDLFile is true; SetLibraryFile reads this
        /// field rather than the property, which reports 0 in that mode.
        /// </summary>
        uint m_chosenIRLength;
        #endregion

        #region Properties

        public string Name { get; set; }

        /// <summary>
        /// The sort key used by CompareTo; DeviceInfoCollection numbers devices from 1.
        /// </summary>
        public int Position { get; }

        /// <summary>
        /// The IDCODE read off the device
        /// </summary>
        public int IdCode { get; set; }

        /// <summary>
        /// The library file the device it that has been loaded (i.e the BSDL file)
        /// </summary>
        public LibraryFile LibraryFile { get; private set; }

        string m_bsdlFile;

        public string BsdlFile
        {
            // A loaded library file's absolute path wins; the value stored through the setter is
            // returned only while LibraryFile or its MelmeliaFile is null.
            get { return LibraryFile?.MelmeliaFile?.GetAbsolutePath() ?? m_bsdlFile; }
            set
            {
                m_bsdlFile = value;
            }
        }

        public bool IsBsdlFileFromLibrary { get; private set; }

        public string Board
        {
            get 
            {
                if (DevRef != null)
                {
                    return DevRef.BoardName;
                }
                return string.Empty;
            }
        }

        public string Reference
        {
            get
            {
                if (DevRef != null)
                {
                    return DevRef.Reference;
                }
                return string.Empty;
            }
        }

        public List<string> Packages
        {
            get
            {
                if (LibraryFile != null)
                {
                    return LibraryFile.PackageFiles.ToList();
                }
                return new List<string>();
            }
        }

        public List<uint> PossibleIRLengths { get; }

        public uint ChosenIRLength
        {
            // Reads 0 whenever the device is in BSDL mode, so DeviceInfoCollection.Resolved treats
            // such a device as having no IR length of its own.
            get { return UseBSDLFile ? 0 : m_chosenIRLength; }
            set
            {
                m_chosenIRLength = value;
                // In IR-length mode the component is rebuilt at once, so Comp gets a bypass
                // description for the new length, or none for 0.
                if (!UseBSDLFile)
                {
                    SetLibraryFile(null, false);
                }
            }
        }

        /// <summary>
        /// Dropping all candidates makes ResetIRLength fall back to 0.
        /// </summary>
        public void ClearIRLength()
        {
            PossibleIRLengths.Clear();
            ResetIRLength();
        }

        public void ResetIRLength()
        {
            // Picks a length only when it is unambiguous: candidates {8} give 8, while {4, 8} or
            // no candidates give 0 and leave the choice open.
            if (PossibleIRLengths.Count == 1)
            {
                ChosenIRLength = PossibleIRLengths[0];
            }
            else
            {
                ChosenIRLength = 0;
            }
            if (!UseBSDLFile)
            {
                SetLibraryFile(null, false);
            }
        }

        public DeviceRef DevRef { get; set; }
        
        public NCComponent Comp { get; private set; }

        /// <summary>
        /// Indicator for if the device is linked to a library file for it's BSDL. This should be false when
        /// the device is just using a number for an IR length. 
        /// </summary>
        public bool UseBSDLFile { get; set; } = true;
        #endregion

        #region Constructors

        public DeviceInfo(int position, int idCode)
        {
            Position = position;
            IdCode = idCode;
            LibraryFile = null;
            PossibleIRLengths = new List<uint>();
            m_chosenIRLength = 0;
        }

        public DeviceInfo(int position, int idCode, DeviceRef refDetails)
            :this(position, idCode)
        {
            DevRef = refDetails;
        }

        /// <summary>
        /// Pass in the IRLen and the bsdl file will be set to null.
        /// ChosenIRLength will still need to be set elsewhere
        /// </summary>
        /// <param name="position"></param>
        /// <param name="idCode"></param>
        /// <param name="irLen"></param>
        public DeviceInfo(int position, int idCode, uint irLen)
            : this(position, idCode)
        {
            // Must come before the assignment below, because the ChosenIRLength setter only builds
            // the bypass component when UseBSDLFile is already false.
            UseBSDLFile = false;
            ChosenIRLength = irLen;
        }
        #endregion

        /// <summary>
        /// Sets the library file and returns any errors generated during parsing if the file
        /// contains errors.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public List<Error> SetLibraryFile(LibraryFile file, bool isFromLibrary)
        {
            // Recorded even when the early return below skips reparsing.
            IsBsdlFileFromLibrary = isFromLibrary;

            List<Error> errors = new List<Error>();
            // When the same named file is already loaded, the existing Comp is kept and no errors
            // are reported.
            if (LibraryFile == file && file != null && !string.IsNullOrEmpty(file.MelmeliaFile.FileName))
            {
                return errors;
            }
            // Every other call replaces Comp; its name is the board reference, or dev plus the
            // position, e.g. dev3 for position 3 with no DevRef.
            Comp = new NCComponent(DevRef != null ? DevRef.Reference : $"dev{Position}");
            if (file == null)
            {
                LibraryFile = null;
                // Uses the field, so a length stored earlier still yields a bypass component; with
                // 0, Comp stays a bare named component.
                if (m_chosenIRLength != 0)
                {
                    Comp.Bsdl = ComponentBsdlInfo.CreateBypass(m_chosenIRLength);
                }
            }
            else
            {
                LibraryFile = file;
                // The parser reads the file through the file's own IO context and receives the
                // library file's package files as Package objects.
                BsdlParser bp = new BsdlParser(file.MelmeliaFile.IoContext, file.MelmeliaFile.FileName)
                {
                    Packages = LibraryFile.PackageFiles.Select(f => new Package(f)).ToList()
                };
                bp.Parse(Comp);
                // LibraryFile stays set to the file whether or not parsing reports errors; the
                // errors are only handed back to the caller.
                if (!bp.Errors.Any())
                {
                    LibraryFile = file;
                }
                else
                {
                    errors.AddRange(bp.Errors);
                }
            }
            return errors;
        }

        public int CompareTo(Object obj)
        {
            DeviceInfo di = obj as DeviceInfo;
            if (di == null)
                throw new ArgumentException("object is not a DeviceInfo");

            // Orders by chain position, which DeviceInfoCollection relies on when it sorts its
            // list.
            return Position.CompareTo(((DeviceInfo)obj).Position);
        }

    }
}
