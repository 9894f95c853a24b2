/*
 * Holds the PIO pins of one PinMapping keyed by name and limits which names they may take. Add
 * runs IsValid and throws a ParseException with its message on failure, while Remove and Clear
 * change the set without checks. The owning mapping is kept so names can be checked against its
 * external pins, and both the pins and that reference are protobuf members.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Preamble;
using MELMELIA.PinMap.Properties;
using ProtoBuf;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// A collection of <see cref="PioPin"/>
    /// </summary>
    [ProtoContract(IgnoreListHandling = true, SkipConstructor = true)]
    public class PioPinCollection : IEnumerable<PioPin>
    {
        /// <summary>
        /// Gets the number of name-to-PIO mappings in the collection
        /// </summary>
        public int Count => m_pins.Count;

        /// <summary>
        /// Gets the <see cref="PioPin"/> associated with the supplied name.
        /// </summary>
        /// <param name="name">The name of a pin</param>
        /// <returns>The PIO if one exists, <see langword="null"/> otherwise</returns>
        public PioPin this[string name] => m_pins[name];

        public PioPinCollection(PinMapping pinMapping)
        {
            m_pinMapping = pinMapping;
        }

        /// <summary>
        /// Checks run in order and only the first failure's message is returned; oldName lets a
        /// rename keep its own name without counting as a duplicate.
        /// </summary>
        public bool IsValid(string oldName, string newName, out string errorMessage)
        {
            errorMessage = null;
            if (!XJEaseKeywords.IsValidName(newName))
            {
                errorMessage = Resources.Error_Invalid_PIO_Name;
            }
            else if (PinmapKeywords.IsKeyword(newName))
            {
                errorMessage = Resources.Error_PIOPins_SameAsPinmapKeyword;
            }
            else if (oldName != newName && ContainsKey(newName))
            {
                errorMessage = Resources.Error_PIOPins_SameName;
            }
            else if (m_pinMapping.ExternalPins.Any(p => p.Name.Equals(newName)))
            {
                errorMessage = Resources.Error_Name_AlreadyUsedForExternalPin;
            }

            return errorMessage == null;
        }

        public void Add(PioPin newPin)
        {
            // Passing null as the old name means any existing PIO with the same name counts as a
            // duplicate.
            if (IsValid(null, newPin.Name, out string errorMessage))
            {
                m_pins.Add(newPin);
            }
            else
            {
                throw new ParseException(errorMessage);
            }
        }

        /// <summary>
        /// Removes by item, with no name checks.
        /// </summary>
        public bool Remove(PioPin pinToRemove)
        {
            return m_pins.Remove(pinToRemove);
        }

        public bool ContainsKey(string key) => m_pins.ContainsKey(key);

        public void Clear() => m_pins.Clear();

        internal bool Contains(PioPin pin) => m_pins.Contains(pin);

        public IEnumerator<PioPin> GetEnumerator() => m_pins.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        [ProtoMember(1)]
        private readonly StringKeyCollection<PioPin> m_pins = new StringKeyCollection<PioPin>();

        [ProtoMember(2)]
        private readonly PinMapping m_pinMapping;
    }
}
