/*
 * Keeps a program's sequences keyed by name together with three kinds of reference into them: a
 * test reset sequence chosen by name and resolved to a Sequence, a generated profile sequence that
 * takes its place, and a map from subchain name to reset sequence name. Add resolves each new
 * sequence against the attached pin mapping when it has sequences, then calls Normalise on it.
 * Assigning PinMap re-resolves every sequence and then the test reset. Subchain reset names are
 * looked up whenever SubchainResets, Equals or GetHashCode runs, and a missing name throws
 * ParseException. Write emits the preamble SEQUENCES block from optimised clones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELMELIA.Common;
using ProtoBuf;
using MELMELIA.Collections;

namespace MELMELIA.PinMap.Sequences
{
    /// <summary>
    /// A collection of sequences.
    /// </summary>
    [ProtoContract(AsReferenceDefault = true, IgnoreListHandling = true)]
    [SuppressMessage("Design", "CA1010:Collections should implement generic interface", Justification = "Client does not require an indexed interface.")]
    public class SequenceCollection: StringKeyCollection<Sequence>
    {
        /// <summary>
        /// Name chosen by SetTrst; kept even while no sequence of that name is bound, so Add or
        /// ResolveTrst can bind it later.
        /// </summary>
        [ProtoMember(1)]
        string? m_trstName;

        /// <summary>
        /// Bound test reset sequence; null when no name is set, when a profile is active, or until
        /// a sequence named m_trstName is added or resolved.
        /// </summary>
        [ProtoMember(2)]
        Sequence? m_trst;

        [ProtoMember(3)]
        PinMapping? m_pinmapping;

        /// <summary>
        /// Maps subchain name to the name of its reset sequence; the names are resolved on each
        /// read, not stored as Sequence references.
        /// </summary>
        [ProtoMember(4)]
        Dictionary<string, string> m_subchainResets = null!;

        /// <summary>
        /// Generated by SetProfile; when set it takes precedence over the test reset.
        /// </summary>
        [ProtoMember(5)]
        Sequence? m_profile;

        const string m_profileSequenceName = "_profile";

        /// <summary>
        /// With a profile active ResolveTrst leaves m_trst null, so this yields the profile
        /// sequence.
        /// </summary>
        public Sequence? TrstSequence => m_profile ?? m_trst;

        public PinMapping? PinMap
        {
            get { return m_pinmapping; }
            set {
                m_pinmapping = value;

                // Since we're not transmitting pinmap.Chain we need to rejig all the SetSteps in
                // all the sequences to account for the possibility that the pins weren't defined in that order
                // in the device profile.
                foreach (var seq in this)
                {
                    // Errors returned by a sequence's Resolve are recorded on the new mapping; a
                    // SequenceNamed step whose target is missing throws instead.
                    var errors = seq.Resolve(value);
                    if (errors != null)
                    {
                        value.AddParseErrors(errors);
                    }
                }

                // Runs after the sequences are resolved; throws ParseException if a test reset
                // name is set, no profile is active and no sequence has that name.
                ResolveTrst();
            }
        }


        /// <summary>
        /// Null-lifted comparison: with no bound reset, m_trst?.ContainsTMSReset is null and null
        /// == false is false, so this is true only for a bound reset that has no TMS reset step,
        /// called sequences included.
        /// </summary>
        public bool TrstIsMissingTms => m_trst?.ContainsTMSReset == false;


        public bool ContainsXJEaseFunction => this.Any(seq => seq.ContainsXJEaseStep);

        /// <summary>
        /// A subchain reset mapping alone counts as dynamic, even if no sequence contains a dynamic
        /// step.
        /// </summary>
        public bool ContainsDynamicStep => this.Any(seq => seq.ContainsDynamicStep) || m_subchainResets.Count > 0;

        /// <summary>
        /// The class is marked IgnoreListHandling, so protobuf-net does not serialise it as a list;
        /// this member carries the contents, and on deserialisation the setter replaces them with
        /// the received sequences.
        /// </summary>
        [ProtoMember(6, AsReference = true)]
        StringKeyCollection<Sequence> _Sequences
        {
            get { return this; }

            set 
            {
                Clear();
                AddRange(value);
            }
        }

        public IReadOnlyDictionary<string, Sequence> SubchainResets
        {
            // Builds a new dictionary on each call, mapping subchain name to Sequence; throws
            // ParseException if any mapped name is missing from the collection.
            get
            {
                var resets = new Dictionary<string, Sequence>();
                foreach (var keyval in m_subchainResets)
                {
                    var seq = ResolveSubchainResetSequence(keyval.Value);
                    resets.Add(keyval.Key, seq);
                }
                return resets;
            }
        }

        public SequenceCollection()
        {
            m_subchainResets = new Dictionary<string, string>();
        }

        /// <summary>
        /// Compares the base collection, the test reset name and the names of the mapped reset
        /// sequences in dictionary enumeration order; because it reads SubchainResets, it can throw
        /// ParseException.
        /// </summary>
        public bool Equals(SequenceCollection? other)
        {
            if (other is null)
            {
                return false;
            }

            //check the parent type which checks count and contents are equal
            if (!base.Equals(other))
            {
                return false;
            }

            if (m_trstName != other.m_trstName)
            {
                return false;
            }

            // Check the sequence names in the subreset collection match
            if (!SubchainResets.Values.Select(v => v.Name).SequenceEqual(other.SubchainResets.Values.Select(v => v.Name)))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as SequenceCollection);
        }

        /// <summary>
        /// Mixes in the count, test reset name, every sequence, the subchain names, the mapped
        /// sequence names and the profile sequence if any; it also reads SubchainResets and can
        /// throw ParseException.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Count);
            if( m_trstName != null )
            {
                hash.Add(m_trstName);
            }
            
            foreach( var seq in this )
            {
                hash.Add(seq);
            }

            foreach (var pin in SubchainResets.Keys)
            {
                hash.Add(pin);
            }

            foreach (var seq in SubchainResets.Values)
            {
                hash.Add(seq.Name);
            }

            if (m_profile != null)
            {
                hash.Add(m_profile);
            }

            return hash.ToHashCode();
        }

        public SequenceCollection Clone()
        {
            var clone = new SequenceCollection();
            foreach (var seq in this)
            {
                var cloneSeq = seq.Clone();
                clone.Add(cloneSeq);

                // m_trstName is copied only after this loop, so the Add override on the clone
                // cannot bind the reset; it is pointed here at the cloned sequence with the same
                // key instead.
                if (m_trst != null && m_trst.Key == seq.Key)
                {
                    clone.m_trst = cloneSeq;
                }
            }

            clone.m_trstName = m_trstName;

            foreach (var subchainsequence in m_subchainResets)
            {
                clone.m_subchainResets.Add(subchainsequence.Key, subchainsequence.Value);
            }

            // The profile sequence is shared with the original rather than cloned, and the pin
            // mapping is not copied, so later Add calls on the clone do not resolve sequences.
            clone.m_profile = m_profile;

            return clone;
        }

        /// <summary>
        /// Duplicates are decided by the base Contains; a duplicate is dropped and, when a pin
        /// mapping is attached, reported as a parse error on the CPLD screen rather than thrown.
        /// </summary>
        public override void Add(Sequence item)
        {
            if (!Contains(item))
            {
                // Resolution needs the mapping's sequence collection, because SequenceNamed steps
                // look their targets up there.
                if (m_pinmapping?.Sequences != null)
                {
                    item.Resolve(m_pinmapping);
                }

                // Called on every added sequence, so stored sequences are held in normalised form;
                // Write derives the optimised form from clones.
                item.Normalise();
                base.Add(item);
                // A sequence added under the test reset name becomes the test reset sequence.
                if (m_profile == null && m_trstName != null && item.Key == m_trstName)
                {
                    m_trst = item;
                }
            }
            else if (m_pinmapping != null)
            {
                var err = new MELMELIA.Errors.Error($"Test reset sequence {item.Name} is already defined and the duplicate has been ignored.") { Screens = new[] { ScreenId.CPLD } };
                m_pinmapping.AddParseError(err);
            }
        }

        public void SetTrst(string? seqName)
        {
            m_trstName = seqName;

            // Without a pin mapping the name is only stored, and the sequence is bound later by
            // Add or by assigning PinMap.
            if (m_pinmapping != null)
            {
                ResolveTrst();
            }
        }

        public string? GetTrst()
        {
            return m_trstName;
        }

        public void SetProfile(string? profile)
        {
            // Going through the RemoveKey override also drops any subchain reset or test reset
            // name that pointed at the old profile key.
            if (m_profile != null)
            {
                RemoveKey(m_profileSequenceName);
            }

            m_profile = null;
            if (profile != null)
            {
                // The generated sequence is held only in m_profile and is not added to the
                // collection here, so Write's loop does not output it.
                var sequence = new Sequence(m_profileSequenceName);
                sequence.AppendStep(new SequenceProfile(profile));
                m_profile = sequence;
            }
        }


        /// <summary>
        /// Returns the <see cref="Sequence"/> assigned for the given subchain in the <see cref="SubchainResets"/>
        /// </summary>
        Sequence ResolveSubchainResetSequence(string sequence)
        {
            if (!TryGetValue(sequence, out var seq))
            {
                throw new ParseException($"Subchain reset sequence {sequence} not found.");
            }
            return seq;
        }


        /// <summary>
        /// Assigns the <see cref="Sequence"/> to the sub chain <paramref name="subchain"/>, so that the sequence 
        /// will be called when a subchain status error occurs on that sub chain.
        /// </summary>
        public void AddSubchainReset(string subchain, string sequence)
        {
            // A null or empty subchain name is ignored without error.
            if (!string.IsNullOrEmpty(subchain))
            {
                // Removing first lets Add below replace an existing mapping; if the lookup on the
                // next line throws, the earlier mapping for this subchain is already gone.
                m_subchainResets.Remove(subchain);
                ResolveSubchainResetSequence(sequence);
                m_subchainResets.Add(subchain, sequence);
            }
        }

        /// <summary>
        /// Removes the <see cref="Sequence"/> associated with the given subchain from the <see cref="SequenceCollection"/>  
        /// </summary>
        public void RemoveSequenceAssignedToSubchain(string subchain)
        {
            // Removes the sequence itself as well as the mapping; RemoveKey then also drops every
            // other subchain mapped to the same sequence and clears the test reset if it has that
            // name.
            if (m_subchainResets.TryGetValue(subchain, out string? sequenceName))
            {
                m_subchainResets.Remove(subchain);
                RemoveKey(sequenceName);
            }
        }

        /// <summary>
        /// Resets all subchain reset associations and replaces them with the given <paramref name="subchainResets"/>
        /// </summary>
        public void SetSubchainResets(Dictionary<string, string> subchainResets)
        {
            // Every name is checked before anything changes, so a missing sequence leaves the
            // current mapping in place.
            foreach (var kvp in subchainResets)
            {
                ResolveSubchainResetSequence(kvp.Value);
            }
            // The caller's dictionary is kept by reference, not copied.
            m_subchainResets = subchainResets;
        }

        /// <summary>
        /// Looks only at set steps held directly in each sequence of the collection.
        /// </summary>
        public bool ContainsPin(SetStepPin pin)
        {
            foreach (var seq in this)
            {
                foreach (var step in seq.Steps)
                {
                    if (step is SequenceSet set)
                    {
                        foreach (var setstep in set.Steps)
                        {
                            if (setstep.Pin.Equals(pin))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }


        public void RenamePioPin(string oldName, string newName)
        {
            foreach (var seq in this)
            {
                foreach (var step in seq.Steps)
                {
                    if (step is SequenceSet set)
                    {
                        set.RenamePin(oldName, newName);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the sequence with the given key and disassociates it with any sub chain resets
        /// </summary>
        public override bool RemoveKey(string? key)
        {
            // Matching keys are gathered first because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            var subchainKeys = new List<string>();
            foreach (var subchain in m_subchainResets)
            {
                if (subchain.Value == key)
                {
                    subchainKeys.Add(subchain.Key);
                }
            }

            foreach (var subchainKey in subchainKeys)
            {
                m_subchainResets.Remove(subchainKey);
            }

            // A null key never clears the test reset, even when m_trstName is itself null.
            if (key != null && m_trstName == key)
            {
                m_trstName = null;
                m_trst = null;
            }

            return base.RemoveKey(key);
        }

        internal void Write(Preamble.WriteContext writer)
        {
            // An empty collection writes nothing, not even an empty SEQUENCES block.
            if (Count == 0)
            {
                return;
            }

            writer.WriteLine("SEQUENCES");
            writer.IncreaseIndent();

            foreach (Sequence seq in this)
            {
                // Each sequence is cloned before Optimise so the stored one stays normalised;
                // Optimise strips set steps that repeat a pin's current value.
                var clone = seq.Clone();
                clone.Optimise();
                clone.Write(writer);
            }

            // TEST_RESET is written only when a sequence is bound, so a stored name with no bound
            // sequence does not appear in the output.
            if (m_trst != null)
            {
                writer.BlankLine();
                writer.WriteLine("TEST_RESET := {0};", Preamble.WriteContext.QuotePreambleName(m_trstName!));
            }

            // Needs an attached pin mapping; subchain resets are written only for XJLink2
            // mappings.
            if (m_pinmapping!.IsXJLink2)
            {
                if (m_subchainResets?.Count > 0)
                {
                    writer.BlankLine();
                    writer.WriteLine("SUBCHAIN_RESETS");
                    writer.IncreaseIndent();

                    foreach( var subchainResets in m_subchainResets )
                    {
                        writer.WriteLine("{0} := {1};", Preamble.WriteContext.QuoteString(subchainResets.Key), Preamble.WriteContext.QuoteString(subchainResets.Value));
                    }

                    writer.DecreaseIndent();
                    writer.WriteLine("END;");
                }
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        void ResolveTrst()
        {
            // Cleared first so an active profile leaves the reset null; TryGetValue writes the
            // result straight into m_trst.
            m_trst = null;
            if (m_trstName != null && m_profile == null)
            {
                if (!TryGetValue(m_trstName, out m_trst))
                {
                    throw new ParseException($"Test reset sequence {m_trstName} not found.");
                }
            }
        }

        public void ClearSubchainResets()
        {
            m_subchainResets.Clear();
        }
    }
}
