/*
 * Validates a chain's dynamic-chain setup: its subchains, its profiles, the subchain reset
 * sequences in its pin mapping and the profile selections made for project variants. Errors and
 * warnings are recorded through the base class's AddError and AddWarning. Check is the entry
 * point. It clears earlier results, runs each check in a fixed order and joins their results with
 * &=, so later checks still run and report after an earlier one fails. Profile checks are skipped
 * when subchain names repeat. Indirect-TDI warnings are produced only when every check so far has
 * passed and the pin mapping has IsXJLink2 set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses.Variants;

// ReSharper disable once CheckNamespace
namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Dynamic-chain validator for one chain description; it reads and mutates the subchains and
    /// profiles reached through m_chain.
    /// </summary>
    public class DynamicChainsCheck : ChainCheckBase
    {
        public DynamicChainsCheck(IChainDescription chain) : base(chain) { }

        /// <summary>
        /// Resets state so that repeated Check calls start fresh; the checks below only ever set
        /// Invalid to true and never clear it.
        /// </summary>
        private void StartCheck()
        {
            ClearAllErrorsAndWarnings();

            foreach (var subchain in m_chain.Subchains) subchain.Invalid = false;
            foreach (var profile in m_chain.Profiles) profile.Invalid = false;
        }

        public override bool Check()
        {
            // Must run first, or errors and Invalid flags from an earlier run would stay alongside
            // the new ones.
            StartCheck();

            var allPassed = true;

            // duplicateSubchains is true only when at least two subchains share a name; it decides
            // whether profiles can be checked at all.
            allPassed &= CheckSubchains(out var duplicateSubchains);

            // CheckSubchainResets dereferences PinMapping without its own null test, so this guard
            // is what keeps it safe.
            if (m_chain.PinMapping != null)
                allPassed &= CheckSubchainResets();

            // Only check profiles if subchain checks passed, as they
            // rely on the check to work.
            // If there were any duplicate subchains, we don't check profiles
            // as that would cause duplicate errors; we give up at that point.
            if (!duplicateSubchains)
                allPassed &= CheckProfiles();

            // Warnings depend on the result of the checks so far; the variant selection check
            // below runs afterwards and cannot suppress them.
            if (CanCheckForWarnings(allPassed))
                AddWarningsForAnyTdiDrivenIndirectly();

            // Runs whatever the earlier results were, because variant selections do not depend on
            // valid subchains or profiles.
            allPassed &= CheckVariantProfileSelections();

            return allPassed;
        }

        /// <summary>
        /// Returns false if any subchain rule fails and marks each offending subchain Invalid; the
        /// out flag reports name clashes separately so Check can skip profile checks.
        /// </summary>
        private bool CheckSubchains(out bool duplicateSubchains)
        {
            var passesChecks = true;
            duplicateSubchains = false;

            // Returning here leaves duplicateSubchains false, so profile checks still run when
            // there are no subchains.
            if (m_chain.Subchains.Count == 0)
                // No other checks required if no subchains are defined
                return true;

            // Subchains without any profile are an error, since profiles are what select them.
            if (m_chain.Profiles.Count == 0)
            {
                AddError(Error.FromString("Subchains have been added but no default profile is defined.")
                    .AddScreen(ScreenId.Subchains));
                passesChecks = false;
            }

            // With no pin mapping this test is skipped; the same message can be raised again in
            // CheckProfiles.
            if (m_chain.PinMapping != null && !m_chain.PinMapping.IsXJLink2)
            {
                AddError(Error.FromString("Dynamic chains cannot be used with an original XJLink pin map. Remove all " +
                                         "subchains and profiles or edit the pin map.")
                    .AddScreens(ScreenId.SelectTapGroups, ScreenId.Subchains));
                passesChecks = false;
            }

            // Check to see if we have more than one subchain with the same name
            foreach (var subchain in m_chain.Subchains)
            {
                // Using LINQ here; we're only dealing with collections of a few
                // items, so performance isn't particularly important particularly
                // considering there will be only one user and this will change infrequently.
                if (m_chain.Subchains.Where(c => c.Name == subchain.Name).Count() > 1)
                {
                    // The count covers the whole list, so every member of a clashing group
                    // reports: two subchains both named "A" add two errors and both become
                    // Invalid.
                    var error = new Error($"Two or more subchains share the same name ({subchain.Name}). Cannot resolve profiles.")
                        { Screens = new[] { ScreenId.Subchains }};
                    AddError(error);
                    duplicateSubchains = true;
                    subchain.Invalid = true;
                    passesChecks = false;
                }

                // Only validate subchains which are used in profiles
                if (IsSubChainUsed(subchain.Name))
                {
                    // Check TAP group membership
                    var tapGroups = m_chain.CompleteTapGroups.Select(c => c.TapGroup);
                    // Membership uses the TapGroup type's own equality against the TAP groups of
                    // the chain's complete TAP groups.
                    if (!tapGroups.Contains(subchain.TapGroup))
                    {
                        AddError(new Error($"Subchain '{subchain.Name}' uses a TAP group, {subchain.TapGroup}, that is no longer valid.")
                            { Screens = new[] { ScreenId.Subchains }});
                        subchain.Invalid = true;
                        passesChecks = false;
                    }

                    // Check to see if any JTAG chains have no JTAG devices
                    if (subchain.DevicesInChain.Count == 0 && !subchain.TapGroup.NoPinsTapGroup)
                    {
                        // Only a subchain whose TAP group has pins needs devices; a no-pins TAP
                        // group is checked against external hardware in the next test instead.
                        AddError(new Error($"Subchain '{subchain.Name}' contains no devices.")
                            { Screens = new[] { ScreenId.Subchains } });
                        subchain.Invalid = true;
                        passesChecks = false;
                    }

                    // Check to see if devices without specific JTAG pins have external hardware
                    if (subchain.TapGroup.NoPinsTapGroup && subchain.ExternalHardware.Count == 0)
                    {
                        // A no-pins TAP group may be empty of devices, but it then needs at least
                        // one external hardware item.
                        AddError(new Error($"Subchain '{subchain.Name}' contains no JTAG device or external hardware.")
                            { Screens = new[] { ScreenId.Subchains } });
                        subchain.Invalid = true;
                        passesChecks = false;
                    }


                    // Check chain membership
                    var completeTapGroup = m_chain.GetCompleteTapGroup(subchain.TapGroup);
                    // When no complete TAP group is returned, device membership is not checked; a
                    // stale TAP group has already been reported above.
                    if (completeTapGroup != null)
                    {
                        foreach (var device in subchain.DevicesInChain)
                        {
                            // Each device that is missing from the chain adds its own error, so
                            // one subchain can report several.
                            if (!completeTapGroup.Devices.Contains(device))
                            {
                                AddError(new Error($"Subchain '{subchain.Name}' contains a device, {device.ToLink():c}, that is no longer in the JTAG chain.")
                                    { Screens = new[] { ScreenId.Subchains } });
                                subchain.Invalid = true;
                                passesChecks = false;
                            }
                        }
                    }
                }
            }

            return passesChecks;
        }

        /// <summary>
        /// A subchain counts as used when no profiles are deselected, when a selected profile uses
        /// it, or when a reset sequence of a subchain in a selected profile selects it. Example:
        /// profiles P1 {A} and P2 {B} with P2 deselected; B is not in P1, but if A's reset sequence
        /// has a Select step for B, B is still used and is validated.
        /// </summary>
        private bool IsSubChainUsed(string subChainName)
        {
            // If there are no deselected profiles, just return true
            if (m_chain.Project.DeselectedProfiles.Count == 0)
                return true;

            // Check to see if subchain is contained within profiles
            var profiles = m_chain.Profiles.Where(p => !m_chain.Project.DeselectedProfiles.Contains(p.Name)).ToList();
            // UsesSubchain works from the name, so this test does not depend on the profile having
            // been resolved.
            if (profiles.Any(p => p.UsesSubchain(subChainName)))
                return true;
            
            // Check in sequence steps
            var usages = GetSequences().SelectMany(r => r.Steps.OfType<SequenceSelectSubchain>().Select(s => s.Subchain));
            return usages.Contains(subChainName);

            IEnumerable<Sequence> GetSequences()
            {
                // Without a pin mapping there are no reset sequences, and only profile membership
                // can mark a subchain as used.
                if (m_chain.PinMapping is null)
                    yield break;

                // Get from subchain resets
                foreach (var subchain in profiles.SelectMany(p => p.Subchains))
                {
                    // Subchains in a selected profile that have no reset entry add nothing.
                    if (m_chain.PinMapping.Sequences.SubchainResets.
                        TryGetValue(subchain.Name, out var sequence))
                    {
                        yield return sequence;
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-null PinMapping, which Check ensures. It validates Select subchain and
        /// Validate steps, duplicate reset assignments, stale reset keys and stale subchain names
        /// inside reset sequences.
        /// </summary>
        private bool CheckSubchainResets()
        {
            var allChecksPass = true;

            // Errors are added once for each matching step, so a sequence with two Select steps
            // and no profiles adds that message twice.
            foreach (var sequence in m_chain.PinMapping.Sequences)
            {
                foreach (var step in sequence)
                {
                    if (step is SequenceSelectSubchain)
                    {
                        if (m_chain.Profiles.Count == 0)
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Select subchain' " +
                                "steps, which are invalid when no profiles are defined.")
                                {Screens = new[] { ScreenId.Subchains }};
                            AddError(error);
                            allChecksPass = false;
                        }

                        if (!m_chain.PinMapping.IsXJLink2)
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Select subchain' " +
                                "steps, which are invalid in an original XJLink pin map.")
                            {Screens = new[] { ScreenId.SelectTapGroups }};
                            AddError(error);
                            allChecksPass = false;
                        }

                        // A Select or Validate step is only allowed in a sequence that is the
                        // value of some subchain reset entry.
                        if (!m_chain.PinMapping.Sequences.SubchainResets.Values.Contains(sequence))
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Select subchain' " +
                                "steps but is not assigned as a subchain reset.")
                            {Screens = new[] { ScreenId.SelectTapGroups }};
                            AddError(error);
                            allChecksPass = false;
                        }
                    }
                    else if (step is SequenceValidateSubchain)
                    {
                        if (m_chain.Profiles.Count == 0)
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Validate' " +
                                "steps, which are invalid when no profiles are defined.")
                                {Screens = new[] { ScreenId.SelectTapGroups, ScreenId.Subchains }};
                            AddError(error);
                            allChecksPass = false;
                        }

                        if (!m_chain.PinMapping.IsXJLink2)
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Validate' " +
                                "steps, which are invalid in an original XJLink pin map.")
                                {Screens = new[] { ScreenId.SelectTapGroups }};
                            AddError(error);
                            allChecksPass = false;
                        }

                        if (!m_chain.PinMapping.Sequences.SubchainResets.Values.Contains(sequence))
                        {
                            var error = new Error($"Sequence {sequence.Name} contains one or more 'Validate' " +
                                "steps but is not assigned as a subchain reset.")
                                {Screens = new[] { ScreenId.SelectTapGroups }};
                            AddError(error);
                            allChecksPass = false;
                        }
                    }
                }
            }

            // Maps subchain names to their reset sequences; a single sequence object can appear
            // under more than one key.
            var resetDictionary = m_chain.PinMapping.Sequences.SubchainResets;

            // Check to see if we have any duplicate sequences in this static dictionary
            // NB this is caused by bad design in defining static sequences, and has been fixed for the future,
            // however old files still need to be supported, and this situation could arise in them
            if (resetDictionary.Values.Distinct().Count() < resetDictionary.Count)
            {
                // Removing one instance of each distinct value leaves only the repeats. For values
                // [S1, S1, S2] this leaves [S1], which gives one error for S1. For [S1, S1, S1] it
                // leaves [S1, S1], and Distinct still gives one error.
                var dupeRefs = resetDictionary.Values.ToList();
                foreach (var refSequence in resetDictionary.Values.Distinct())
                    dupeRefs.Remove(refSequence);

                foreach (var seq in dupeRefs.Distinct())
                {
                    var error = new Error($"Two or more subchains share the same reset sequence ({seq.Name}).")
                        {Screens = new[] { ScreenId.Subchains }};
                    AddError(error);
                    allChecksPass = false;
                }
            }

            // Ensure that subchain names are in existence, not some ghostly remains
            foreach (var keyPair in resetDictionary)
            {
                // Catches reset entries whose key no longer names any subchain, for example after
                // a rename.
                if (!m_chain.Subchains.Select(s => s.Name).Contains(keyPair.Key))
                {
                    // The sequence object is interpolated directly, so the message shows that
                    // object's string form.
                    var error = new Error($"The sequence {resetDictionary[keyPair.Key]} is assigned to a subchain, {keyPair.Key}, that no longer exists.")
                        { Screens = new[] { ScreenId.SelectTapGroups, ScreenId.Subchains } };
                    AddError(error);
                    allChecksPass = false;
                }
            }

            // Only reset sequences of subchains that still exist are scanned here; stale keys were
            // reported in the loop above.
            foreach (var subChain in m_chain.Subchains)
            {
                if (m_chain.PinMapping.Sequences.SubchainResets.ContainsKey(subChain.Name))
                {
                    var resetSeq = m_chain.PinMapping.Sequences.SubchainResets[subChain.Name];
                    // The reset sequence exists; check that the subchain names are still in existence (they may have been changed/removed)
                    foreach (var step in resetSeq.OfType<SequenceSelectSubchain>())
                    {
                        // Each Select subchain step naming an absent subchain adds its own error.
                        var namedSubchain = m_chain.Subchains.Where(sub => sub.Name == step.Subchain).FirstOrDefault();
                        if (namedSubchain is null)
                        {
                            var error = new Error($"Sequence {resetSeq.Name} selects a subchain, {step.Subchain}, that no longer exists.")
                            {Screens = new[] { ScreenId.Subchains }};
                            AddError(error);
                            allChecksPass = false;
                        }
                    }
                }
            }

            return allChecksPass;
        }

        /// <summary>
        /// Checks profile-level rules and resolves each profile's subchain names. It is skipped
        /// when subchain names repeat, because the ToDictionary below throws on duplicate keys.
        /// </summary>
        private bool CheckProfiles()
        {
            var allChecksPass = true;

            // Check profiles if any are defined
            if (m_chain.Profiles.Count != 0)
            {
                // Repeats the pin-map test from CheckSubchains, so when both subchains and
                // profiles exist, this message can appear twice.
                if (m_chain.PinMapping != null && !m_chain.PinMapping.IsXJLink2)
                {
                    var error = Error.FromString("Dynamic chains cannot be used with an original XJLink pin map. Remove all " +
                                            "subchains and profiles or edit the pin map.")
                        .AddScreens(ScreenId.SelectTapGroups, ScreenId.Subchains);
                    AddError(error);
                    allChecksPass = false;
                }


                // Zero defaults and two or more defaults both fail. With three profiles of which
                // two are default, defaultCount is 2 and one error is added.
                var defaultCount = m_chain.Profiles.Where(p => p.IsDefault).Count();
                if (defaultCount != 1)
                {
                    var error = Error.FromString("Exactly one profile should be default.")
                        .AddScreen(ScreenId.Subchains);
                    AddError(error);
                    allChecksPass = false;
                }
            }

            // Check all the subchain names in the profiles match one of the subchains
            var subchainsDict = m_chain.Subchains.ToDictionary(s => s.Name);

            // Local function to detect a shared TAP group in a profile
            bool TapGroupConflict(Profile profile, Subchain subchain)
            {
                // Pinless TAP groups are exempt, so any number of them may share a profile. For a
                // subchain with pins, a clash means another subchain in the same profile has an
                // equal TAP group. Example: A and B both on G1 gives a count of 2, which is a
                // conflict.
                if (!subchain.TapGroup.NoPinsTapGroup &&
                    profile.Subchains.Where(s => s.TapGroup.Equals(subchain.TapGroup)).Count() > 1)
                    return true;

                return false;
            }

            // Each profile runs every test below, even after an earlier test in the same iteration
            // has failed.
            foreach (var profile in m_chain.Profiles)
            {
                // Check to see if we have more than one profile with the same name
                if (m_chain.Profiles.Where(r => r.Name == profile.Name).Count() > 1)
                {
                    // As with subchains, each profile sharing the name reports, so two profiles
                    // with the same name add two errors.
                    var error = new Error($"Two or more profiles share the same name ({profile.Name}).")
                        { Screens = new[] { ScreenId.Subchains }};
                    AddError(error);
                    profile.Invalid = true;
                    allChecksPass = false;
                }

                // Resolve names into references to Subchain objects (URGGH - mutability...)
                if (!profile.Resolve(subchainsDict))
                {
                    // Resolve maps names through subchainsDict. On failure the loop still goes on,
                    // and the tests below use whatever profile.Subchains then holds.
                    var error = new Error($"Could not find all subchains for profile {profile.Name}.")
                        { Screens = new[] { ScreenId.Subchains } };
                    AddError(error);
                    profile.Invalid = true;
                    allChecksPass = false;
                }

                // Also reports a profile whose subchain list is empty after resolution, in
                // addition to any resolve error.
                if (profile.Subchains.Count == 0)
                {
                    var error = new Error($"Profile {profile.Name} has no valid subchains.")
                        { Screens = new[] { ScreenId.Subchains } };
                    AddError(error);
                    profile.Invalid = true;
                    allChecksPass = false;
                }

                // The break stops after the first conflicting subchain, so each profile adds at
                // most one TAP group error.
                foreach (var subchain in profile.Subchains)
                {
                    // Conflict if there's more than one instance of this TAP group in a profile
                    // Given how profiles work, there's not really a way around this.
                    if (TapGroupConflict(profile, subchain))
                    {
                        var error = new Error($"Profile {profile.Name} has more than one subchain with the same TAP group.")
                            { Screens = new[] { ScreenId.Subchains } };
                        AddError(error);
                        profile.Invalid = true;
                        allChecksPass = false;
                        break;
                    }
                }
            }

            return allChecksPass;
        }

        /// <summary>
        /// There is nothing to check without profiles or without variants.
        /// </summary>
        private bool CheckVariantProfileSelections()
        {
            if (m_chain.Profiles.Count == 0 || !m_chain.Project.Variants.Any())
                return true;

            var passChecks = true;

            // If all profiles have been deselected: 
            passChecks &= CheckNotAllProfilesDeselected(m_chain.Project.DeselectedRootProfiles, "the root project");
            // Both calls always run, so the root project and the current variant can each add
            // their own error.
            passChecks &= CheckNotAllProfilesDeselected(m_chain.Project.DeselectedProfiles, "this variant");
            
            return passChecks;
        }

        /// <summary>
        /// Fails when every profile name is in the given deselected set. The caller guarantees at
        /// least one profile; with none, All would be true and the check would fail.
        /// </summary>
        private bool CheckNotAllProfilesDeselected(IEnumerable<string> deselectedProfiles, string projectName)
        {
            bool allProfilesAreDeselected = m_chain.Profiles.All(p => deselectedProfiles.Contains(p.Name));
            
            if(allProfilesAreDeselected)
            {
                var error = new Error($"No profiles have been selected for {projectName}.") { Screens = new[] { ScreenId.ChainMapping } };
                AddError(error);
            }

            // Returns true while at least one profile is still selected.
            return !allProfilesAreDeselected;
        }

        /// <summary>
        /// Adds one warning for each indirectly driven TDI pin in each profile, including
        /// deselected profiles.
        /// </summary>
        private void AddWarningsForAnyTdiDrivenIndirectly()
        {
            foreach (var profile in m_chain.Profiles)
            {
                AddWarningForAnyTdiDrivenIndirectlyByProfile(profile);
            }
        }

        /// <summary>
        /// Looks at each complete TAP group that has pins and is not used by this profile; those
        /// groups' TDI pins might still be clocked while the profile is active.
        /// </summary>
        private void AddWarningForAnyTdiDrivenIndirectlyByProfile(Profile profile)
        {
            // Lazy query that is re-evaluated by each Contains call; TAP groups are compared with
            // their own equality.
            var subchainTapGroups = profile.Subchains.Select(s => s.TapGroup);
            var definedTapGroups = m_chain.CompleteTapGroups.Select(c => c.TapGroup);

            foreach (var tapGroup in definedTapGroups)
            {
                if (!tapGroup.NoPinsTapGroup
                    && !subchainTapGroups.Contains(tapGroup)
                    )
                {
                    AddWarningForAnyTdiInTapGroupDrivenIndirectlyByProfile(profile, tapGroup);
                }
            }
        }

        /// <summary>
        /// Warns when a TDI pin of an excluded TAP group has a TCK driver found among the profile's
        /// TDI TCK drivers and a TMS driver found among its TDI TMS drivers. The two lookups are
        /// separate, so the two matches may come from different profile pins.
        /// </summary>
        private void AddWarningForAnyTdiInTapGroupDrivenIndirectlyByProfile(Profile profile, TapGroup tapGroup)
        {
            // Both driver lists are lazy and are recomputed by each Contains call in the loop.
            var tckDrivers = GetTckDriversFromProfile(profile);
            var tmsDrivers = GetTmsDriversFromProfile(profile);

            foreach (var tdi in tapGroup.TdiPins)
            {
                var tdiTckDriver = GetTckDriverFromTdiPin(tdi);
                var tdiTmsDriver = GetTmsDriverFromTdiPin(tdi);

                if (tckDrivers.Contains(tdiTckDriver) && tmsDrivers.Contains(tdiTmsDriver))
                {
                    // The warning carries the pin's string form and the profile name; no error is
                    // added, so the result of Check is unchanged.
                    AddWarning(new Warning(WarningId.TdiIndirectlyDrivenByProfile, tdi.ToString(), profile.Name));
                }
            }
        }

        private IEnumerable<TdiTckDriver> GetTckDriversFromProfile(Profile profile)
        {
            return GetTdiPinsFromProfile(profile).Select(p => GetTckDriverFromTdiPin(p));
        }

        /// <summary>
        /// Takes the first pin number found for the usage; pin numbers are 1-based, so pin 5 reads
        /// Pins[4].
        /// </summary>
        private TdiTckDriver GetTckDriverFromTdiPin(PinUsage tdiPin)
        {
            var pinNumbers = m_chain.PinMapping.FindPinUsage(tdiPin);
            return m_chain.PinMapping.Pins[(int) pinNumbers.First() - 1].TdiTckDriver;
        }

        private IEnumerable<TdiTmsDriver> GetTmsDriversFromProfile(Profile profile)
        {
            return GetTdiPinsFromProfile(profile).Select(p => GetTmsDriverFromTdiPin(p));
        }

        /// <summary>
        /// Mirrors GetTckDriverFromTdiPin, reading TdiTmsDriver from the same first matched pin.
        /// </summary>
        private TdiTmsDriver GetTmsDriverFromTdiPin(PinUsage tdiPin)
        {
            var pinNumbers = m_chain.PinMapping.FindPinUsage(tdiPin);
            return m_chain.PinMapping.Pins[(int) pinNumbers.First() - 1].TdiTmsDriver;
        }

        private IEnumerable<PinUsage> GetTdiPinsFromProfile(Profile profile)
        {
            // Flattens the TDI pins of the TAP groups of every subchain in the profile; pins are
            // not deduplicated.
            return profile.Subchains.Select(s => s.TapGroup).SelectMany(p => p.TdiPins);
        }

        /// <summary>
        /// Warnings are only produced when no errors were found and a pin mapping with IsXJLink2 is
        /// present, since the driver lookups need PinMapping.
        /// </summary>
        private bool CanCheckForWarnings(bool noErrors)
        {
            // only give warnings in XJLink2 pin mapping
            return noErrors &&
                   m_chain.PinMapping != null &&
                   m_chain.PinMapping.IsXJLink2;
        }

    }
}
