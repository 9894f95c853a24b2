/*
 * Reduces a project to the single variant being applied: ApplyVariantCore clears the stored
 * variant data, reconciles the optional m_xjd with the project, lets the base class apply the
 * variant, then prunes in three stages. PruneChain keeps only the variant's profiles and the
 * subchains they or their resets need. PruneUnusedChainsFromProjectAndPinMapping then releases the
 * TAP chains those subchains no longer touch, along with their pins. PruneTestlist keeps only test
 * groups mapped to the variant and then trims the board initialisation test, post functions and
 * fault dictionary. The stages read and write the shared m_project and m_xjd, so each depends on
 * the results of the stage before it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.IO;
using MELMELIA.Collections;
using MELMELIA.XJEase.Engine;

namespace MELMELIA.XJEase.Preamble
{
    /// <summary>
    ///     Class to prune out everything not required for a chosen variant. This is useful for
    ///     when the end customer only needs one chain and variant e.g. if they have a project
    ///     where the chain variants are between two board revisions.
    ///     These variant projects can get very large, and often the customer only needs one.
    ///     This class therefore helps export a smaller project which only contains one defined
    ///     chain and the one variant the customer needs.
    /// </summary>
    public class ExportProjectVariator : ProjectVariatorBase
    {
        /// <summary>
        /// Construct an export variator for the given XJEE engine
        /// </summary>
        /// <param name="engine"></param>
        public ExportProjectVariator([NotNull] XJEEngine engine) : this(engine.Preamble, engine.CircuitState, null)
        {
        }

        /// <summary>
        /// The public constructor passes null for xjd, so with it every step guarded by m_xjd is
        /// skipped.
        /// </summary>
        internal ExportProjectVariator(Project project, CircuitFileState state, MelmeliaProject xjd) : base(project, state, xjd)
        {
        }

        /// <summary>
        /// Apply the given variant to the project as a whole
        /// </summary>
        /// <param name="variant">Variant to apply</param>
        protected override void ApplyVariantCore(Variant variant)
        {
            // Runs before the base class applies the variant, so the variant's own data must
            // already be in hand through the parameter.
            ClearVariantData();
            m_xjd?.ReconcileProjects(m_project);
            base.ApplyVariantCore(variant);
            // Order matters: chain pruning uses the Subchains and Profiles that PruneChain has
            // just written.
            PruneChain(variant);
            PruneUnusedChainsFromProjectAndPinMapping();
            PruneTestlist(variant);
        }

        private void ClearVariantData()
        {
            // Works on a snapshot so that RemoveVariant does not change the collection while it is
            // being enumerated.
            foreach (Variant v in m_project.Variants.ToList())
            {
                m_project.RemoveVariant(v);
            }

            foreach (Board board in m_project.Boards)
            {
                board.RecordedCompatVersion = ProjectCompatVersion.Base;
            }

            m_project.DeselectedRootProfiles.Clear();
            // Replaced with a new empty list rather than cleared in place.
            m_project.DeselectedProfiles = new List<string>(0);
        }

        private void PruneChain(Variant variant)
        {
            // Name-to-subchain map used to resolve profile references; ToDictionary throws if two
            // subchains share a name.
            Dictionary<string, Subchain> dictionary =
                m_project.Chain.Subchains.ToDictionary(sc => sc.Name, sc => sc);

            // Profiles must be resolved first, because the checks below read p.Subchains.
            m_project.Chain.Profiles.ForEach(prop => prop.Resolve(dictionary));

            // A profile survives only if its name is listed in the chosen variant's profiles.
            var profilesToKeep = m_project.Chain.Profiles.Where(p => variant.Profiles.Contains(p.Name)).ToList();

            // Subchains are matched to profiles by name and keep their order in the chain.
            List<Subchain> subchainsUsedInProfiles =
                m_project.Chain.Subchains.Where(sc => profilesToKeep.Any(p => p.Subchains.Any(psc => psc.Name == sc.Name))).ToList();

            // Subchains that need to be kept (because they are used in a reset that we
            // do keep) but weren't used in the profiles.
            var subchainsUsedInResets = GetSubchainsUsedInResets(subchainsUsedInProfiles).ToList();
            // Names of every subchain that a kept subchain's reset sequence selects through a
            // SequenceSelectSubchain step.
            HashSet<string> subChainsCalledInResets = subchainsUsedInResets.SelectMany(r => r.Steps.OfType<SequenceSelectSubchain>().Select(s => s.Subchain)).ToSet();
            IEnumerable<Subchain> subchainsUsedInResetsNotInProfiles = m_project.Chain.Subchains.Where(c => subChainsCalledInResets.Contains(c.Name));
            foreach (Subchain sc in subchainsUsedInResetsNotInProfiles)
            {
                // Avoids duplicates; reset-only subchains are appended after the profile
                // subchains. Example: profiles use A and B, and A's reset selects C, so the kept
                // list becomes A, B, C.
                if (!subchainsUsedInProfiles.Contains(sc))
                {
                    subchainsUsedInProfiles.Add(sc);
                }
            }

            // This query is lazy and is only enumerated in the reset-removal loop at the end of
            // the method.
            IEnumerable<Subchain> notUsedSubchains = m_project.Chain.Subchains.Except(subchainsUsedInProfiles);

            // There is a profile that uses some of the subchains. We have to make it the
            // default profile because the PRJX reader (v4.6.0) does not work correctly
            // with profiles with zero subchains.
            if (profilesToKeep.Count > 0)
            {
                // If no kept profile is default, the first one is replaced by a default copy with
                // the same name and subchains; that copy moves to the end of the list.
                if (!profilesToKeep.Any(p => p.IsDefault))
                {
                    Profile p = profilesToKeep[0];
                    var newProfile = new Profile(p.Name, p.Subchains, isDefault: true);
                    profilesToKeep.RemoveAll(p2 => p2.Name == newProfile.Name);
                    profilesToKeep.Add(newProfile);
                }
            }

            m_project.Chain.Subchains = subchainsUsedInProfiles;
            m_project.Chain.Profiles = profilesToKeep.AsReadOnly();

            // remove any resets for chains that we've removed.
            foreach (Subchain sc in notUsedSubchains)
            {
                // Removes the reset sequence keyed by each dropped subchain's name.
                m_project.Chain.PinMapping.Sequences.RemoveSequenceAssignedToSubchain(sc.Name);
            }
        }

        /// <summary>
        /// Yields the reset sequence of each given subchain that has one; subchains without an
        /// entry in SubchainResets are skipped.
        /// </summary>
        private IEnumerable<Sequence> GetSubchainsUsedInResets([NotNull] IEnumerable<Subchain> subchains)
        {
            foreach (Subchain sc in subchains)
            {
                if (m_project.Chain.PinMapping.Sequences.SubchainResets.TryGetValue(sc.Name, out Sequence seq))
                {
                    yield return seq;
                }
            }
        }

        private void PruneUnusedChainsFromProjectAndPinMapping()
        {
            IChainDescription chain = m_project.Chain;
            // With no subchains or no profiles left there is nothing to compare TAP usage against,
            // so pins are left untouched.
            if (chain.Subchains.Count == 0 || chain.Profiles.Count == 0)
            {
                return;
            }

            if (chain.PinmapFilename != null)
            {
                // If the pin map file lies outside the project's base directory, the method
                // returns before any pin is changed.
                string pinmapPath = m_project.Io.GetFullPath((string)chain.PinmapFilename);
                if (!PathUtils.IsContainedWithin(m_project.Io.BaseDir, pinmapPath))
                {
                    return;
                }
            }

            IEnumerable<int> unusedChainIndexes()
            {
                // A TAP index counts as unused when it is defined but no remaining subchain's
                // TapGroup includes it.
                for (int i = 0; i < m_project.Chain.TapsDefined.Count; i++)
                {
                    if (!m_project.Chain.TapsDefined[i])
                    {
                        continue;
                    }

                    if (!chain.Subchains.Any(sc => sc.TapGroup.TapIndex(i)))
                    {
                        yield return i;
                    }
                }
            }

            var chainsUnused = unusedChainIndexes().ToList();
            if (chainsUnused.Count == 0)
            {
                return;
            }

            // Maps chain indexes 0 to 3 onto the four TDI pin slots; any other index throws.
            PinDescription tdiPin(int index)
            {
                switch (index)
                {
                    case 0:
                        return m_project.Chain.PinMapping.TDI;
                    case 1:
                        return m_project.Chain.PinMapping.TDI2;
                    case 2:
                        return m_project.Chain.PinMapping.TDI3;
                    case 3:
                        return m_project.Chain.PinMapping.TDI4;
                    default:
                        throw new System.InvalidOperationException($"Chain index {index} out of range");
                }
            }

            PinDescription tdoPin(int index)
            {
                switch (index)
                {
                    case 0:
                        return m_project.Chain.PinMapping.TDO;
                    case 1:
                        return m_project.Chain.PinMapping.TDO2;
                    case 2:
                        return m_project.Chain.PinMapping.TDO3;
                    case 3:
                        return m_project.Chain.PinMapping.TDO4;
                    default:
                        throw new System.InvalidOperationException($"Chain index {index} out of range");
                }
            }

            // Re-adds every pin address that has the given usage as Unused, with an unknown drive
            // strength, fast slew and no input voltage.
            void makePinsUnused(PinUsage usage)
            {
                IEnumerable<uint> addresses = chain.PinMapping.FindPinUsage(usage);
                foreach (uint address in addresses)
                {
                    var desc = new PinDescription(address,
                                                  DriveStrength.Unknown,
                                                  SlewRate.Fast,
                                                  PinInputVoltage.NotUsed);
                    chain.PinMapping.AddPin(desc, PinUsage.Unused);
                }
            }

            // Defined TAP indexes that still have a subchain, used below to decide whether shared
            // TMS and TCK drivers are still needed.
            var chainsToKeep = Enumerable.Range(0, m_project.Chain.TapsDefined.Count).Where((x, i) => m_project.Chain.TapsDefined[i]).Except(chainsUnused).ToList();
            foreach (int index in chainsUnused)
            {
                PinDescription tdi = tdiPin(index);
                PinDescription tdo = tdoPin(index);

                // The drivers are read before the TDI descriptor is reset below; a missing TDI pin
                // counts as NotUsed.
                TdiTmsDriver usedTms = tdi?.TdiTmsDriver ?? TdiTmsDriver.NotUsed;
                TdiTckDriver usedTck = tdi?.TdiTckDriver ?? TdiTckDriver.NotUsed;

                // The pins are removed from the chain and then re-added below as Unused, so their
                // addresses stay in the pin map.
                m_project.Chain.RemoveTDIPin(index);
                m_project.Chain.RemoveTDOPin(index);

                // Intercept assigning these addresses to pins we don't need, so that they
                // don't fail validation - these pins may still be required by other chains
                // that are in the file for fallback.
                if (tdi != null)
                {
                    tdi.TdiTckDriver = TdiTckDriver.NotUsed;
                    tdi.TdiTmsDriver = TdiTmsDriver.NotUsed;
                    tdi.InputVoltage = PinInputVoltage.NotUsed;
                    tdi.Strength = DriveStrength.Unknown;
                    m_project.Chain.PinMapping.AddPin(tdi, PinUsage.Unused);
                }

                if (tdo != null)
                {
                  m_project.Chain.PinMapping.AddPin(tdo, PinUsage.Unused);
                }

                // The TMS driver is released only when no kept chain's TDI uses the same driver.
                // Example: if chains 0 and 1 share a driver and only chain 1 is removed, the
                // driver stays.
                if (tdi != null && !chainsToKeep.Any(i => tdiPin(i).TdiTmsDriver == usedTms))
                {
                    makePinsUnused(usedTms.ToUsage());
                }

                if (tdi != null && !chainsToKeep.Any(i => tdiPin(i).TdiTckDriver == usedTck))
                {
                    makePinsUnused(usedTck.ToUsage());
                }

                // if there are extended chain names, get rid of those that don't exist any more
                ExtraChainInfo eci = m_xjd?.JTAGChainNames.FirstOrDefault(e => e.Index == index);
                if (eci != null)
                {
                    m_xjd.JTAGChainNames.Remove(eci);
                }
            }
        }

        private void PruneTestlist(Variant variant)
        {
            TestList oldTestList = m_project.TestList;
            // The old list is resolved against the project before its groups and conditions are
            // read.
            oldTestList.Resolve(m_project);
            var groups = new List<RunnerTestGroup>();
            var conditions = new HashSet<RunnerCondition>();

            for (int i = 0; i < oldTestList.Count; i++)
            {
                RunnerTestGroup group = oldTestList[i];
                // A group with no profile mapping for the variant comes back as
                // RunnerTestGroup.Null and is dropped.
                RunnerTestGroup newGroup = ModifyGroupForVariant(variant.Name, group);
                if (newGroup != RunnerTestGroup.Null)
                {
                    groups.Add(newGroup);

                    // Conditions from the group are already included in the project. The test
                    // functions' conditions aren't.
                    foreach (RunnerCondition condition in RunnerTestConditions(group))
                    {
                        conditions.Add(condition);
                    }
                }
            }

            // Conditions are gathered in a HashSet, so each condition appears only once in the new
            // list.
            m_project.TestList = new TestList(groups, conditions);
            if (m_xjd != null)
            {
                // The runner's test list info is rebuilt from the pruned list.
                m_xjd.RunnerInfo.TestListInfo = new TestListInfo(m_project.TestList);
            }

            PruneBoardInitTest(variant.Name);
            PrunePostFunctions(variant.Name);
            // Runs last because it matches fault conditions against the kept groups by name.
            PruneFaultDictionary(groups);
        }

        private void PruneBoardInitTest(string variantName)
        {
            if (m_project.BoardInitialisationTest != null)
            {
                RunnerTestGroup biTest = ModifyGroupForVariant(variantName, m_project.BoardInitialisationTest);
                // The board initialisation test is cleared when it has no mapping for the variant.
                m_project.BoardInitialisationTest = biTest == RunnerTestGroup.Null ? null : biTest;
            }
        }

        private void PrunePostFunctions(string variantName)
        {
            PostFunctionsConfig prunedPostFunctions = m_project.RunnerConfig.PostFunctions;
            string postFunctionVariantProfile = "";
            string postTestingVariantProfile = "";
            // A null mapping dictionary yields false, and the out value then stays empty.
            bool containsPostFunctionVariantMapping = prunedPostFunctions.PostFunctionVariantProfiles?.TryGetValue(variantName, out postFunctionVariantProfile) ?? false;
            bool containsPostTestingVariantMapping = prunedPostFunctions.PostTestingVariantProfiles?.TryGetValue(variantName, out postTestingVariantProfile) ?? false;
            // A copy of the config record is made: a post function or post testing step is kept
            // only if it is mapped for this variant, and its profile is taken from that mapping.
            m_project.RunnerConfig.PostFunctions = prunedPostFunctions with
            {
                PostFunction = containsPostFunctionVariantMapping ? prunedPostFunctions.PostFunction : null,
                PostTesting = containsPostTestingVariantMapping ? prunedPostFunctions.PostTesting : null,
                PostFunctionProfile = containsPostFunctionVariantMapping ? postFunctionVariantProfile : "",
                PostTestingProfile = containsPostTestingVariantMapping ? postTestingVariantProfile : "",
                // Remove variant -> function and variant -> testing profile mappings.
                PostFunctionVariantProfiles = null,
                PostTestingVariantProfiles = null
            };
        }

        [NotNull]
        private static RunnerTestGroup ModifyGroupForVariant(string variantName, RunnerTestGroup group)
        {
            string variantProfile = null;
            // Example: with VariantProfiles {"RevA": "Fast"} and variant "RevA", the group is
            // returned with profile "Fast" and an empty mapping.
            if (group.VariantProfiles?.TryGetValue(variantName, out variantProfile) ?? false)
            {
                return group.Modify(profile: variantProfile, variantProfiles: new VariantProfileMapping());
            }

            // Sentinel that callers compare against to drop the group.
            return RunnerTestGroup.Null;
        }

        private void PruneFaultDictionary(List<RunnerTestGroup> newGroups)
        {
            if (m_xjd == null)
            {
                return;
            }

            FaultDictionary oldDict = m_xjd.RunnerInfo.FaultDictionary;
            // With no entries the existing dictionary is left in place.
            if (!oldDict.FaultEntries.Any())
            {
                return; // Nothing to prune.
            }

            var newEntries = new List<FaultDictionaryEntry>();
            foreach (FaultDictionaryEntry f in oldDict.FaultEntries)
            {
                // Keeps only conditions that name a kept test group; entries are changed in place
                // and dropped if none remain.
                IEnumerable<FaultCondition> conds = f.FaultConditions.Where(fc => newGroups.Any(g => g.Name == fc.TestGroup));
                f.FaultConditions = new SerializableList<FaultCondition>(conds);
                if (f.FaultConditions.Count > 0)
                {
                    newEntries.Add(f);
                }
            }

            // A fresh dictionary is filled with the surviving entries and replaces the old one.
            var newDict = new FaultDictionary();
            newEntries.ForEach(f => newDict.AddFault(f));
            m_xjd.RunnerInfo.FaultDictionary = newDict;
        }

        [NotNull]
        [MustUseReturnValue]
        [ItemNotNull]
        internal static IEnumerable<RunnerCondition> RunnerTestConditions([NotNull] RunnerTestGroup group)
        {
            // Yields the group's condition first, then each function's condition, skipping None;
            // duplicates are not removed here.
            if (group.Condition != RunnerCondition.None)
            {
                yield return group.Condition;
            }

            foreach (RunnerTestFunction function in group.Functions)
            {
                if (function.Condition != RunnerCondition.None)
                {
                    yield return function.Condition;
                }
            }
        }
    }
}
