using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.PcolaSoq;
using MELMELIA.Collections;
using MELMELIA.Preamble;
using MELMELIA.XJEase.Preamble.Parser;
// using static MELMELIA.XJEase.Preamble.PreambleTokenExtensions;

namespace MELMELIA.XJEase.Preamble
{
    #pragma warning restore   // Restore warnings
    internal class DeviceFileParser : PreambleParserBase, IDisposable
    {
        private readonly DeviceFile m_deviceFile;

        private const int NoCode = 104;
        private const string yyversion = "1.0-melmelia17";
        private const int StackDepth = 2000;
        private const int StateCount = 221;
        private const int RuleCount = 113;
        private const int ErrorSymbol = 80;
        private const int ActionCount = 336;
        private const int AcceptAction = 335;
        private const int ErrorAction = 334;

        public static DeviceFileCompatVersion DeviceCompatVersion => DeviceFileCompatVersion.DevicePreambleBusNames;

        private DeviceFileCompatVersion m_deviceCompatVersion = DeviceFileCompatVersion.Base;

        private int errcnt;
        private int idx = -1;
        private DeviceFileStackEntry top;
        private DeviceFileStackEntry[] stack;
        private TextWriter m_writer;
        private string m_tracePrompt = "";

        public DeviceFileParser (DeviceFile deviceFile, Stream stream): 
            base(new PreambleLexer( LexerMode.DeviceFile, deviceFile.FileName, stream), deviceFile)
        {
            m_deviceFile = deviceFile;
            m_lexer.Errors.Subscribe(e => Errors.Add(new PreambleErrorRecord(e, true)));
            Initialise();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Uninitialise();
            }

            base.Dispose(disposing);
        }


        public void Parse()
        {
            m_deviceFile.ClearAll();

            try
            {
                while (! m_done)
                {
                    var lexVal = m_lexer.Lex();

                    DeviceFileToken tokenId = lexVal.Value.ToDeviceFileToken();

                    if (tokenId == DeviceFileToken.EOF)
                    {
                        throw new ParseException("Unexpected end of file found.");
                    }
                    else if (tokenId == DeviceFileToken.INVALID)
                    {
                        Errors.Add($"Unexpected character: '{lexVal.RawText}'.", true);
                    }
                    else
                    {
                        Parse(tokenId, lexVal);
                    }

                    if (Errors.Count > 20)
                    {
                        Errors.Add(0, $"Too many errors found, stopping compilation.", /*fatal*/true);    //?? Special errors without file/line (for compiler)
                        break;
                    }
                }
            }
            catch(ParseFailedException)
            {
            }
            catch (ParseException pe)
            {
                Errors.Add($"{pe.Message}", /*fatal*/true);
            }

            ParseFinished();

            if (m_deviceCompatVersion > DeviceFileCompatVersion.Base)
            {
                m_deviceFile.CompatVersion = m_deviceCompatVersion;
            }
        }

        private void ReduceDevicePreamble(string name, 
                                          Dictionary<string,Bus> busses, 
                                          List<DisableDevice> deviceDisable,
                                          List<TestCoverageItem> testCoverage,
                                          List<string> includeFiles,
                                          ConfigVariableCollection configVariables)
        {
            m_lexer.Comments.AddPreambleHeaderComments(m_deviceFile, m_blockStartLine);

            m_deviceFile.Name = name;

            if (busses != null)
            {
                m_deviceFile.AddBusses(busses.Values);
            }

            if (deviceDisable != null)
            {
                m_deviceFile.AddDisableDescriptions(deviceDisable);
            }

            if (testCoverage != null)
            {
                m_deviceFile.AddTestCoverageDescriptions(testCoverage);
            }

            AddIncludeFiles(m_deviceFile, includeFiles);

            if (configVariables != null)
            {
                m_deviceFile.AddConfigVariables(configVariables);
                var errors = m_deviceFile.SetPartNumberSpecificDefaults(configVariables.Defaults);
                foreach(var e in errors)
                {
                    Errors.Add(e, /*fatal*/ false);
                }
            }
        }

        private void CheckConfigConditions(ConfigVariableCollection variables)
        {
            var ev = new ConditionEvaluator(variables);

            foreach (var v in variables)
            {
                try
                {
                    // Validates the conditions
                    ev.Validate(v.Name, v.Condition);
                }
                catch(ConditionParseException e)
                {
                    Errors.Add($"{e.Message}", /*fatal*/ false);
                }
            }
        }

        /*
        - Enum definitions can use numeric or string formatting but should be consistent within themselves. Each value needs a distinct description 
        */
        private IEnumerable<EnumMember<T>> ProcessConfigEnumMembers<T>(string varName, List<(object,string)> enumDef)
        {
            // Need to check the types of member
            var members = new List<EnumMember<T>>();
            for (int i = 0; i < enumDef.Count; i++)
            {
                var v = enumDef[i].Item1;
                if (v.GetType() == typeof(T))
                {
                    var val = (T)v;
                    members.Add(new EnumMember<T>(val, enumDef[i].Item2));
                }
                else
                {
                    Errors.Add($"All enumeration members for {varName} must have the same type", false);
                }
            }

            // Check for duplicates descriptions
            var duplicateDescriptions = enumDef.Duplicates(d => d.Item2);
            foreach(var val in duplicateDescriptions)
            {
                var desc = val.Item2;
                Errors.Add($"Enum variable {varName} has the description \"{desc}\" repeated", false);
            }

            return members;
        }

        private Variable ReduceConfigVariable(string name, VariableType type, 
                                              string description, string helpText, 
                                              Condition condition, BoardConfigValue defaultValue)
        {
            var variable = new Variable(name, type)
            {
                Description = description,
                Help = helpText,
                Condition = condition
            };

            try
            {
                // Maybe don't bother being picky about the type - just go with its type
                if (defaultValue != null)
                {
                    if (defaultValue.IsInteger)
                    {
                        variable.Default = new IntegerConfigValue("", name, defaultValue.Value);
                    }
                    else
                    {
                        variable.Default = new StringConfigValue("", name, defaultValue.Value);
                    }
                }
            }
            catch (System.ArgumentException e)
            {
                Errors.Add($"{e.Message}", false);
            }

            return variable;
        }

        private VariableType CreateConfigEnumType(string varName, List<(object,string)> enumDef)
        {
            if (enumDef.Count == 0)
            {
                Errors.Add($"Enumeration type for {varName} has no members", false);
                return VariableType.Boolean;
            }

            // Check the actual data type of the first one
            if (enumDef[0].Item1 is string)
            {
                var stringMembers = ProcessConfigEnumMembers<string>(varName, enumDef);
                return new StringEnumVariableType(stringMembers);
            }
            
            if (enumDef[0].Item1 is IntValue)
            {
                var intMembers = ProcessConfigEnumMembers<IntValue>(varName, enumDef);
                return new IntegerEnumVariableType(intMembers);
            }

            System.Diagnostics.Trace.Fail("Invalid type found in enum definition list");
            return null;
        }

        private PartSpecificDefaultsSet ReduceDefaultConfigValueSet(List<PartNumber> partNumbers, List<ConfigValue> defaultValues)
        {
            var defaultsSet = new PartSpecificDefaultsSet();

            foreach(var pn in partNumbers)
            {
                try
                {
                    // This can throw if it's already added (we don't want to allow duplicates)
                    defaultsSet.AddPartNumber(pn.Number, pn.Description);
                }
                catch(ArgumentException e)
                {
                    Errors.Add($"{e.Message}", /*isFatal*/ false);
                }
            }

            try
            {
                defaultsSet.AddDefaultValues(defaultValues);
            }
            catch (ArgumentException e)
            {
                Errors.Add($"{e.Message}", /*isFatal*/ false);
            }

            return defaultsSet;
        }

