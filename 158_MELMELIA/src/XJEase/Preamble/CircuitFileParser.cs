/*
 * Turns parsed circuit-file preamble items into project objects: PCOLA/SOQ score groups, chain and
 * connector descriptions, connection and net test settings, library lists, BOM sources and board
 * or project variants. Each helper checks its input and reports problems through Errors, then
 * returns a fallback such as an empty score set, a default value or null, so parsing goes on after
 * a bad entry. Several helpers write straight into Project.Chain or CurrentBoard, so those must be
 * set before they run. ReduceChainDescription adds the subchains first and only then checks skew
 * overrides against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Parser;
using MELMELIA.XJEase.Preamble.Parser;
using MELMELIA.ProjectClasses.Variants;
using MELMELIA.ConnectionTest;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.PcolaSoq;
using MELMELIA.NetList;
using MELMELIA.NetClasses;

namespace MELMELIA.XJEase.Preamble
{
    abstract partial class CircuitFileParser : PreambleParserBase, IPinmapParserHost, IDisposable
    {
        void ExpandPcolaGroups(List<ReadPcolaGroup> pcolaData, List<ReadSoq> soqData)
        {
            // All SOQ entries are flattened once into one list, so each PCOLA device below can
            // filter it by device instead of walking the nested read structures again.
            var soqList = new List<(PinRef Pin, SoqScoreSet Scores)>(0);

            // When soqData is null, the null-conditional comparison is false, so the list stays
            // empty and devices get no connections.
            if (soqData?.Count > 0)
            {
                soqList.AddRange(soqData.SelectMany(st => st.FlatList));
            }

            foreach (var rpg in pcolaData)
            {
                var group = new PcolaGroup
                {
                    Name = rpg.Name,
                    DeviceWeights = rpg.DeviceWeights,
                    ConnectionWeights = rpg.ConnectionWeights,
                };

                // The group's own DefaultDeviceScores is replaced only when the file gave one;
                // otherwise whatever PcolaGroup sets itself is kept.
                if (rpg.DefaultDeviceScores != null)
                {
                    group.DefaultDeviceScores = rpg.DefaultDeviceScores;
                }

                foreach (var device in rpg.PcolaDevices.SelectMany(d => d.FlatList))
                {
                    var pola = group.AddDevice(device.PcolaDevice, device.PcolaScores);

                    // Entries are matched on the pin's device with Equals, so one device gets
                    // every SOQ entry naming it. If the same device appears in two groups, the
                    // same entries are attached to both. SOQ entries whose device is in no group
                    // are not attached here.
                    pola.AddConnectionRange(soqList.Where(st => st.Pin.Device.Equals(device.PcolaDevice)));

                    // Each connection on the device is flagged as overridden because its scores
                    // came from the file rather than being computed.
                    foreach (var soq in pola.Connections)
                    {
                        soq.AreScoresOverridden = true;
                    }
                }

                // Groups are appended in file order to the current board's user-assigned list, so
                // CurrentBoard must already be set.
                CurrentBoard.UserAssignedPcolaGroups.Add(group);
            }
        }

        PcolaScoreSet ParsePcolaScoreSet(string scores)
        {
            // On a parse failure, an error is recorded and PcolaScoreSet.Empty is returned, so the
            // caller always gets a usable value.
            if (PcolaScoreSet.TryParse(scores, out var force))
            {
                return force;
            }

            Errors.Add(new Error($"Invalid PCOLA score set: \"{scores}\""), true);
            return PcolaScoreSet.Empty;
        }

        SoqScoreSet ParseSoqScoreSet(string scores)
        {
            // Same pattern as the PCOLA version: a bad string gives an error plus
            // SoqScoreSet.Empty.
            if (SoqScoreSet.TryParse(scores, out var force))
            {
                return force;
            }

            Errors.Add(new Error($"Invalid SOQ score set: \"{scores}\""), true);
            return SoqScoreSet.Empty;
        }

        Frequency ReduceFrequency(uint value, int multiplier)
        {
            // A zero value is reported but not rejected; the method still goes on and returns a
            // zero frequency.
            if (value == 0)
            {
                Errors.Add($"FREQUENCY value cannot be zero.");
            }

            // Only the MHz (1000000) and kHz (1000) multipliers are accepted, and any other value
            // throws instead of being reported through Errors. For example, value 25 with
            // multiplier 1000000 gives Frequency.FromMHz(25), and with 1000 gives FromKHz(25).
            if (multiplier != 1000000 && multiplier != 1000)
            {
                throw new ArgumentException("Invalid multiplier");
            }

            return (multiplier == 1000000) ? Frequency.FromMHz((int)value) : Frequency.FromKHz((int)value);
        }

        Frequency ReduceJtagChainFrequency(Frequency frequency)
        {
            // Frequencies below Frequency.MinTck are raised to MinTck, and anything at or above it
            // passes through unchanged.
            if (frequency < Frequency.MinTck)
            {
                frequency = Frequency.MinTck;
            }

            return frequency;
        }

        void ReduceConnectorDescription(string name, IEnumerable<object> items)
        {
            // The connector's name, TAP pins and pinmap are written straight into the shared
            // Project.Chain object rather than into a new one.
            IChainDescription cn = Project.Chain;

            cn.Name = name;

            bool pinmapSpecified = false;

            foreach (var item in items)
            {
                switch (item)
                {
                    case ConnectorTapPin tapPin:
                        // a TDI or TDO pin
                        if (tapPin.Type == PinUsage.TDI)
                        {
                            // Duplicates are checked per index, so TDI pins at different indexes
                            // are allowed, but a second TDI at the same index is reported and the
                            // first is kept.
                            if (!cn.TDIPinDefined(tapPin.Index))
                            {
                                cn.AddTDIPin(tapPin.Index, tapPin.Pin);
                            }
                            else
                            {
                                Errors.Add("Only one TDI pin per chain allowed.");
                            }
                        }
                        else if (tapPin.Type == PinUsage.TDO)
                        {
                            // TDO pins follow the same per-index rule as TDI.
                            if (!cn.TDOPinDefined(tapPin.Index))
                            {
                                cn.AddTDOPin(tapPin.Index, tapPin.Pin);
                            }
                            else
                            {
                                Errors.Add("Only one TDO pin per chain allowed.");
                            }
                        }
                        break;
                    case PinMapping pinmap:
                        // inline pinmap definition
                        if (!pinmapSpecified)
                        {
                            cn.PinMapping = pinmap;
                            pinmapSpecified = true;
                        }
                        else
                        {
                            Errors.Add("Only one pinmap can be selected for a CONNECTOR.");
                        }
                        break;
                    case PinMapFileInfo pinmapFile:
                        // filename specified
                        if (!pinmapSpecified)
                        {
                            // A file-based pinmap also stores the file it came from, which an
                            // inline pinmap leaves unset.
                            cn.PinMapping = pinmapFile.PinMap;
                            cn.PinmapFilename = pinmapFile.File;
                            pinmapSpecified = true;
                        }
                        else
                        {
                            Errors.Add("Only one pinmap can be selected for a CONNECTOR.");
                        }
                        break;
                }
            }

            // if the user hasn't specified pinmap, apply the default
            if (!pinmapSpecified)
            {
                // The default pinmap is built only when neither an inline pinmap nor a pinmap file
                // was given.
                cn.PinMapping = PinmapFactory.Create(PinMappingType.MELMELIA, false, PowerFromUsb.None);
            }
        }

        FrequencySkewOverride ReduceAutoSkewFrequencyAssignment(Frequency frequency, uint rawSkewValue)
        {
            // The raw unsigned value is cast to int before it is wrapped, so SkewValue decides
            // validity on the signed value.
            var skewValue = new SkewValue((int)rawSkewValue);

            if (!skewValue.IsValid)
            {
                Errors.Add($"Autoskew value of 0x{rawSkewValue:x} for frequency {frequency} is not valid", true);
            }

            // The override is returned even when the skew is invalid, so the caller still gets an
            // object after the error is recorded.
            return new FrequencySkewOverride(frequency, skewValue);
        }

        PinMapFileInfo ParsePinMap(RootIoContext ioContext, string filename)
        {
            // The using block disposes the parser once the map is parsed and the file entry is
            // created, including when Parse throws.
            using (var parser = new PinmapParser(ioContext, filename))
            {
                PinMapping map = parser.Parse();
                // The pinmap file is registered through the same IO context that was used to read
                // it, and returned paired with the parsed map.
                MelmeliaFile pinmapFile = ioContext.CreateFile(filename, MelmeliaFileType.Pinmap);

                return new PinMapFileInfo(pinmapFile, map);
            }
        }

        ConnTestParams ReduceConnTestDebug(IEnumerable<ConnTestParam> parameters, int lineNo)
        {
            // Settings not named in the parameter list keep whatever ConnTestConfig sets by
            // default.
            var config = new ConnTestConfig();

            foreach (var param in parameters)
            {
                switch (param.Type)
                {
                    case ConnTestParamType.MaxNets:
                        // Value is unboxed as uint first, because unboxing needs the exact stored
                        // type, and is then converted to int for MaxNets.
                        uint val = (uint)param.Value;

                        config.MaxNets = (int)val;
                        // 0 used to mean 'same as checkalcnets' - it now means all

                        break;
                    case ConnTestParamType.CheckAllNets:
                        config.CheckAllNets = (bool)param.Value;
                        break;
                    case ConnTestParamType.OneWayShorts:
                        config.OneWayShorts = (bool)param.Value;
                        break;
                    case ConnTestParamType.Dot6Enable:
                        config.EnableDot6 = (bool)param.Value;
                        break;
                    case ConnTestParamType.Dot6Time:
                        config.Dot6OverrideTime = (uint)param.Value;
                        break;
                    case ConnTestParamType.LogicEnable:
                        config.EnableLogicTesting = (bool)param.Value;
                        break;
                    case ConnTestParamType.InterScanDelay:
                        config.InterScanDelayTcks = (uint)param.Value;
                        break;
                    case ConnTestParamType.EnableExternalPins:
                        config.EnableExternalPinTesting = (bool)param.Value;
                        break;
                    case ConnTestParamType.EnableXJLink2Pins:
                        config.EnableXJLink2Pins = (bool)param.Value;
                        break;
                    case ConnTestParamType.EnableExternalLogic:
                        config.EnableExternalPinLogicTesting = (bool)param.Value;
                        break;
                    case ConnTestParamType.EnableAllExternalLogic:
                        config.EnableIctAccessOnlyLogicTesting = (bool)param.Value;
                        break;
                    case ConnTestParamType.CheckInterBoardShorts:
                        config.CheckInterboardShorts = (bool)param.Value;
                        break;
                    case ConnTestParamType.FullDataOutput:
                        // The double cast is needed because the boxed value is a uint: it must be
                        // unboxed as uint before it can be converted to the enum.
                        config.OutputFullData = (ConditionalDecision)(uint)param.Value;
                        break;
                    case ConnTestParamType.ComCtrlDiffForced:
                        config.ForceComCtrlDifferentialSignals = (bool)param.Value;
                        break;
                    case ConnTestParamType.IgnoreSinglePinShort:
                        config.IgnoreShortsOnUnconnectedPins = (bool)param.Value;
                        break;
                    // An unsupported parameter is reported and skipped, and the remaining
                    // parameters are still applied.
                    default:
                        Errors.Add($"Invalid parameter '{param.Name}' used with CONNTEST.", false);
                        break;
                }
            }

            var conntest = new ConnTestParams { ConnTest = config };

            // The wrapper is registered with its source line before it is returned, so later
            // lookups can tie it back to the file.
            ObjectCreated(conntest, lineNo);

            return conntest;
        }

        ConnTestParams ReduceNetTestDebug(IEnumerable<ConnTestParam> parameters, int lineNo)
        {
            var config = new NetTestConfig();

            foreach (var param in parameters)
            {
                switch (param.Type)
                {
                    case ConnTestParamType.Direction:
                        config.Forwards = (bool)param.Value;
                        break;
                    case ConnTestParamType.Mode:
                        // A single Mode parameter sets both the begin and end states of the net
                        // test.
                        var mode = (NetTestMode)param.Value;

                        config.BeginState = mode.From;
                        config.EndState = mode.To;
                        break;
                    case ConnTestParamType.Wait:
                        config.Wait = (bool)param.Value;
                        break;

                    case ConnTestParamType.Random:
                        config.Random = (bool)param.Value;
                        break;

                    case ConnTestParamType.Seed:
                        config.Seed = (uint)param.Value;
                        break;

                    default:
                        Errors.Add($"Invalid parameter '{param.Name}' used with NET_TEST.", false);
                        break;
                }
            }

            // Only NetTest is filled in, which tells this result apart from one made by
            // ReduceConnTestDebug.
            var nettest = new ConnTestParams { NetTest = config };

            ObjectCreated(nettest, lineNo);

            return nettest;
        }

        IncludedLibraryFileCollection ReduceLibraryFilesList(IncludedLibraryFileCollection list, IncludedLibraryFile file)
        {
            // A null file, returned by CreateIncludedLibraryFile after it has already reported an
            // error, is skipped so the error is not reported twice.
            if (file != null)
            {
                // Duplicate detection relies on the collection's Contains, and so on how
                // IncludedLibraryFile defines equality.
                if (!list.Contains(file))
                {
                    list.Add(file);
                }
                else
                {
                    Errors.Add($"Library file '{file.FileName}' included more than once");
                }
            }

            return list;
        }

        IncludedLibraryFile CreateIncludedLibraryFile(string filename, string versionStr, string checksum, Guid? libraryId)
        {
            // Each check below reports its own error and returns null, and ReduceLibraryFilesList
            // drops that null.
            if (filename.Length == 0)
            {
                Errors.Add("Invalid filename in LIBRARY_LIST section");
                return null;
            }

            // The version must be exactly two dot-separated digit groups: "3.12" passes, while "3"
            // or "3.1.2" is rejected.
            var versionMatch = Regex.Match(versionStr, @"^(\d+)\.(\d+)$");

            if (!versionMatch.Success)
            {
                Errors.Add($"Invalid version for {filename} in LIBRARY_LIST section");
                return null;
            }

            // The checksum must be one or more hex digits in either case, so "A1b2" passes and an
            // empty string fails.
            var checksumMatch = Regex.Match(checksum, "^[0-9a-f]+$", RegexOptions.IgnoreCase);

            if (!checksumMatch.Success)
            {
                Errors.Add($"Invalid checksum format for {filename} in LIBRARY_LIST section");
                return null;
            }

            // After the regex check, the Version constructor gets a two-part string, so "3.12"
            // becomes Major 3 and Minor 12.
            var version = new Version(versionStr);

            // When no library ID is given, the entry is treated as a Melmelia library.
            return new IncludedLibraryFile(filename, version, checksum, libraryId ?? LibraryIds.Melmelia);
        }

        Guid ParseLibraryId(string id)
        {
            // On failure, an error is recorded and the type's default value is returned instead of
            // throwing.
            if (Guid.TryParse(id, out var libId))
            {
                return libId;
            }

            Errors.Add($"Invalid library ID: '{id}'");
            return default;
        }

        /// <summary>
        /// Merges list fragments. When list is null, newItems itself is returned as the same
        /// reference, not a copy. Otherwise newItems is appended to list in place and list is
        /// returned. If both are null, the result is null.
        /// </summary>
        static List<T> ReduceLists<T>(List<T> list, List<T> newItems)
        {
            if (list == null)
            {
                return newItems;
            }

            if (newItems != null)
            {
                list.AddRange(newItems);
            }

            return list;
        }

        void ReduceChainDescription(Frequency freq, JtagChainOptions options, List<Profile> profiles, List<Subchain> subchains)
        {
            IChainDescription cn = Project.Chain;

            // Frequency, IDCODE checking and auto-skew settings overwrite any earlier values,
            // while subchains are appended to the ones already present.
            cn.Frequency = freq;
            cn.IdcodeCheck = options.IdcodeCheck;
            cn.AutoSkew = options.ToAutoSkewConfig();
            // Profiles are kept as a read-only wrapper over the caller's list, not a copy.
            cn.Profiles = profiles.AsReadOnly();
            cn.Subchains.AddRange(subchains);

            // Validation runs after AddRange so that override names can match the subchains just
            // added.
            ValidateSkewOverrideSubchains(cn);
        }

        void ValidateSkewOverrideSubchains(IChainDescription cn)
        {
            foreach (string subchain in cn.AutoSkew.Overrides.Subchains)
            {
                // whole chain is always fine
                if (subchain == SkewOverrideCollection.WholeChain)
                {
                    continue;
                }

                // otherwise specified subchain must exist
                Subchain scblock = cn.Subchains.Find(sc => sc.Name == subchain);

                if (scblock == null)
                {
                    Errors.Add($"Subchain {subchain} with skew overrides not found", true);
                }
            }
        }

        SchematicPage.Rotation ParseSchematicPageRotation(uint value, int lineNo)
        {
            // Only 0, 90, 180 and 270 are accepted. Any other angle, such as 45, is reported
            // against its line and the enum's default value is returned.
            switch (value)
            {
                case 0: return SchematicPage.Rotation.Rotation_0;
                case 90: return SchematicPage.Rotation.Rotation_90;
                case 180: return SchematicPage.Rotation.Rotation_180;
                case 270: return SchematicPage.Rotation.Rotation_270;

                default:
                    Errors.Add(lineNo, $"Invalid schematic page rotation: {value}");
                    return default;
            }
        }

        BomParameters CombineBomSources(BomParameters existing, BomParameters toCombine)
        {
            // Only the first source in toCombine is merged; if it has none, existing is returned
            // unchanged.
            BomSource newSource = toCombine.Sources.FirstOrDefault();

            if (newSource == null)
            {
                return existing;
            }

            // Schematics sources may appear any number of times, but every other source type may
            // appear only once. For example, a second Netlist source is reported and ignored.
            if (newSource.Type != BomSourceType.Schematics && existing.Sources.Any(s => s.Type == newSource.Type))
            {
                Errors.Add($"The BOM source of type '{newSource.Type}' is defined more than once");
                return existing;
            }

            // The source and its field parameters are added first, and then properties that apply
            // only to that source type are copied over.
            existing.AddSource(newSource);
            existing.SetParameters(newSource, toCombine.GetParameters(newSource));

            if (newSource.Type == BomSourceType.RequirementsTable)
            {
                CopyBomFileProperties(existing, toCombine);
            }
            else if (newSource.Type == BomSourceType.Netlist)
            {
                CopyNetlistProperties(existing, toCombine);
            }

            return existing;
        }

        void CopyBomFileProperties(BomParameters existing, BomParameters toCombine)
        {
            // Every file-format property is overwritten with the incoming value, including ones
            // the incoming block left at their defaults.
            existing.BomType = toCombine.BomType;
            existing.StartLine = toCombine.StartLine;
            existing.ExcelSheetCount = toCombine.ExcelSheetCount;
            existing.ExcelSheetNumber = toCombine.ExcelSheetNumber;
            existing.ColumnDelimiters = toCombine.ColumnDelimiters;
            existing.MergeConsecutiveDelimiters = toCombine.MergeConsecutiveDelimiters;
            existing.FixedColumnWidths = toCombine.FixedColumnWidths;
            existing.DeviceRefDelimiters = toCombine.DeviceRefDelimiters;
        }

        void CopyNetlistProperties(BomParameters existing, BomParameters toCombine)
        {
            existing.AutoNetlistBomImport = toCombine.AutoNetlistBomImport;
        }

        BomParameters ReduceBomSource(BomSourceType type, string filename, List<BomParameterValue> properties, List<BomFieldParameter> fields, bool extractValueFromDescription)
        {
            // The BOM file is registered through the current board's IO context, so CurrentBoard
            // must already be set.
            MelmeliaFile bomFile = CurrentBoard.Io.CreateFile(filename, MelmeliaFileType.StandaloneBom);
            var bomParams = new BomParameters();
            var source = new BomSource(bomFile, type, extractValueFromDescription);

            bomParams.AddSource(source);
            bomParams.SetParameters(source, fields);

            foreach (var parameter in properties)
            {
                // A property is applied only when its source type matches this source; otherwise
                // it is reported against its own line and skipped.
                if (parameter.SourceType == type)
                {
                    parameter.Apply(bomParams);
                }
                else
                {
                    // A parameter was specified in a BOM properties block, but isn't valid for the file type.
                    Errors.Add(parameter.LineNo, $"Parameter '{parameter.Name}' is not valid for a BOM source of type {type}");
                }
            }

            return bomParams;
        }

        BomFileType ValidateBomFileType(string value)
        {
            // Parsing ignores case, so "CSV" and "csv" give the same type. On failure the error is
            // recorded and the enum's default value is returned.
            if (!Enum.TryParse(value, true, out BomFileType type))
            {
                Errors.Add($"Invalid BOM file type: '{value}'", true);
            }
            return type;
        }

        SuggestUnfittedMethod ParseUnfittedSuggestionMethod(string value)
        {
            // Unlike the BOM file type, this parse is case-sensitive, and a failure also returns
            // the enum's default value.
            if (!Enum.TryParse(value, out SuggestUnfittedMethod method))
            {
                Errors.Add($"Invalid unfitted suggestion method: '{value}'", true);
            }

            return method;
        }

        char ValidateChar(ref LexVal lexVal)
        {
            uint charVal = lexVal.ConstantInt;

            // Values above char.MaxValue (65535) cannot fit in a UTF-16 char, so they are reported
            // and '\0' is returned.
            if (charVal > char.MaxValue)
            {
                Errors.Add($"Invalid character value: '{lexVal.RawText}'", true);
                return '\0';
            }

            return (char)charVal;
        }

        int ValidatePositiveInteger(ref LexVal lexVal, string description = "integer value")
        {
            uint value = lexVal.ConstantInt;

            // Zero is accepted here, while values above int.MaxValue are reported and replaced by
            // 1. For example, 3000000000 gives an error and returns 1, and 42 returns 42.
            if (value > int.MaxValue)
            {
                Errors.Add($"Invalid {description}: {value}", true);
                return 1;
            }

            return (int)value;
        }

        BomField GetBomField(string name)
        {
            // The name is looked up through the field factory's indexer, so an unknown name
            // behaves however that indexer handles it.
            return m_bomFieldFactory[name];
        }

        Variant ReduceProjectVariant(string name, List<string> profiles, IEnumerable<IConnectionListItem> interboardConnections)
        {
            var variant = new Variant(name);

            // Every listed profile is selected in order; profiles must not be null, unlike
            // interboardConnections.
            foreach (var profile in profiles)
            {
                variant.SelectProfile(profile);
            }

            if (interboardConnections != null)
            {
                // Each interboard connection is wrapped as a ConnectionVariation on the project
                // variant.
                foreach (var connection in interboardConnections)
                {
                    variant.AddVariation(new ConnectionVariation(connection));
                }
            }

            return variant;
        }

        BoardVariantData ReduceBoardVariant(string name, List<SchematicFile> schematics, BomParameters bom, List<Variation> variations)
        {
            var boardVariant = new BoardVariantData(name, bom, schematics);

            // A null variations list is allowed and leaves the board variant with only its BOM and
            // schematics.
            if (variations != null)
            {
                foreach (var v in variations)
                {
                    boardVariant.AddVariation(v);
                }
            }

            return boardVariant;
        }

        List<Variation> ReduceVariationsList(List<JtagDeviceBase> jtag, List<TestDevice> test, List<LogicDevice> logic,
            List<IgnoredDevice> ignored, List<UnfittedDevice> unfitted, List<ExcludedDevice> excluded, List<ComponentRef> funcTestRemovedDevices,
            List<IConnectionListItem> connections, List<DisconnectPin> disconnects, List<ConstantPin> constants, IEnumerable<ConfigValue> configurations)
        {
            // Variations are added in a fixed order by kind, with function-test removals added
            // last even though that argument comes earlier.
            var list = new List<Variation>();

            list.AddVariationRange(jtag);
            list.AddVariationRange(test);
            list.AddVariationRange(logic);
            list.AddVariationRange(ignored);
            list.AddVariationRange(unfitted);
            list.AddVariationRange(excluded);
            // Connections, disconnects, constants, configurations and removals are not Variations
            // themselves, so each one is wrapped by the given factory as it is added.
            list.AddVariationRange(connections, c => new ConnectionVariation(c));
            list.AddVariationRange(disconnects, d => new DisconnectPinVariation(d));
            list.AddVariationRange(constants, c => new ConstantPinVariation(c));
            list.AddVariationRange(configurations, c => new ConfigurationVariation(c));
            list.AddVariationRange(funcTestRemovedDevices, d => new ComponentBoardTestRemovalVariation(d));

            return list;
        }
    }
}
