using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.PinMap;
using ProtoBuf;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A chain of test-port devices with the port inputs it uses and the extra hardware boards it
    /// needs; only Name, DevicesInChain, TapGroup and ExternalHardware are serialized.
    /// </summary>
    [ProtoContract]
    public class Subchain
    {
        [ProtoMember(1)]
        public string Name { get; init; }

        [ProtoMember(2)]
        public List<JtagDeviceDescriptor> DevicesInChain { get; init; }

        [ProtoMember(3)]
        public TapGroup TapGroup { get; init; }

        /// <summary>
        /// Holds board names, matched by IsEnabled against an ExternalBoard's Name; order does not
        /// matter for equality.
        /// </summary>
        [ProtoMember(4)]
        public List<string> ExternalHardware { get; internal set; } = new();

        /// <summary>
        /// <see langword="true"/> if the Subchain is not valid
        /// and should be hidden from main screen
        /// otherwise <see langword="false"/>
        /// </summary>
        /// <remarks>
        /// This flag is checked by a listview
        /// otherwise wouldn't be necessary
        /// </remarks>
        public bool Invalid { get; set; }

        /// <summary>
        /// <see langword="true"/> if the Subchain is a generated subset
        /// as a result of from external hardware conflicts
        /// otherwise <see langword="false"/>
        /// </summary>
        /// <remarks>
        /// This flag is used to tell if a Subchain has to be saved into external hardware data or not
        /// because generated subsets shouldn't be saved into external hardware data
        /// </remarks>
        public bool IsExternalHardwareSubset { get; internal set; }

        /// <summary>
        /// <see langword="true"/> if Subchain uses all external hardware boards active in project
        /// otherwise <see langword="false"/>
        /// </summary>
        public bool UsesAllHardware { get; init; }

        public Subchain()
        {
            DevicesInChain = new List<JtagDeviceDescriptor>();
        }

        /// <summary>
        /// Clone Subchain
        /// </summary>
        /// <param name="other">Subchain to clone</param>
        public Subchain(Subchain other) : this(other.Name, other.DevicesInChain, other.TapGroup, other.ExternalHardware)
        {
            Invalid = other.Invalid;
        }

        /// <summary>
        /// The devices list is stored as given, so later changes by the caller show up here.
        /// ExternalHardware is copied, and a null external leaves it empty.
        /// </summary>
        public Subchain(string name, List<JtagDeviceDescriptor> devices, TapGroup tapGroup, List<string> external = null)
        {
            Name = name;
            DevicesInChain = devices;
            TapGroup = tapGroup;

            if (external != null)
            {
                ExternalHardware.AddRange(external);
            }
        }

        /// <summary>
        /// tdiPins holds port indexes 0 to 3, turned into TDI pin usages; any other index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Subchain(string name, List<JtagDeviceDescriptor> devices, List<int> tdiPins, List<string> external) : this(name, devices, new TapGroup(CalculateTdiPinUsage(tdiPins)), external)
        {
        }

        public void RenameBoard(string oldName, string newName)
        {
            foreach (var device in DevicesInChain)
            {
                // Uses culture-sensitive comparison, and throws if a device has a null BoardName.
                if (device.BoardName.Equals(oldName, StringComparison.CurrentCulture))
                {
                    device.BoardName = newName;
                }
            }
        }

        private static List<PinUsage> CalculateTdiPinUsage(List<int> tdiPins)
        {
            return tdiPins.ConvertAll(i =>
            {
                return i switch
                {
                    0 => PinUsage.TAP_1_TDI,
                    1 => PinUsage.TAP_2_TDI,
                    2 => PinUsage.TAP_3_TDI,
                    3 => PinUsage.TAP_4_TDI,
                    _ => throw new ArgumentOutOfRangeException(),
                };
            });
        }

        /// <summary>
        /// Hashes only the count of ExternalHardware, since Equals ignores order and duplicates.
        /// Invalid is not hashed, as Equals does not compare it.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(Name);
            hashCode.Add(TapGroup);
            foreach (var d in DevicesInChain)
            {
                hashCode.Add(d);
            }

            hashCode.Add(ExternalHardware.Count);

            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Subchain);
        }

        /// <summary>
        /// Devices are compared in order and must match one for one; ExternalHardware only needs
        /// the same count and every item found in the other list, so duplicates are not counted.
        /// Invalid is not compared.
        /// </summary>
        public bool Equals(Subchain other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            // Two null TapGroups count as equal; TapGroup equality looks only at the pin flags.
            if (TapGroup == null && other.TapGroup != null)
            {
                return false;
            }
            else if (TapGroup != null)
            {
                if (other.TapGroup == null)
                {
                    return false;
                }
                else if (TapGroup.Equals(other.TapGroup) == false)
                {
                    return false;
                }
            }

            if (DevicesInChain == null && other.DevicesInChain != null)
            {
                return false;
            }
            else if (DevicesInChain != null)
            {
                if (other.DevicesInChain == null)
                {
                    return false;
                }
                else if (DevicesInChain.Count != other.DevicesInChain.Count)
                {
                    return false;
                }

                for (int i = 0; i < DevicesInChain.Count; i++)
                {
                    if (DevicesInChain[i].Equals(other.DevicesInChain[i]) == false)
                    {
                        return false;
                    }
                }
            }

            if (ExternalHardware == null && other.ExternalHardware != null)
            {
                return false;
            }
            else if (ExternalHardware != null)
            {
                if (other.ExternalHardware == null)
                {
                    return false;
                }
                else if (ExternalHardware.Count != other.ExternalHardware.Count)
                {
                    return false;
                }

                foreach (var ex in ExternalHardware)
                {
                    if (other.ExternalHardware.Contains(ex) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class SubchainExtensions
    {
        public static bool IsEnabled(this Subchain subchain, ExternalBoard eb)
        {
            return subchain.ExternalHardware.Contains(eb.Name);
        }
    }
}