        private void ReducePcolaScores(string scoreString)
        {
            if (PcolaScoreSet.TryParse(scoreString, out PcolaScoreSet scores))
            {
                m_deviceFile.PcolaScores = scores;
            }
            else
            {
                m_deviceFile.Warnings.Add(new Warning(CurrentLocation, 
                        $"Invalid PCOLA scores in device file"));
            }
        }

        protected void Initialise()
        {
            stack = new DeviceFileStackEntry[StackDepth];

            for (var i = 0; i < StackDepth; i++)
            {
                stack[i] = new DeviceFileStackEntry();
            }
        }

        protected void Uninitialise()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        public void EnableTrace(TextWriter writer, string tracePrompt)
        {
            m_writer = writer;
            m_tracePrompt = tracePrompt;
        }

        [Conditional("DEBUG")]
        private void Trace( string format, params object[] args)
        {
            if (m_writer != null)
                {
                m_writer.Write(m_tracePrompt);
                m_writer.WriteLine(format, args);
            }
        }

        [Conditional("DEBUG")]
        private void TraceReduce(string output)
        {
        }

        [Conditional("DEBUG")]
        private void TraceStack()
        {
            var sb = new StringBuilder("Stack:");
            for (var i = 1; i <= idx; i++)
            {
                sb.AppendFormat(" {0}", yyTokenName[stack[i].major]);
            }
        }

        #region Lemon generated parser code
        #pragma warning disable
        [GeneratedCode("lemon", yyversion)]
        private struct MinorType
        {
            public LexVal yy0;
            public List<PinRef> yy1;
            public List<DisableDevice> yy9;
            public List<string> yy10;
            public StringBuilder yy13;
            public PartSpecificDefaultsSet yy16;
            public PartNumber yy17;
            public NcTestCoverage yy22;
            public List<PartNumber> yy27;
            public DisableDevice yy45;
            public VariableType yy47;
            public List<(object,string)> yy57;
            public ConfigVariableCollection yy59;
            public TestCoverageItem yy68;
            public List<TestCoverageItem> yy70;
            public ConfigValue yy72;
            public (object,string) yy77;
            public string yy90;
            public List<PartSpecificDefaultsSet> yy98;
            public Dictionary<string,Bus> yy112;
            public PinRef yy121;
            public BoardConfigValue yy124;
            public Bus yy131;
            public int yy132;
            public bool yy135;
            public Variable yy137;
            public DriveValue yy146;
            public List<ConfigValue> yy164;
            public Condition yy182;
            public int yy207;
            public int yyLineNo;

            public void SetError(int value)
            {
                yy207 = value;
            }

            public void SetLineNumber(LexVal yyminor)
            {
                yyLineNo = yyminor.yyLineNo;
            }
        }

