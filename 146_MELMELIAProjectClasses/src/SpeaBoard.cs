/*
 * Attaches a SPEA tester board to a UUT board in the project. DoResolve can reload the file paths
 * from the XML config, registers the listed SPEA files, and prepares the project config INI. It
 * then builds an NCBoard from the hardware config, adds a pin and net for each usable test point
 * and wires each one to its UUT pin. Finally it marks the nets named in the power supply file as
 * power, ground or termination reference. The steps run in this order because the later ones read
 * m_machineInfo and NCBoard, which CreateSpeaBoard sets. Write saves the XML config and copies
 * referenced files that are missing from the output directory. Detach re-applies externally set
 * net categories with the external flag cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.SpeaCommon;
using MELMELIA.Common.Serialization;

namespace MELMELIA.ProjectClasses
{
    [XmlRoot] // To back compat with old .xml files when class has been renamed.
    public class SpeaBoard : ExternalBoard, ICanSerialize
    {
        /// <summary>
        /// Built by CreateSpeaBoard and read afterwards by IsValidTestpointClass and
        /// AddTestPointConnections; it is null before that step runs.
        /// </summary>
        private SpeaMachineInformation m_machineInfo;

        public SpeaBoard()
            : base()
        {
        }

        public SpeaBoard(string name, string configFileName)
            : base(name, configFileName)
        {
        }

        public SpeaBoard(string name)
            : base(name)
        {
        }

        [XmlAttribute]
        public string HwConfFilePath { get; set; }

        [XmlAttribute]
        public string PsListFilePath { get; set; }

        [XmlAttribute]
        public string TpListFilePath { get; set; }

        [XmlAttribute]
        public string PinListFilePath { get; set; }

        [XmlAttribute]
        public bool LogApiCalls { get; set; }

        [XmlAttribute]
        public string ProjectConfigPath { get; set; }

        /// <summary>
        /// Any caught IO, parse or SPEA exception replaces the base result, so only one error is
        /// returned. The remaining steps in the try block are then skipped; for example, a parse
        /// failure in CreateSpeaBoard means no test points or power nets are added.
        /// </summary>
        protected override Error DoResolve(bool loadFromFile, bool addCircuitErrors)
        {
            Error result = base.DoResolve(loadFromFile, addCircuitErrors);

            try
            {
                if (loadFromFile)
                {
                    LoadPathsFromConfigFile();
                    // This must follow LoadPathsFromConfigFile, because UutBoardName is taken from
                    // the freshly loaded config.
                    Project.Boards[UutBoardName].ExternalHardware = this;
                }

                // Null paths are skipped, and each non-null file is recorded both in the project's
                // file list and in m_files.
                foreach (string file in new string[] { HwConfFilePath, PsListFilePath, TpListFilePath, PinListFilePath })
                {
                    if (file != null)
                    {
                        MelmeliaFile melmeliaFile = new MelmeliaFile(file, MelmeliaFileType.SpeaFile, Project.Io);
                        Project.Files.Add(melmeliaFile);
                        m_files.Add(melmeliaFile);
                    }
                }

                AddProjectConfig(loadFromFile);
                CreateSpeaBoard();
                AddTestPointConnections();
                AddPowerAndGroundNets();
            }
            catch (IOException e)
            {
                result = new Error(e.Message);
            }
            catch (ParseException e)
            {
                result = new Error("{0}: {1}", e.Location, e.Message);
            }
            catch (SpeaException e)
            {
                result = new Error(e.Message);
            }

            // The returned error stays unwrapped, while the project gets a board-level error for
            // the external hardware screen with the original message as its detail.
            if (addCircuitErrors && result != null)
            {
                // Add error to Project.
                Error extHardwareError = new Error("Error resolving external hardware associated with board \"{0}\"", UutBoardName) { Screens = new ScreenId[] { ScreenId.ExternalHardware } };
                extHardwareError.AddDetail(new ErrorDetail(result.Message));
                AddError(extHardwareError);
            }

            return result; // Message to return to user.
        }

        internal override void Detach()
        {
            base.Detach();

            // Only nets whose category was set externally are touched; each keeps its current
            // category but with the external flag passed as false.
            Board board = Project.Boards[UutBoardName];

            List<NCNet> nets = board.PowerNets
                .Where(p => p.NCNet.NetCategorySetExternally)
                .Select(p => p.NCNet)
                .ToList();
            nets.ForEach(n => n.SetAsPowerGroundNet(n.Category, false));
        }

        internal override void Write(WriteContext circuitWriter)
        {
            base.Write(circuitWriter);
            // The config is written as XML under ConfigFileName, in the same directory the circuit
            // writer uses.
            Common.Serialization.Serialize.WriteXml(this, Path.Combine(circuitWriter.DirectoryName, ConfigFileName));

            foreach (string file in new string[] { HwConfFilePath, PsListFilePath, TpListFilePath, PinListFilePath })
            {
                if (file != null && !File.Exists(Path.Combine(circuitWriter.DirectoryName, file)))
                { // File was embedded. Write it.
                    File.Copy(Project.Io.GetFullPath(file), Path.Combine(circuitWriter.DirectoryName, file));
                }
            }
        }

        private void LoadPathsFromConfigFile()
        {
            // Only these seven properties are copied from the loaded XML; everything else on the
            // loaded board is ignored.
            SpeaBoard newBoard = Serialize.LoadXml<SpeaBoard>(Project.Io.OpenStream(ConfigFileName, FileAccess.Read, false));
            HwConfFilePath = newBoard.HwConfFilePath;
            PsListFilePath = newBoard.PsListFilePath;
            TpListFilePath = newBoard.TpListFilePath;
            PinListFilePath = newBoard.PinListFilePath;
            UutBoardName = newBoard.UutBoardName;
            LogApiCalls = newBoard.LogApiCalls;
            ProjectConfigPath = newBoard.ProjectConfigPath;
        }

        private void CreateSpeaBoard()
        {
            int numberOfProbes;
            BoardType type;
            List<int> digitalChannels;

            HwConfParser parser = new HwConfParser();
            parser.Parse(Project.Io, HwConfFilePath, out numberOfProbes, out type, out digitalChannels);

            // Work out which probes are fixed

            Dictionary<int, int> fixedProbes = ProjectConfigReader.GetFixedProbes(Project.Io, ProjectConfigPath);
            // With 4 probes at most 3 may be fixed, so a fourth fixed entry throws.
            if (fixedProbes.Count > numberOfProbes - 1)
            { // Exclude one Probe for ProbeA which can never be fixed.
                throw new SpeaException(string.Format("Too many fixed probes defined in {0}. Change the values, and pack the project again.", ProjectConfigPath));
            }

            m_machineInfo = new SpeaMachineInformation { NumberOfProbes = numberOfProbes, LogApiCalls = LogApiCalls };

            // Each entry maps a probe number (key) to the test point number it is fixed at
            // (value), as the messages in AddTestPointConnections show.
            foreach (var pair in fixedProbes)
            {
                m_machineInfo.FixedProbes.Add(pair.Key, pair.Value);
            }

            m_machineInfo.DigitalChannels.AddRange(digitalChannels);

            // The new board is added to the circuit here; AddTestPointConnections then adds its
            // component, pins and nets to this NCBoard.
            NCBoard = new NCBoard(Name, type) { ExtraInformation = m_machineInfo };
            Project.NCCircuit.AddBoard(NCBoard);
        }

        private void AddProjectConfig(bool loadFromFile)
        {
            if (!string.IsNullOrEmpty(ProjectConfigPath))
            {
                string configPath = Project.Io.GetFullPath(ProjectConfigPath);
                // A missing INI is created only for a fresh resolve; when loading from file it is
                // not created and simply not registered.
                if (!File.Exists(configPath) && !loadFromFile)
                {
                    CreateInitialProjectConfigIni(configPath);
                }

                if (File.Exists(configPath))
                {
                    MelmeliaFile configMelmeliaFile = new MelmeliaFile(ProjectConfigPath, MelmeliaFileType.SpeaFile, Project.Io);
                    Project.Files.Add(configMelmeliaFile);
                    m_files.Add(configMelmeliaFile);
                }
            }
        }

        private void CreateInitialProjectConfigIni(string path)
        {
            // The file does not exist when this is called, so opening in append mode leaves it
            // holding only the "[POWER]" header.
            using (var writer = new StreamWriter(path, true))
            {
                writer.WriteLine("[POWER]");
            }
        }

        private bool IsValidTestpointClass(TestPoint testPoint)
        {
            // Nano53Boundary boards always check NetClass. Other boards check DigitalClass for
            // channels listed in DigitalChannels; for example, channel 5 in that list uses
            // DigitalClass, and a channel not in it uses NetClass.
            if (NCBoard.Type == BoardType.Nano53Boundary)
            {
                return testPoint.NetClass != TestpointClass.Not_Available;
            }

            if (m_machineInfo.DigitalChannels.Contains(testPoint.ChannelNumber))
                return testPoint.DigitalClass != TestpointClass.Not_Available;
            else
                return testPoint.NetClass != TestpointClass.Not_Available;
        }

        private bool IsLimitedConcurrency(TestPoint p)
        {
            // Only test points on digital channels of a Nano22Boundary board are not limited;
            // every other test point is limited.
            return !(NCBoard.Type == BoardType.Nano22Boundary &&
                ((SpeaMachineInformation)NCBoard.ExtraInformation).DigitalChannels.Contains(p.ChannelNumber));
        }

        private void AddTestPointConnections()
        {
            NCComponent speaTest = new NCComponent("SPEA_Test_Point") { ComponentType = NCCompType.SPEA };
            NCBoard.AddComponent(speaTest);

            var testPoints = new TestPointListParser(PinListFilePath);
            List<Warning> warnings;
            IEnumerable<TestPoint> boardTestPoints = testPoints.Parse(Project.Io, TpListFilePath, out warnings);

            // Check any fixed probes are actually present on this machine.
            foreach (var pair in m_machineInfo.FixedProbes)
            {
                // Each fixed probe's test point must appear in the parsed list before any
                // filtering, otherwise the resolve fails.
                if (!boardTestPoints.Select(tp => tp.Number).Contains(pair.Value))
                {
                    throw new SpeaException(string.Format("{0}: Probe{1} cannot be fixed at testpoint {2}. This testpoint is not defined in {3}",
                        ProjectConfigPath, pair.Key, pair.Value, TpListFilePath));
                }
            }

            // This deferred query drops points with an unavailable class, points on probe side D,
            // and points already taken by fixed probes; it is evaluated again in each of the two
            // loops below.
            boardTestPoints = boardTestPoints.Where(tp => IsValidTestpointClass(tp) && tp.ProbeSide != ProbeSide.D)
                .Where(tp => !m_machineInfo.FixedProbes.Values.Contains(tp.Number));

            if (warnings != null)
            {
                warnings.ForEach((Warning w) => AddWarning(w));
            }

            // All pins, nets and connections are added within this single updater scope.
            using (var updater = Project.GetUpdater())
            {
                foreach (TestPoint testPoint in boardTestPoints)
                {
                    // The pin is named by the test point number, and the second loop looks the pin
                    // up by this same string.
                    NCPin specialTestPoint = new NCPin(testPoint.Number.ToString()) { ExternalHardwareTestPoint = testPoint, IsExternalHardwareTestPoint = true, IsLimitedConcurrency = IsLimitedConcurrency(testPoint) };
                    // For example, test point 12 gets pin "12" on net "SPEA_Test_Point_12".
                    NCNet specialTestPointNet = new NCNet(string.Format("SPEA_Test_Point_{0}", testPoint.Number));
                    specialTestPointNet.AddPin(specialTestPoint);
                    speaTest.AddPin(specialTestPoint);
                    NCBoard.AddNet(specialTestPointNet);
                }

                foreach (TestPoint testPoint in boardTestPoints)
                { // Now connect UUT and SPEA pins.
                    NCPin specialTestPoint = speaTest.Pins[testPoint.Number.ToString()];
                    // Connects the UUT pin, given by board, component reference and pin, to the
                    // matching SPEA pin, and marks the connection as coming from the external
                    // hardware file.
                    ConnectPins connection = new ConnectPins(
                        new PinDescriptor(UutBoardName, testPoint.CptRef, testPoint.PinRef),
                        "",
                        new PinDescriptor(specialTestPoint.Component.Board.Name, specialTestPoint.Component.Reference, specialTestPoint.PinNum),
                        true) { FromExternalHardwareFile = true };
                    Project.AddConnection(connection);
                }
            }
        }

        private void AddPowerAndGroundNets()
        {
            Board board = Project.Boards[UutBoardName];
            var powerSupplyParser = new PowerSupplyListParser();

            // The sets remove duplicate names within one category. A name listed in several sets
            // is applied once per set, in the order power, ground, termination reference.
            HashSet<string> powerNets = new HashSet<string>();
            HashSet<string> groundNets = new HashSet<string>();
            HashSet<string> terminationRefNets = new HashSet<string>();
            powerSupplyParser.Parse(Project.Io, PsListFilePath, powerNets, groundNets, terminationRefNets);

            foreach (string net in powerNets)
            {
                SetNetAsPowerGround(board, net, NetCategory.Power, PowerNet.PowerNetType.Power);
            }

            foreach (string net in groundNets)
            {
                SetNetAsPowerGround(board, net, NetCategory.Ground, PowerNet.PowerNetType.Ground);
            }

            foreach (string net in terminationRefNets)
            {
                SetNetAsPowerGround(board, net, NetCategory.TerminationRef, PowerNet.PowerNetType.TerminationRef);
            }
        }

        private void SetNetAsPowerGround(Board uutBoard, string net, NetCategory category, PowerNet.PowerNetType type)
        {
            // An unknown net name gives null here; it is reported as an error and the remaining
            // nets are still processed.
            NCNet ncNet = uutBoard.NCBoard.Nets[net];
            if (ncNet != null)
            {
                // A PowerNet is added only if none exists under this name, so an existing entry of
                // a different type is kept.
                if (!uutBoard.PowerNets.ContainsKey(net))
                {
                    var powerNet = new PowerNet(type, net);
                    uutBoard.AddPowerNet(powerNet);
                }

                ncNet.SetAsPowerGroundNet(category, true);
            }
            else
            {
                AddError(new Error("Cannot find net {0} which is defined as a {1} in SPEA power supply file", net, category.GetDescription()));
            }
        }
    }
}