        [GeneratedCode("lemon", yyversion)]
        private static ActionEntry[] yyActionTable = new ActionEntry[]
        {
            new ActionEntry(72,9,-1),
            new ActionEntry(97,335,2),
            new ActionEntry(17,5,-1),
            new ActionEntry(75,3,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(6,8,-1),
            new ActionEntry(71,1,-1),
            new ActionEntry(40,2,-1),
            new ActionEntry(0,221,-1),
            new ActionEntry(20,4,-1),
            new ActionEntry(40,222,-1),
            new ActionEntry(80,6,13),
            new ActionEntry(34,224,-1),
            new ActionEntry(20,7,-1),
            new ActionEntry(40,223,-1),
            new ActionEntry(34,225,-1),
            new ActionEntry(34,10,-1),
            new ActionEntry(1,11,-1),
            new ActionEntry(96,59,21),
            new ActionEntry(89,50,22),
            new ActionEntry(88,12,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(70,13,-1),
            new ActionEntry(32,212,35),
            new ActionEntry(81,171,-1),
            new ActionEntry(82,169,36),
            new ActionEntry(83,173,-1),
            new ActionEntry(84,175,-1),
            new ActionEntry(85,177,38),
            new ActionEntry(38,179,-1),
            new ActionEntry(16,209,-1),
            new ActionEntry(2,218,-1),
            new ActionEntry(9,206,-1),
            new ActionEntry(37,215,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(95,14,-1),
            new ActionEntry(78,15,45),
            new ActionEntry(18,152,-1),
            new ActionEntry(100,16,47),
            new ActionEntry(44,130,-1),
            new ActionEntry(23,119,-1),
            new ActionEntry(87,17,48),
            new ActionEntry(64,19,51),
            new ActionEntry(62,18,-1),
            new ActionEntry(20,226,-1),
            new ActionEntry(24,21,54),
            new ActionEntry(20,270,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(63,20,-1),
            new ActionEntry(20,268,-1),
            new ActionEntry(60,22,-1),
            new ActionEntry(45,61,-1),
            new ActionEntry(20,298,-1),
            new ActionEntry(13,26,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(67,23,-1),
            new ActionEntry(20,24,-1),
            new ActionEntry(40,25,-1),
            new ActionEntry(20,271,-1),
            new ActionEntry(68,27,-1),
            new ActionEntry(20,28,-1),
            new ActionEntry(14,31,-1),
            new ActionEntry(66,30,69),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,29,-1),
            new ActionEntry(20,299,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(36,32,-1),
            new ActionEntry(91,33,-1),
            new ActionEntry(96,59,80),
            new ActionEntry(89,50,82),
            new ActionEntry(90,54,-1),
            new ActionEntry(88,55,-1),
            new ActionEntry(20,34,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,35,-1),
            new ActionEntry(15,36,-1),
            new ActionEntry(69,37,-1),
            new ActionEntry(20,38,-1),
            new ActionEntry(65,42,90),
            new ActionEntry(33,43,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,39,-1),
            new ActionEntry(20,40,-1),
            new ActionEntry(40,41,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,53,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(52,44,-1),
            new ActionEntry(29,51,-1),
            new ActionEntry(46,52,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,45,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(42,47,-1),
            new ActionEntry(39,49,-1),
            new ActionEntry(39,48,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,331,-1),
            new ActionEntry(40,332,-1),
            new ActionEntry(40,333,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,56,119),
            new ActionEntry(89,50,-1),
            new ActionEntry(40,58,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,57,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(61,62,-1),
            new ActionEntry(43,117,128),
            new ActionEntry(3,116,-1),
            new ActionEntry(20,63,-1),
            new ActionEntry(59,66,127),
            new ActionEntry(28,115,129),
            new ActionEntry(53,65,134),
            new ActionEntry(22,118,-1),
            new ActionEntry(21,88,-1),
            new ActionEntry(40,64,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(33,67,-1),
            new ActionEntry(56,68,140),
            new ActionEntry(16,85,-1),
            new ActionEntry(26,80,-1),
            new ActionEntry(57,69,-1),
            new ActionEntry(54,70,144),
            new ActionEntry(10,77,-1),
            new ActionEntry(20,296,146),
            new ActionEntry(12,74,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(55,71,-1),
            new ActionEntry(20,72,-1),
            new ActionEntry(40,73,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,53,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(52,75,-1),
            new ActionEntry(29,51,-1),
            new ActionEntry(46,52,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,76,-1),
            new ActionEntry(20,297,-1),
            new ActionEntry(96,78,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,79,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,84,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(58,81,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(96,83,174),
            new ActionEntry(89,50,-1),
            new ActionEntry(40,82,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,86,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,87,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(33,89,-1),
            new ActionEntry(56,90,187),
            new ActionEntry(16,85,-1),
            new ActionEntry(26,80,-1),
            new ActionEntry(57,91,-1),
            new ActionEntry(10,77,-1),
            new ActionEntry(45,288,-1),
            new ActionEntry(54,92,190),
            new ActionEntry(104,0,-1),
            new ActionEntry(45,97,-1),
            new ActionEntry(49,93,194),
            new ActionEntry(20,296,197),
            new ActionEntry(12,74,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(55,94,-1),
            new ActionEntry(20,95,-1),
            new ActionEntry(40,96,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(51,98,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(89,102,-1),
            new ActionEntry(50,101,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(20,99,-1),
            new ActionEntry(29,106,-1),
            new ActionEntry(46,110,-1),
            new ActionEntry(39,114,-1),
            new ActionEntry(40,100,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,103,-1),
            new ActionEntry(96,104,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,105,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,107,-1),
            new ActionEntry(96,108,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,109,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,111,-1),
            new ActionEntry(96,112,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,113,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(42,47,-1),
            new ActionEntry(33,278,-1),
            new ActionEntry(33,279,-1),
            new ActionEntry(33,280,-1),
            new ActionEntry(33,281,-1),
            new ActionEntry(86,120,242),
            new ActionEntry(80,127,-1),
            new ActionEntry(80,125,245),
            new ActionEntry(89,123,-1),
            new ActionEntry(20,121,-1),
            new ActionEntry(39,114,-1),
            new ActionEntry(40,122,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,124,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,126,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(20,128,-1),
            new ActionEntry(40,129,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(11,131,-1),
            new ActionEntry(80,149,-1),
            new ActionEntry(99,132,-1),
            new ActionEntry(96,59,262),
            new ActionEntry(89,50,264),
            new ActionEntry(98,135,-1),
            new ActionEntry(88,136,265),
            new ActionEntry(20,133,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(80,147,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,134,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,137,-1),
            new ActionEntry(40,261,-1),
            new ActionEntry(41,142,273),
            new ActionEntry(25,146,-1),
            new ActionEntry(35,143,275),
            new ActionEntry(27,144,-1),
            new ActionEntry(101,140,-1),
            new ActionEntry(102,138,-1),
            new ActionEntry(31,145,-1),
            new ActionEntry(40,139,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,261,-1),
            new ActionEntry(41,142,283),
            new ActionEntry(25,146,-1),
            new ActionEntry(35,143,285),
            new ActionEntry(27,144,-1),
            new ActionEntry(101,140,-1),
            new ActionEntry(102,141,-1),
            new ActionEntry(31,145,-1),
            new ActionEntry(40,262,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,148,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(20,150,-1),
            new ActionEntry(40,151,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(17,153,-1),
            new ActionEntry(80,166,-1),
            new ActionEntry(77,154,-1),
            new ActionEntry(96,59,305),
            new ActionEntry(89,50,306),
            new ActionEntry(88,158,308),
            new ActionEntry(33,60,-1),
            new ActionEntry(76,157,309),
            new ActionEntry(80,164,-1),
            new ActionEntry(20,155,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,156,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,159,-1),
            new ActionEntry(47,163,-1),
            new ActionEntry(29,162,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(79,160,315),
            new ActionEntry(40,161,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,252,-1),
            new ActionEntry(40,253,-1),
            new ActionEntry(40,165,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(20,167,-1),
            new ActionEntry(40,168,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,170,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,172,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,174,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,176,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,178,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(80,203,-1),
            new ActionEntry(93,180,-1),
            new ActionEntry(96,59,342),
            new ActionEntry(89,50,343),
            new ActionEntry(88,184,345),
            new ActionEntry(33,60,-1),
            new ActionEntry(92,183,346),
            new ActionEntry(80,201,-1),
            new ActionEntry(20,181,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,182,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,185,-1),
            new ActionEntry(96,59,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(73,200,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(88,191,-1),
            new ActionEntry(89,50,354),
            new ActionEntry(74,186,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(29,198,-1),
            new ActionEntry(94,190,-1),
            new ActionEntry(47,199,-1),
            new ActionEntry(40,187,369),
            new ActionEntry(8,188,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(96,59,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(73,189,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(88,191,-1),
            new ActionEntry(89,50,373),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(29,198,-1),
            new ActionEntry(94,190,-1),
            new ActionEntry(47,199,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(19,192,-1),
            new ActionEntry(96,59,392),
            new ActionEntry(89,50,393),
            new ActionEntry(88,194,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(29,198,-1),
            new ActionEntry(94,193,-1),
            new ActionEntry(47,199,394),
            new ActionEntry(104,0,-1),
            new ActionEntry(19,195,-1),
            new ActionEntry(96,59,402),
            new ActionEntry(89,50,403),
            new ActionEntry(88,197,-1),
            new ActionEntry(33,60,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(29,198,-1),
            new ActionEntry(94,196,-1),
            new ActionEntry(47,199,404),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(40,202,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(20,204,-1),
            new ActionEntry(40,205,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(1,207,-1),
            new ActionEntry(29,208,-1),
            new ActionEntry(40,310,-1),
            new ActionEntry(1,210,-1),
            new ActionEntry(96,211,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,311,-1),
            new ActionEntry(1,213,-1),
            new ActionEntry(29,214,-1),
            new ActionEntry(40,312,-1),
            new ActionEntry(1,216,-1),
            new ActionEntry(96,217,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,313,-1),
            new ActionEntry(1,219,-1),
            new ActionEntry(96,220,-1),
            new ActionEntry(89,50,-1),
            new ActionEntry(104,0,-1),
            new ActionEntry(39,46,-1),
            new ActionEntry(40,324,-1),
        };

        [GeneratedCode("lemon", yyversion)]
        private static yyStateEntry[] yyStateTable = new yyStateEntry[]
        {
            new yyStateEntry(0,7,334),
            new yyStateEntry(8,0,334),
            new yyStateEntry(9,0,334),
            new yyStateEntry(10,0,334),
            new yyStateEntry(11,0,334),
            new yyStateEntry(12,1,334),
            new yyStateEntry(14,0,334),
            new yyStateEntry(15,0,334),
            new yyStateEntry(16,0,334),
            new yyStateEntry(17,0,334),
            new yyStateEntry(18,0,334),
            new yyStateEntry(19,7,334),
            new yyStateEntry(27,0,227),
            new yyStateEntry(28,15,233),
            new yyStateEntry(44,1,245),
            new yyStateEntry(46,1,254),
            new yyStateEntry(48,1,325),
            new yyStateEntry(50,1,269),
            new yyStateEntry(52,0,334),
            new yyStateEntry(53,3,334),
            new yyStateEntry(57,0,334),
            new yyStateEntry(58,1,272),
            new yyStateEntry(60,3,334),
            new yyStateEntry(64,0,334),
            new yyStateEntry(65,0,334),
            new yyStateEntry(66,0,334),
            new yyStateEntry(67,0,300),
            new yyStateEntry(68,3,334),
            new yyStateEntry(72,0,334),
            new yyStateEntry(73,0,334),
            new yyStateEntry(74,0,301),
            new yyStateEntry(75,0,334),
            new yyStateEntry(76,0,303),
            new yyStateEntry(77,7,334),
            new yyStateEntry(85,0,334),
            new yyStateEntry(86,0,334),
            new yyStateEntry(87,0,307),
            new yyStateEntry(88,3,334),
            new yyStateEntry(92,0,334),
            new yyStateEntry(93,0,334),
            new yyStateEntry(94,0,334),
            new yyStateEntry(95,0,302),
            new yyStateEntry(96,0,308),
            new yyStateEntry(97,7,334),
            new yyStateEntry(105,0,334),
            new yyStateEntry(106,0,309),
            new yyStateEntry(107,1,334),
            new yyStateEntry(109,0,334),
            new yyStateEntry(110,0,317),
            new yyStateEntry(111,0,319),
            new yyStateEntry(112,0,318),
            new yyStateEntry(113,0,334),
            new yyStateEntry(114,0,334),
            new yyStateEntry(115,0,334),
            new yyStateEntry(116,0,304),
            new yyStateEntry(117,3,334),
            new yyStateEntry(121,0,334),
            new yyStateEntry(122,0,305),
            new yyStateEntry(123,0,306),
            new yyStateEntry(124,0,320),
            new yyStateEntry(125,0,321),
            new yyStateEntry(126,0,274),
            new yyStateEntry(127,7,334),
            new yyStateEntry(135,0,334),
            new yyStateEntry(136,0,273),
            new yyStateEntry(137,0,275),
            new yyStateEntry(138,0,334),
            new yyStateEntry(139,1,282),
            new yyStateEntry(141,1,284),
            new yyStateEntry(143,1,288),
            new yyStateEntry(145,3,334),
            new yyStateEntry(149,0,334),
            new yyStateEntry(150,0,334),
            new yyStateEntry(151,0,276),
            new yyStateEntry(152,7,334),
            new yyStateEntry(160,0,334),
            new yyStateEntry(161,0,334),
            new yyStateEntry(162,3,334),
            new yyStateEntry(166,0,334),
            new yyStateEntry(167,0,289),
            new yyStateEntry(168,3,334),
            new yyStateEntry(172,3,334),
            new yyStateEntry(176,0,285),
            new yyStateEntry(177,0,287),
            new yyStateEntry(178,0,286),
            new yyStateEntry(179,3,334),
            new yyStateEntry(183,0,334),
            new yyStateEntry(184,0,283),
            new yyStateEntry(185,0,334),
            new yyStateEntry(186,1,282),
            new yyStateEntry(188,1,284),
            new yyStateEntry(190,3,334),
            new yyStateEntry(194,1,334),
            new yyStateEntry(196,3,334),
            new yyStateEntry(200,0,334),
            new yyStateEntry(201,0,334),
            new yyStateEntry(202,0,277),
            new yyStateEntry(203,0,291),
            new yyStateEntry(204,7,334),
            new yyStateEntry(212,0,334),
            new yyStateEntry(213,0,290),
            new yyStateEntry(214,0,292),
            new yyStateEntry(215,0,334),
            new yyStateEntry(216,3,334),
            new yyStateEntry(220,0,334),
            new yyStateEntry(221,0,293),
            new yyStateEntry(222,0,334),
            new yyStateEntry(223,3,334),
            new yyStateEntry(227,0,334),
            new yyStateEntry(228,0,294),
            new yyStateEntry(229,0,334),
            new yyStateEntry(230,3,334),
            new yyStateEntry(234,0,334),
            new yyStateEntry(235,0,295),
            new yyStateEntry(236,0,334),
            new yyStateEntry(237,0,334),
            new yyStateEntry(238,0,334),
            new yyStateEntry(239,0,334),
            new yyStateEntry(240,0,334),
            new yyStateEntry(241,1,328),
            new yyStateEntry(243,3,334),
            new yyStateEntry(247,0,334),
            new yyStateEntry(248,0,326),
            new yyStateEntry(249,0,334),
            new yyStateEntry(250,0,329),
            new yyStateEntry(251,0,334),
            new yyStateEntry(252,0,330),
            new yyStateEntry(253,0,334),
            new yyStateEntry(254,0,334),
            new yyStateEntry(255,0,327),
            new yyStateEntry(256,0,334),
            new yyStateEntry(257,1,257),
            new yyStateEntry(259,7,334),
            new yyStateEntry(267,0,334),
            new yyStateEntry(268,0,255),
            new yyStateEntry(269,0,258),
            new yyStateEntry(270,0,334),
            new yyStateEntry(271,7,334),
            new yyStateEntry(279,0,334),
            new yyStateEntry(280,0,259),
            new yyStateEntry(281,7,334),
            new yyStateEntry(289,0,334),
            new yyStateEntry(290,0,263),
            new yyStateEntry(291,0,264),
            new yyStateEntry(292,0,265),
            new yyStateEntry(293,0,266),
            new yyStateEntry(294,0,267),
            new yyStateEntry(295,0,334),
            new yyStateEntry(296,0,260),
            new yyStateEntry(297,0,334),
            new yyStateEntry(298,0,334),
            new yyStateEntry(299,0,256),
            new yyStateEntry(300,0,334),
            new yyStateEntry(301,1,248),
            new yyStateEntry(303,7,334),
            new yyStateEntry(311,0,334),
            new yyStateEntry(312,0,246),
            new yyStateEntry(313,0,249),
            new yyStateEntry(314,0,334),
            new yyStateEntry(315,3,334),
            new yyStateEntry(319,0,334),
            new yyStateEntry(320,0,250),
            new yyStateEntry(321,0,334),
            new yyStateEntry(322,0,334),
            new yyStateEntry(323,0,334),
            new yyStateEntry(324,0,251),
            new yyStateEntry(325,0,334),
            new yyStateEntry(326,0,334),
            new yyStateEntry(327,0,247),
            new yyStateEntry(328,0,334),
            new yyStateEntry(329,0,228),
            new yyStateEntry(330,0,334),
            new yyStateEntry(331,0,229),
            new yyStateEntry(332,0,334),
            new yyStateEntry(333,0,230),
            new yyStateEntry(334,0,334),
            new yyStateEntry(335,0,231),
            new yyStateEntry(336,0,334),
            new yyStateEntry(337,0,232),
            new yyStateEntry(338,1,236),
            new yyStateEntry(340,7,334),
            new yyStateEntry(348,0,334),
            new yyStateEntry(349,0,234),
            new yyStateEntry(350,0,237),
            new yyStateEntry(351,0,334),
            new yyStateEntry(352,15,334),
            new yyStateEntry(368,1,334),
            new yyStateEntry(370,0,238),
            new yyStateEntry(371,15,334),
            new yyStateEntry(387,0,241),
            new yyStateEntry(388,0,242),
            new yyStateEntry(389,0,314),
            new yyStateEntry(390,7,334),
            new yyStateEntry(398,0,243),
            new yyStateEntry(399,0,314),
            new yyStateEntry(400,7,334),
            new yyStateEntry(408,0,244),
            new yyStateEntry(409,0,314),
            new yyStateEntry(410,0,315),
            new yyStateEntry(411,0,316),
            new yyStateEntry(412,0,240),
            new yyStateEntry(413,0,334),
            new yyStateEntry(414,0,239),
            new yyStateEntry(415,0,334),
            new yyStateEntry(416,0,334),
            new yyStateEntry(417,0,235),
            new yyStateEntry(418,0,334),
            new yyStateEntry(419,0,334),
            new yyStateEntry(420,0,334),
            new yyStateEntry(421,0,334),
            new yyStateEntry(422,3,334),
            new yyStateEntry(426,0,334),
            new yyStateEntry(427,0,334),
            new yyStateEntry(428,0,334),
            new yyStateEntry(429,0,334),
            new yyStateEntry(430,0,334),
            new yyStateEntry(431,3,334),
            new yyStateEntry(435,0,334),
            new yyStateEntry(436,0,334),
            new yyStateEntry(437,3,334),
            new yyStateEntry(441,0,334),
        };

        [GeneratedCode("lemon", yyversion)]
        private static readonly string[] yyTokenName =
        {
        "$",
        "ASSIGN",
        "AUTHOR",
        "BOOLEAN",
        "BOOL_FALSE",
        "BOOL_TRUE",
        "CIRCUIT",
        "CODE",
        "COMMA",
        "COMPAT_VERSION",
        "CONDITION",
        "COVERAGE",
        "DEFAULT",
        "DEFAULTS",
        "DEFAULT_SET",
        "DEFAULT_VALUES",
        "DESCRIPTION",
        "DEVICE",
        "DISABLE",
        "DOT",
        "END",
        "ENUM",
        "FILENAME",
        "FILES",
        "FILE_CONFIG",
        "FUNCTIONAL",
        "HELP",
        "HI",
        "INT",
        "INTEGER",
        "INVALID",
        "LO",
        "MAJOR_VERSION",
        "NAME",
        "NAME_T",
        "OPEN",
        "PART_NUMBERS",
        "PCOLA",
        "PINS",
        "QUOTE",
        "SEMICOLON",
        "SHORTS",
        "STRING",
        "STRING_T",
        "TEST",
        "VALUES",
        "WIDE_INTEGER",
        "Z",
        "boolean",
        "configEnumDefinition",
        "configEnumMember",
        "configEnumMembers",
        "configValue",
        "configVariable",
        "configVariableCondition",
        "configVariableDefault",
        "configVariableDescription",
        "configVariableHelp",
        "configVariableHelpStrings",
        "configVariableType",
        "configVariables",
        "configVariablesList",
        "configuration",
        "configurationBlock",
        "configurationStart",
        "defaultConfigValue",
        "defaultConfigValueSet",
        "defaultConfigValues",
        "defaultConfigValuesList",
        "defaultsList",
        "deviceFields",
        "deviceFile",
        "deviceFileStart",
        "devicePin",
        "devicePinList",
        "devicePreamble",
        "disableEntry",
        "disableList",
        "disableStatement",
        "disableValue",
        "error",
        "fieldAuthor",
        "fieldCompatVersion",
        "fieldDescription",
        "fieldMajorVersion",
        "fieldPcolaScores",
        "includeFileList",
        "includeFiles",
        "name",
        "nonemptyString",
        "partNumber",
        "partNumbersList",
        "pinAssignment",
        "pinAssignmentList",
        "pinNum",
        "pinsStatement",
        "quotedString",
        "sourceFile",
        "testEntry",
        "testList",
        "testStatement",
        "testValue",
        "testValues",
        };

        [GeneratedCode("lemon", yyversion)]
        private static readonly YYRULEINFO[] yyRuleInfo = new YYRULEINFO[]
        {
        new YYRULEINFO(97,2),
        new YYRULEINFO(71,2),
        new YYRULEINFO(71,3),
        new YYRULEINFO(72,1),
        new YYRULEINFO(72,1),
        new YYRULEINFO(75,10),
        new YYRULEINFO(70,0),
        new YYRULEINFO(70,3),
        new YYRULEINFO(70,3),
        new YYRULEINFO(70,3),
        new YYRULEINFO(70,3),
        new YYRULEINFO(70,3),
        new YYRULEINFO(95,0),
        new YYRULEINFO(95,4),
        new YYRULEINFO(95,4),
        new YYRULEINFO(93,0),
        new YYRULEINFO(93,2),
        new YYRULEINFO(92,4),
        new YYRULEINFO(92,2),
        new YYRULEINFO(74,1),
        new YYRULEINFO(74,3),
        new YYRULEINFO(73,1),
        new YYRULEINFO(73,3),
        new YYRULEINFO(73,5),
        new YYRULEINFO(78,0),
        new YYRULEINFO(78,5),
        new YYRULEINFO(78,5),
        new YYRULEINFO(77,0),
        new YYRULEINFO(77,2),
        new YYRULEINFO(76,4),
        new YYRULEINFO(76,2),
        new YYRULEINFO(79,1),
        new YYRULEINFO(79,1),
        new YYRULEINFO(100,0),
        new YYRULEINFO(100,5),
        new YYRULEINFO(100,5),
        new YYRULEINFO(99,0),
        new YYRULEINFO(99,2),
        new YYRULEINFO(98,4),
        new YYRULEINFO(98,2),
        new YYRULEINFO(102,0),
        new YYRULEINFO(102,2),
        new YYRULEINFO(101,1),
        new YYRULEINFO(101,1),
        new YYRULEINFO(101,1),
        new YYRULEINFO(101,1),
        new YYRULEINFO(101,1),
        new YYRULEINFO(62,2),
        new YYRULEINFO(64,0),
        new YYRULEINFO(63,0),
        new YYRULEINFO(63,5),
        new YYRULEINFO(60,0),
        new YYRULEINFO(60,4),
        new YYRULEINFO(61,0),
        new YYRULEINFO(61,2),
        new YYRULEINFO(53,8),
        new YYRULEINFO(53,9),
        new YYRULEINFO(59,1),
        new YYRULEINFO(59,1),
        new YYRULEINFO(59,1),
        new YYRULEINFO(59,1),
        new YYRULEINFO(56,0),
        new YYRULEINFO(56,3),
        new YYRULEINFO(57,0),
        new YYRULEINFO(57,3),
        new YYRULEINFO(58,1),
        new YYRULEINFO(58,2),
        new YYRULEINFO(54,0),
        new YYRULEINFO(54,3),
        new YYRULEINFO(49,4),
        new YYRULEINFO(51,0),
        new YYRULEINFO(51,2),
        new YYRULEINFO(50,4),
        new YYRULEINFO(50,4),
        new YYRULEINFO(50,4),
        new YYRULEINFO(55,0),
        new YYRULEINFO(55,3),
        new YYRULEINFO(67,0),
        new YYRULEINFO(67,4),
        new YYRULEINFO(68,0),
        new YYRULEINFO(68,2),
        new YYRULEINFO(66,11),
        new YYRULEINFO(91,0),
        new YYRULEINFO(91,2),
        new YYRULEINFO(90,3),
        new YYRULEINFO(90,2),
        new YYRULEINFO(69,0),
        new YYRULEINFO(69,2),
        new YYRULEINFO(65,3),
        new YYRULEINFO(82,3),
        new YYRULEINFO(83,3),
        new YYRULEINFO(84,3),
        new YYRULEINFO(85,3),
        new YYRULEINFO(94,1),
        new YYRULEINFO(94,1),
        new YYRULEINFO(94,1),
        new YYRULEINFO(89,3),
        new YYRULEINFO(96,1),
        new YYRULEINFO(96,2),
        new YYRULEINFO(88,1),
        new YYRULEINFO(88,1),
        new YYRULEINFO(48,1),
        new YYRULEINFO(48,1),
        new YYRULEINFO(81,3),
        new YYRULEINFO(87,0),
        new YYRULEINFO(87,4),
        new YYRULEINFO(87,4),
        new YYRULEINFO(86,0),
        new YYRULEINFO(86,3),
        new YYRULEINFO(86,3),
        new YYRULEINFO(52,1),
        new YYRULEINFO(52,1),
        new YYRULEINFO(52,1),
        };
#pragma warning restore  // Restore warnings

        [GeneratedCode("lemon", yyversion)]
        private struct ActionEntry
        {
            public readonly int Lookahead;
            public readonly int Action;
            public readonly int Next;

            public ActionEntry(int lookahead, int action, int next)
            {
                Lookahead = lookahead;
                Action = action;
                Next = next;
            }
        }

        [GeneratedCode("lemon", yyversion)]
        private class yyStateEntry
        {
            public int HashtblStart;
            public int Mask;
            public int ActionDefault;

            public yyStateEntry(int hashtblStart, int mask, int actionDefault)
            {
                HashtblStart = hashtblStart;
                Mask = mask;
                ActionDefault = actionDefault;
            }
        }

        [GeneratedCode("lemon", yyversion)]
        private class DeviceFileStackEntry
        {
            public int stateno;
            public int major;
            public MinorType minor;
        }

        [GeneratedCode("lemon", yyversion)]
        private class YYRULEINFO
        {
            public readonly int lhs;
            public readonly int nrhs;

            public YYRULEINFO(int lhs, int nrhs)
            {
                this.lhs = lhs;
                this.nrhs = nrhs;
            }
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_destructor(int yymajor, MinorType yypminor)
        {
        }

        [GeneratedCode("lemon", yyversion)]
        private int yy_pop_parser_stack()
        {
            if (idx < 0)
            {
                return 0;
            }

            Trace("parser pops {0}", yyTokenName[top.major]);

            var yyMajor = top.major;
            yy_destructor(yyMajor, top.minor);
            idx--;
            if (idx >= 0)
            {
                top = stack[idx];
            }
            return yyMajor;
        }

        [GeneratedCode("lemon", yyversion)]
        private int yy_find_parser_action(int iLookAhead)
        {
            var state = yyStateTable[top.stateno];

            if (iLookAhead != NoCode)
            {
                var current = yyActionTable[state.HashtblStart + (iLookAhead & state.Mask)];
                for (;;)
                {
                    if (current.Lookahead == iLookAhead)
                    {
                        return current.Action;
                    }

                    if (current.Next < 0)
                    {
                        break;
                    }
                    current = yyActionTable[current.Next];
                }
            }
            else if (state.Mask != 0 || yyActionTable[state.HashtblStart].Lookahead != NoCode)
            {
                Trace("No lookahead action");
                return ActionCount;
            }

            return state.ActionDefault;
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_shift(int yyNewState, int yyMajor, MinorType yypMinor)
        {
            idx++;
            top = stack[idx];
            if (idx >= StackDepth)
            {
                idx--;
                top = stack[idx];
                while (idx >= 0)
                {
                    yy_pop_parser_stack();
                }

                Errors.Add($"Parser stack overflow.", /*fatal*/true);    //?? Special errors without file/line (for compiler)
                throw new ParseFailedException();
            }

            top.stateno = yyNewState;
            top.major = yyMajor;
            top.minor = yypMinor;

            Trace("Shift under {0} <{1}>", yyTokenName[top.major], m_lexer.yytext);
            TraceStack();
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_reduce(int yyruleno)
        {
            var yygotominor = new MinorType();
#pragma warning disable
            var yymsp = stack;
            var yysp = idx;
            switch (yyruleno)
            {
                case 1:
                    {
                        m_done = true;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 2:
                    {
                        m_done = true;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 3:
                    {
                        m_blockStartLine = yymsp[yysp].minor.yyLineNo; 
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 4:
                    {
                        throw new ParseException("Unexpected project file");
                    }
                    break;
                case 5:
                    {
                        ReduceDevicePreamble(yymsp[yysp-6].minor.yy90, yymsp[yysp-4].minor.yy112, yymsp[yysp-3].minor.yy9, yymsp[yysp-2].minor.yy70, yymsp[yysp-1].minor.yy10, yymsp[yysp].minor.yy59);
                        yygotominor.yyLineNo = yymsp[yysp-9].minor.yyLineNo;
                    }
                    break;
                case 8:
                    {
                        m_deviceFile.Author = yymsp[yysp-1].minor.yy90;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 9:
                    {
                        m_deviceFile.Description = yymsp[yysp-1].minor.yy90;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 10:
                    {
                        m_deviceFile.MajorVersion = yymsp[yysp-1].minor.yy132;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 11:
                    {
                        ReducePcolaScores( yymsp[yysp-1].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 12:
                    {
                        yygotominor.yy112 = null;
                    }
                    break;
                case 13:
                    {
                        yygotominor.yy112 = yymsp[yysp-2].minor.yy112;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 14:
                    {
                        yygotominor.yy112 = null;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 15:
                    {
                        yygotominor.yy112 = new Dictionary<string,Bus>();
                    }
                    break;
                case 16:
                    {
                        if (yymsp[yysp].minor.yy131 != null)
                        {
                            if (yymsp[yysp-1].minor.yy112.ContainsKey(yymsp[yysp].minor.yy131.Name))
                            {
                                Errors.Add(yymsp[yysp].minor.yy131.Location, $"Duplicate bus name '{yymsp[yysp].minor.yy131.Name}' in PINS LIST.", /*fatal*/true);
                            }
                            else
                            {
                                yymsp[yysp-1].minor.yy112.Add(yymsp[yysp].minor.yy131.Name, yymsp[yysp].minor.yy131);
                            }
                        }

                        yygotominor.yy112 = yymsp[yysp-1].minor.yy112;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 17:
                    {
                        yygotominor.yy131 = new Bus(yymsp[yysp-3].minor.yy90, yymsp[yysp-1].minor.yy1); ObjectCreated(yygotominor.yy131, yymsp[yysp-3].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 18:
                    {
                        yygotominor.yy131 = null;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 19:
                    {
                        yygotominor.yy1 = new List<PinRef>(1) {yymsp[yysp].minor.yy121};
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 20:
                    {
                        yymsp[yysp-2].minor.yy1.Add(yymsp[yysp].minor.yy121);
                        yygotominor.yy1 = yymsp[yysp-2].minor.yy1;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 21:
                    {
                        yygotominor.yy121 = new PinRef(yymsp[yysp].minor.yy90); ObjectCreated(yygotominor.yy121, yymsp[yysp].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 22:
                    {
                        yygotominor.yy121 = new PinRef(yymsp[yysp-2].minor.yy90, yymsp[yysp].minor.yy90); ObjectCreated(yygotominor.yy121, yymsp[yysp-2].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 23:
                    {
                        yygotominor.yy121 = new PinRef(yymsp[yysp-4].minor.yy90, yymsp[yysp-2].minor.yy90, yymsp[yysp].minor.yy90); ObjectCreated(yygotominor.yy121, yymsp[yysp-4].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 24:
                    {
                        yygotominor.yy9 = null;
                    }
                    break;
                case 25:
                    {
                        yygotominor.yy9 = yymsp[yysp-2].minor.yy9;
                        yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 26:
                    {
                        yygotominor.yy9 = null;
                        yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 27:
                    {
                        yygotominor.yy9 = new List<DisableDevice>();
                    }
                    break;
                case 28:
                    {
                        if (yymsp[yysp].minor.yy45 != null)
                        {
                            yymsp[yysp-1].minor.yy9.Add(yymsp[yysp].minor.yy45);
                        }

                        yygotominor.yy9 = yymsp[yysp-1].minor.yy9;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 29:
                    {
                        yygotominor.yy45 = new DisableDevice(yymsp[yysp-3].minor.yy90, yymsp[yysp-1].minor.yy146); ObjectCreated(yygotominor.yy45, yymsp[yysp-3].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 30:
                    {
                        yygotominor.yy45 = null;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 31:
                    {
                        switch (yymsp[yysp].minor.yy0.ConstantInt)
                        {
                            case 0:  // low value
                                yygotominor.yy146 = DriveValue.DriveLow;
                                break;
                            case 1:  // high value
                                yygotominor.yy146 = DriveValue.DriveHigh;
                                break;
                            default:
                                Errors.Add($"Disable value must be 0, 1 or Z", /*fatal?*/ false);
                                break;
                        }
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 32:
                    {
                        yygotominor.yy146 = DriveValue.DriveHighZ;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 33:
                    {
                        yygotominor.yy70 = null;
                    }
                    break;
                case 34:
                    {
                        yygotominor.yy70 = yymsp[yysp-2].minor.yy70;
                        yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 35:
                    {
                        yygotominor.yy70 = null;
                        yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 36:
                    {
                        yygotominor.yy70 = new List<TestCoverageItem>();
                    }
                    break;
                case 37:
                    {
                        if (yymsp[yysp].minor.yy68 != null)
                        {
                            yymsp[yysp-1].minor.yy70.Add(yymsp[yysp].minor.yy68);
                        }

                        yygotominor.yy70 = yymsp[yysp-1].minor.yy70;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 38:
                    {
                        yygotominor.yy68 = new TestCoverageItem(yymsp[yysp-3].minor.yy90, yymsp[yysp-1].minor.yy22); ObjectCreated(yygotominor.yy68, yymsp[yysp-3].minor.yyLineNo); yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 39:
                    {
                        yygotominor.yy68 = null;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 40:
                    {
                        yygotominor.yy22 = NcTestCoverage.None;
                    }
                    break;
                case 41:
                    {
                        yygotominor.yy22 = yymsp[yysp-1].minor.yy22 | yymsp[yysp].minor.yy22;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 42:
                    {
                        yygotominor.yy22 = NcTestCoverage.Functional;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 43:
                    {
                        yygotominor.yy22 = NcTestCoverage.ControlQuiescence;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 44:
                    {
                        yygotominor.yy22 = NcTestCoverage.Shorts;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 45:
                    {
                        yygotominor.yy22 = NcTestCoverage.Opens;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 46:
                    {
                        yygotominor.yy22 = NcTestCoverage.Integrity;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 47:
                    {
                        yygotominor.yy59 = yymsp[yysp].minor.yy59; m_lexer.EndConfigSection();
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 48:
                    { 
                        m_lexer.StartConfigSection();
                    }
                    break;
                case 49:
                    {
                        yygotominor.yy59 = null;
                    }
                    break;
                case 50:
                    {
                        CheckConfigConditions(yymsp[yysp-3].minor.yy59); yymsp[yysp-3].minor.yy59.Defaults = yymsp[yysp-2].minor.yy98; yygotominor.yy59 = yymsp[yysp-3].minor.yy59;
                        yygotominor.yyLineNo = yymsp[yysp-4].minor.yyLineNo;
                    }
                    break;
                case 51:
                    {
                        yygotominor.yy59 = new ConfigVariableCollection();
                    }
                    break;
                case 52:
                    {
                        yygotominor.yy59 = yymsp[yysp-2].minor.yy59;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 53:
                    {
                        yygotominor.yy59 = new ConfigVariableCollection();
                    }
                    break;
                case 54:
                    { 
                        if (yymsp[yysp-1].minor.yy59.Contains(yymsp[yysp].minor.yy137.Key))
                        {
                            Errors.Add($"Variable {yymsp[yysp].minor.yy137.Name} defined twice",/*isFatal*/ false);
                        }
                        else
                        {
                            yymsp[yysp-1].minor.yy59.Add(yymsp[yysp].minor.yy137);
                        }
                        yygotominor.yy59 = yymsp[yysp-1].minor.yy59;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 55:
                    { yygotominor.yy137 = ReduceConfigVariable(yymsp[yysp-6].minor.yy0.String, yymsp[yysp-7].minor.yy47, yymsp[yysp-5].minor.yy90, yymsp[yysp-4].minor.yy90, yymsp[yysp-3].minor.yy182, yymsp[yysp-2].minor.yy124);
                        yygotominor.yyLineNo = yymsp[yysp-7].minor.yyLineNo;
                    }
                    break;
                case 56:
                    {
                        yygotominor.yy137 = ReduceConfigVariable(yymsp[yysp-7].minor.yy0.String, CreateConfigEnumType(yymsp[yysp-7].minor.yy0.String, yymsp[yysp-3].minor.yy57), yymsp[yysp-6].minor.yy90, yymsp[yysp-5].minor.yy90, yymsp[yysp-4].minor.yy182, yymsp[yysp-2].minor.yy124);
                        yygotominor.yyLineNo = yymsp[yysp-8].minor.yyLineNo;
                    }
                    break;
                case 57:
                    {
                        yygotominor.yy47 = VariableType.Integer;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 58:
                    {
                        yygotominor.yy47 = VariableType.Boolean;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 59:
                    {
                        yygotominor.yy47 = VariableType.String;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 60:
                    {
                        yygotominor.yy47 = VariableType.FileName;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 61:
                    {
                        yygotominor.yy90 = "";
                    }
                    break;
                case 62:
                    {
                        yygotominor.yy90 = yymsp[yysp-1].minor.yy90;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 63:
                    {
                        yygotominor.yy90 = "";
                    }
                    break;
                case 64:
                    {
                        yygotominor.yy90 = yymsp[yysp-1].minor.yy13.ToString();
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 65:
                    {
                        yygotominor.yy13 = new StringBuilder (yymsp[yysp].minor.yy90); yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 66:
                    {
                        if (yymsp[yysp-1].minor.yy13.Length > 0) { yymsp[yysp-1].minor.yy13.Append("\n"); } yygotominor.yy13 = yymsp[yysp-1].minor.yy13.Append(yymsp[yysp].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 67:
                    {
                        yygotominor.yy182 = Condition.Empty;
                    }
                    break;
                case 68:
                    {
                        yygotominor.yy182 = new Condition(yymsp[yysp-1].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 69:
                    {
                        yygotominor.yy57 = yymsp[yysp-2].minor.yy57;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 70:
                    {
                        yygotominor.yy57 = new List<(object, string)>();
                    }
                    break;
                case 71:
                    {
                        yymsp[yysp-1].minor.yy57.Add(yymsp[yysp].minor.yy77);
                        yygotominor.yy57 = yymsp[yysp-1].minor.yy57;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 72:
                    {
                        yygotominor.yy77 = (yymsp[yysp-3].minor.yy90, yymsp[yysp-1].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 73:
                    {
                        yygotominor.yy77 = (new IntValue(yymsp[yysp-3].minor.yy0.ConstantInt), yymsp[yysp-1].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 74:
                    { yygotominor.yy77 = (IntValue.ParseString(yymsp[yysp-3].minor.yy0.String), yymsp[yysp-1].minor.yy90); yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo; }
                    break;
                case 75:
                    {
                        yygotominor.yy124 = null;
                    }
                    break;
                case 76:
                    {
                        yygotominor.yy124 = yymsp[yysp-1].minor.yy124;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 77:
                    {
                        yygotominor.yy98 = new List<PartSpecificDefaultsSet>();
                    }
                    break;
                case 78:
                    {
                        yygotominor.yy98 = yymsp[yysp-2].minor.yy98;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 79:
                    {
                        yygotominor.yy98 = new List<PartSpecificDefaultsSet>();
                    }
                    break;
                case 80:
                    {
                        yymsp[yysp-1].minor.yy98.Add(yymsp[yysp].minor.yy16);
                        yygotominor.yy98 = yymsp[yysp-1].minor.yy98;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 81:
                    {
                        yygotominor.yy16 = ReduceDefaultConfigValueSet(yymsp[yysp-8].minor.yy27, yymsp[yysp-4].minor.yy164);
                        yygotominor.yyLineNo = yymsp[yysp-10].minor.yyLineNo;
                    }
                    break;
                case 82:
                    {
                        yygotominor.yy27 = new List<PartNumber>();
                    }
                    break;
                case 83:
                    {
                        yymsp[yysp-1].minor.yy27.Add(yymsp[yysp].minor.yy17);
                        yygotominor.yy27 = yymsp[yysp-1].minor.yy27;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 84:
                    {
                        yygotominor.yy17 = new PartNumber(yymsp[yysp-2].minor.yy90, yymsp[yysp-1].minor.yy90);
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 85:
                    {
                        yygotominor.yy17 = new PartNumber(yymsp[yysp-1].minor.yy90, "");
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 86:
                    {
                        yygotominor.yy164 = new List<ConfigValue>();
                    }
                    break;
                case 87:
                    {
                        yymsp[yysp-1].minor.yy164.Add(yymsp[yysp].minor.yy72);
                        yygotominor.yy164 = yymsp[yysp-1].minor.yy164;
                        yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 88:
                    {
                        if (yymsp[yysp-1].minor.yy124.IsInteger)
                        {
                            yygotominor.yy72 = new IntegerConfigValue("", yymsp[yysp-2].minor.yy0.String, yymsp[yysp-1].minor.yy124.Value);
                        }
                        else
                        {
                            yygotominor.yy72 = new StringConfigValue("", yymsp[yysp-2].minor.yy0.String, yymsp[yysp-1].minor.yy124.Value);
                        }
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 89:
                    {
                        if (yymsp[yysp].minor.yy0.ConstantInt > (uint)(CompatVersion<DeviceFileCompatVersion>)DeviceCompatVersion ||
                            !CompatVersion<DeviceFileCompatVersion>.TryFromValue( yymsp[yysp].minor.yy0.ConstantInt, out m_deviceCompatVersion))
                        {
                            Errors.Add(new Error(ErrorCategory.Parse,Errors.CurrentLocation, $"This file is not compatible with this version of MELMELIA."), /*fatal*/true );  // This is semi-fatal but is really critical
                            throw new ParseFailedException();
                        }
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 90:
                    {
                        yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 91:
                    {
                        if (yymsp[yysp].minor.yy0.ConstantInt > int.MaxValue)
                        {
                            Errors.Add($"Major version value too large", /*isFatal*/false);
                        }
                        yygotominor.yy132 = (int)yymsp[yysp].minor.yy0.ConstantInt;  yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo; 
                    }
                    break;
                case 92:
                    {
                        yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 93:
                    {
                        yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 94:
                    {
                        yygotominor.yy90 = yymsp[yysp].minor.yy0.String;
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 95:
                    {
                        yygotominor.yy90 = "Z";
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 96:
                    {
                        yygotominor.yy90 = yymsp[yysp-1].minor.yy0.String; yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 97:
                    {
                        yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 98:
                    {
                        yygotominor.yy90 = ""; yygotominor.yyLineNo = yymsp[yysp-1].minor.yyLineNo;
                    }
                    break;
                case 99:
                    { yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo; }
                    break;
                case 100:
                    { yygotominor.yy90 = yymsp[yysp].minor.yy0.String; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo; }
                    break;
                case 101:
                    {
                        yygotominor.yy135 = true; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 102:
                    {
                        yygotominor.yy135 = false; yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 103:
                    { yygotominor.yy90 = yymsp[yysp].minor.yy90; yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo; }
                    break;
                case 104:
                    {
                        yygotominor.yy10 = null;
                    }
                    break;
                case 105:
                    {
                        yygotominor.yy10 = yymsp[yysp-2].minor.yy10;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 106:
                    {
                        yygotominor.yy10 = null;
                        yygotominor.yyLineNo = yymsp[yysp-3].minor.yyLineNo;
                    }
                    break;
                case 107:
                    {
                        yygotominor.yy10 = new List<string>();
                    }
                    break;
                case 108:
                    {
                        yymsp[yysp-2].minor.yy10.Add(yymsp[yysp-1].minor.yy90);
                        yygotominor.yy10 = yymsp[yysp-2].minor.yy10;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 109:
                    {
                        yygotominor.yy10 = yymsp[yysp-2].minor.yy10;
                        yygotominor.yyLineNo = yymsp[yysp-2].minor.yyLineNo;
                    }
                    break;
                case 110:
                    {
                        yygotominor.yy124 = new BoardConfigValue(yymsp[yysp].minor.yy0.String, true);
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 111:
                    {
                        yygotominor.yy124 = new BoardConfigValue(yymsp[yysp].minor.yy0.String, true);
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
                case 112:
                    {
                        yygotominor.yy124 = new BoardConfigValue(yymsp[yysp].minor.yy90, false);
                        yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
                    }
                    break;
            }
#pragma warning restore

            var yygoto = yyRuleInfo[yyruleno].lhs;
            var yysize = yyRuleInfo[yyruleno].nrhs;
            idx -= yysize;
            top = stack[idx];
            var yyact = yy_find_parser_action(yygoto);
            if (yyact < StateCount)
            {
                yy_shift(yyact, yygoto, yygotominor);
            }
            else if (yyact == AcceptAction)
            {
                yy_accept();
            }
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_parse_failed()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
            throw new ParseFailedException();
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_syntax_error(int yymajor, MinorType yyminor)
        {
            if (yymajor == 0)
            {
                Errors.Add($"Unexpected end of file.", /*fatal*/true);    //?? Special errors without file/line (for compiler)
                throw new ParseFailedException();
            }

            Errors.Add($"Unexpected '{m_lexer.yytext}'", /*fatal*/true);
        }

        [GeneratedCode("lemon", yyversion)]
        private void yy_accept()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        [GeneratedCode("lemon", yyversion)]
        internal void Parse(DeviceFileToken majorToken, LexVal yyminor)
        {
            int yymajor;
            bool yyendofinput;

            MinorType yyminorunion = new MinorType();

            yymajor = (int)majorToken;
            if (idx < 0)
            {
                if (yymajor == 0)
                {
                    return;
                }
                idx = 0;
                errcnt = -1;
                top = stack[0];
                top.stateno = 0;
                top.major = 0;
            }
            yyendofinput = (yymajor == 0);

            yyminorunion.yy0 = yyminor;
            yyminorunion.SetLineNumber(yyminor);

            int yyact;
            var yyerrorhit = false;

            do
            {
                yyact = yy_find_parser_action(yymajor);
                if (yyact < StateCount)
                {
                    yy_shift(yyact, yymajor, yyminorunion);
                    errcnt--;
                    if (yyendofinput && idx >= 0)
                    {
                        yymajor = 0;
                    }
                    else
                    {
                        yymajor = NoCode;
                    }
                }
                else if (yyact < ErrorAction)
                {
                    yy_reduce(yyact - StateCount);
                }
                else if (yyact == ErrorAction)
                {
                    int yymx;
                    Trace("Syntax Error!");
                    if (errcnt < 0)
                    {
                        // Report the error.
                        yy_syntax_error(yymajor, yyminorunion);
                    }
                    yymx = top.major;
                    if (yymx == ErrorSymbol || yyerrorhit)
                    {
                        yy_destructor(yymajor, yyminorunion);
                        yymajor = NoCode;
                    }
                    else
                    {
                        while (idx >= 0 && top.major != ErrorSymbol &&
                               (yyact = yy_find_parser_action(ErrorSymbol)) >= StateCount)
                        {
                            yy_pop_parser_stack();
                        }
                        if (idx < 0 || yymajor == 0)
                        {
                            yy_destructor(yymajor, yyminorunion);
                            yy_parse_failed();
                            yymajor = NoCode;
                        }
                        else if (top.major != ErrorSymbol)
                        {
                            MinorType u2 = new MinorType();
                            u2.SetError(0);
                            yy_shift(yyact, ErrorSymbol, u2);
                        }
                    }
                    errcnt = 3;
                    yyerrorhit = true;
                }
                else
                {
                    yy_accept();
                    yymajor = NoCode;
                }
            } while ((yymajor != NoCode && idx >= 0));
        }
        #endregion
    }

}
