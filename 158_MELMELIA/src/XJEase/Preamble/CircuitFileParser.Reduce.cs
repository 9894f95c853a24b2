namespace MELMELIA.XJEase.Preamble
{
using System.Collections.Generic;
using System.Linq;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Parser;
using MELMELIA.PinMap.Sequences;
        internal abstract partial class CircuitFileParser : PreambleParserBase, MELMELIA.PinMap.Parser.IPinmapParserHost, System.IDisposable {

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_reduce(int yyruleno)
        {
            MinorType yygotominor = default(MinorType);
            CircuitFileStackEntry[] yystack = stack;
            int yytop = idx;

            switch (yyruleno)
            {
            case 0:
                break;
            case 1:
                CurrentBoard = yystack[yytop].minor.yy957;
                m_done = true;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 2:
                {
                    MELMELIA.IO.IIoContext boardIo = m_ioContext.GetIoContext(Filename);
                    ProjectClasses.Netlist netlist = ProjectClasses.Netlist.Null;
                    ObjectCreated(netlist, 1);
                    CurrentBoard = new ProjectClasses.Board(boardIo, netlist);
                    ObjectCreated(CurrentBoard, 1);
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 3:
                m_done = true;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 4:
                m_blockStartLine = yystack[yytop].minor.yyLineNo;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 5:
                throw new MELMELIA.Common.ParseException("Unexpected device file");
            case 6:
                ((ProjectClasses.PreambleBase)yystack[yytop].minor.yy708).Name = yystack[yytop - 2].minor.yy604;
                if (yystack[yytop - 1].minor.yy827 != null)
                {
                    string authorKey = "AUTHOR";
                    if (yystack[yytop - 1].minor.yy827.ContainsKey(authorKey))
                    {
                        ((ProjectClasses.PreambleBase)yystack[yytop].minor.yy708).Author = yystack[yytop - 1].minor.yy827[authorKey];
                    }
                }
                yystack[yytop].minor.yy708.RecordedCompatVersion = m_circuitCompatVersion;
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 7:
                yygotominor.yy827 = null;
                break;
            case 8:
                yygotominor.yy827 = yystack[yytop - 2].minor.yy827;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 9:
                if (yystack[yytop - 2].minor.yy827 == null)
                {
                    yygotominor.yy827 = new Dictionary<string, string>();
                }
                else
                {
                    yygotominor.yy827 = yystack[yytop - 2].minor.yy827;
                }
                yygotominor.yy827["AUTHOR"] = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 10:
                if (yystack[yytop].minor.yy0.ConstantInt > (uint)(MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>)CircuitCompatVersion
                    || !MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>.TryFromValue(yystack[yytop].minor.yy0.ConstantInt, out m_circuitCompatVersion))
                {
                    Errors.Add(new MELMELIA.Errors.Error(MELMELIA.Errors.ErrorCategory.Error, Errors.CurrentLocation, $"This file is not compatible with this version of MELMELIA."), true);
                    throw new ParseFailedException();
                }
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 11:
                ReduceCircuitPreamble(yystack[yytop - 10].minor.yy787, yystack[yytop - 9].minor.yy730, yystack[yytop - 8].minor.yy279, yystack[yytop - 6].minor.yy819, yystack[yytop - 5].minor.yy165, yystack[yytop - 4].minor.yy670, yystack[yytop - 3].minor.yy626, yystack[yytop - 2].minor.yy946, yystack[yytop - 1].minor.yy188, yystack[yytop].minor.yy626);
                yygotominor.yy708 = Project;
                yygotominor.yyLineNo = yystack[yytop - 10].minor.yyLineNo;
                break;
            case 12:
                yygotominor.yy787 = new List<ProjectClasses.Board>();
                break;
            case 13:
                if (!(yystack[yytop].minor.yy957 is null))
                {
                    yystack[yytop - 1].minor.yy787.Add(yystack[yytop].minor.yy957);
                }
                yygotominor.yy787 = yystack[yytop - 1].minor.yy787;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 14:
                yystack[yytop - 2].minor.yy957.SetName(yystack[yytop - 3].minor.yy604);
                yygotominor.yy957 = yystack[yytop - 2].minor.yy957;
                yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                break;
            case 15:
                yygotominor.yy957 = null;
                CurrentBoard = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 16:
                {
                    ProjectClasses.Netlist netlist = ProjectClasses.Netlist.Null;
                    ObjectCreated(netlist, yystack[yytop].minor.yyLineNo);
                    CurrentBoard = new ProjectClasses.Board((MELMELIA.IO.IIoContext)m_ioContext, netlist);
                    ObjectCreated(CurrentBoard, yystack[yytop].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 17:
                yygotominor.yy957 = yystack[yytop].minor.yy957;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 18:
                yygotominor.yy957 = yystack[yytop].minor.yy957;
                yygotominor.yy957.Io = m_ioContext.GetIoContext(yystack[yytop - 2].minor.yy604);
                yygotominor.yy957.Filename = MELMELIA.IO.IIoContextExtensions.CreateFile(m_ioContext, yystack[yytop - 2].minor.yy604, MELMELIA.IO.MelmeliaFileType.Board);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 19:
                try
                {
                    m_lexer.StartBoard(m_ioContext, yystack[yytop].minor.yy604);
                    yygotominor.yy604 = yystack[yytop].minor.yy604;
                    CurrentBoard.Io = m_ioContext.GetIoContext(yystack[yytop].minor.yy604);
                }
                catch (System.IO.IOException ex)
                {
                    Errors.Add(yystack[yytop].minor.yyLineNo, $"{ex.Message}", true);
                    throw new ParseFailedException();
                }
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 20:
                if ((MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>)yystack[yytop - 2].minor.yy650 >= (MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>)ProjectClasses.ProjectCompatVersion.FullBoardFile)
                {
                    yystack[yytop].minor.yy957.ContainsFullInfo = true;
                }
                yystack[yytop].minor.yy957.RecordedCompatVersion = yystack[yytop - 2].minor.yy650;
                yystack[yytop].minor.yy957.Description = yystack[yytop - 1].minor.yy604;
                m_lexer.EndBoard();
                yygotominor.yy957 = yystack[yytop].minor.yy957;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 21:
                yygotominor.yy650 = ProjectClasses.ProjectCompatVersion.Base;
                break;
            case 22:
                if (yystack[yytop - 1].minor.yy0.ConstantInt > (uint)(MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>)CircuitCompatVersion
                    || !MELMELIA.Preamble.CompatVersion<ProjectClasses.ProjectCompatVersion>.TryFromValue(yystack[yytop - 1].minor.yy0.ConstantInt, out yygotominor.yy650))
                {
                    Errors.Add(new MELMELIA.Errors.Error(MELMELIA.Errors.ErrorCategory.Error, Errors.CurrentLocation, $"This file is not compatible with this version of MELMELIA."), true);
                    throw new ParseFailedException();
                }
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 23:
                yygotominor.yy604 = "";
                break;
            case 24:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 25:
                ReduceBoardInformation(yystack[yytop - 21].minor.yy366, yystack[yytop - 20].minor.yy273, yystack[yytop - 19].minor.yy451, yystack[yytop - 18].minor.yy168, yystack[yytop - 17].minor.yy639, yystack[yytop - 16].minor.yy500, yystack[yytop - 15].minor.yy624, yystack[yytop - 14].minor.yy767, yystack[yytop - 13].minor.yy1005, yystack[yytop - 12].minor.yy815, yystack[yytop - 11].minor.yy975, yystack[yytop - 10].minor.yy469, yystack[yytop - 9].minor.yy346, yystack[yytop - 8].minor.yy381, yystack[yytop - 7].minor.yy279, yystack[yytop - 6].minor.yy1124, yystack[yytop - 5].minor.yy1087, yystack[yytop - 4].minor.yy166, yystack[yytop - 3].minor.yy523, yystack[yytop - 2].minor.yy566, yystack[yytop - 1].minor.yy946, yystack[yytop].minor.yy1136);
                yygotominor.yy957 = CurrentBoard;
                yygotominor.yyLineNo = yystack[yytop - 21].minor.yyLineNo;
                break;
            case 26:
                yygotominor.yy366 = null;
                break;
            case 27:
                {
                    MELMELIA.IO.MelmeliaFile netlistFile = MELMELIA.IO.IIoContextExtensions.CreateFile(CurrentBoard.Io, yystack[yytop - 2].minor.yy604, MELMELIA.IO.MelmeliaFileType.Netlist);
                    ProjectClasses.Netlist netlist = new ProjectClasses.Netlist(netlistFile);
                    netlist.IsGenerated = yystack[yytop - 1].minor.yy273;
                    yygotominor.yy366 = netlist;
                    ObjectCreated(yygotominor.yy366, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                    break;
                }
            case 28:
                {
                    MELMELIA.IO.MelmeliaFile netlistFile = MELMELIA.IO.IIoContextExtensions.CreateFile(CurrentBoard.Io, yystack[yytop - 5].minor.yy604, MELMELIA.IO.MelmeliaFileType.Netlist);
                    ProjectClasses.Netlist netlist = new ProjectClasses.Netlist(netlistFile);
                    netlist.IsGenerated = yystack[yytop - 1].minor.yy273;
                    yygotominor.yy366 = netlist;
                    ObjectCreated(yygotominor.yy366, yystack[yytop - 5].minor.yyLineNo);
                    if (!(yystack[yytop - 2].minor.yy792 is null))
                    {
                        yygotominor.yy366.Arguments = yystack[yytop - 2].minor.yy792;
                    }
                    yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                    break;
                }
            case 29:
                yygotominor.yy366 = null;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 30:
                yygotominor.yy273 = false;
                break;
            case 31:
                yygotominor.yy273 = yystack[yytop].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 32:
                yygotominor.yy792 = MELMELIA.Collections.ArgumentCollection.Empty;
                break;
            case 33:
                yygotominor.yy792 = new MELMELIA.Collections.ArgumentCollection(yystack[yytop - 1].minor.yy380);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 34:
                yygotominor.yy380 = new List<MELMELIA.Collections.ArgumentPair>();
                yygotominor.yy380.Add(yystack[yytop].minor.yy698);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 35:
                yystack[yytop - 2].minor.yy380.Add(yystack[yytop].minor.yy698);
                yygotominor.yy380 = yystack[yytop - 2].minor.yy380;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 36:
                yygotominor.yy698 = new MELMELIA.Collections.ArgumentPair(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 37:
                yygotominor.yy273 = false;
                break;
            case 38:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 39:
                yygotominor.yy168 = new List<ProjectClasses.SchematicFile>();
                break;
            case 40:
                yygotominor.yy168 = yystack[yytop - 2].minor.yy168;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 41:
                yygotominor.yy168 = new List<ProjectClasses.SchematicFile>();
                break;
            case 42:
                yystack[yytop - 1].minor.yy168.Add(yystack[yytop].minor.yy456);
                yygotominor.yy168 = yystack[yytop - 1].minor.yy168;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 43:
                yygotominor.yy456 = new ProjectClasses.SchematicFile(MELMELIA.IO.IIoContextExtensions.CreateFile(CurrentBoard.Io, yystack[yytop - 3].minor.yy604, MELMELIA.IO.MelmeliaFileType.Schematic));
                yygotominor.yy456.AddPages(yystack[yytop - 2].minor.yy581);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 44:
                yygotominor.yy581 = new List<ProjectClasses.SchematicPage>();
                break;
            case 45:
                yystack[yytop - 1].minor.yy581.Add(yystack[yytop].minor.yy1031);
                yygotominor.yy581 = yystack[yytop - 1].minor.yy581;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 46:
                yygotominor.yy1031 = new ProjectClasses.SchematicPage((int)yystack[yytop - 3].minor.yy0.ConstantInt, yystack[yytop - 2].minor.yy853);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 47:
                yygotominor.yy853 = ProjectClasses.SchematicPage.Rotation.None;
                break;
            case 48:
                yygotominor.yy853 = ParseSchematicPageRotation(yystack[yytop - 1].minor.yy0.ConstantInt, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 49:
                yygotominor.yy451 = new ProjectClasses.BomParameters();
                break;
            case 50:
                yygotominor.yy451 = yystack[yytop - 3].minor.yy451;
                yygotominor.yy451.UnfittedSuggestionMethod = yystack[yytop - 2].minor.yy584.GetValueOrDefault();
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 51:
                yygotominor.yy451 = new ProjectClasses.BomParameters();
                break;
            case 52:
                yygotominor.yy451 = CombineBomSources(yystack[yytop - 1].minor.yy451, yystack[yytop].minor.yy451);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 53:
                yygotominor.yy451 = ReduceBomSource(yystack[yytop - 6].minor.yy1002, yystack[yytop - 5].minor.yy604, yystack[yytop - 3].minor.yy691, yystack[yytop - 2].minor.yy34, yystack[yytop - 4].minor.yy273);
                yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                break;
            case 54:
                yygotominor.yy1002 = ProjectClasses.BomSourceType.File;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 55:
                yygotominor.yy1002 = ProjectClasses.BomSourceType.Database;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 56:
                yygotominor.yy1002 = ProjectClasses.BomSourceType.Netlist;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 57:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 58:
                yygotominor.yy273 = true;
                break;
            case 59:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 60:
                yygotominor.yy691 = new List<Parser.BomParameterValue>();
                break;
            case 61:
                yystack[yytop - 2].minor.yy691.Add(yystack[yytop - 1].minor.yy933);
                yygotominor.yy691 = yystack[yytop - 2].minor.yy691;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 62:
                {
                    BomFileTypeSetter fileTypeSetter = new BomFileTypeSetter();
                    fileTypeSetter.type = ValidateBomFileType(yystack[yytop].minor.yy604);
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, fileTypeSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 63:
                {
                    StartLineSetter startLineSetter = new StartLineSetter();
                    startLineSetter.line = ValidatePositiveInteger(ref yystack[yytop].minor.yy0, "start line number");
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, startLineSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 64:
                {
                    SheetCountSetter sheetCountSetter = new SheetCountSetter();
                    sheetCountSetter.count = ValidatePositiveInteger(ref yystack[yytop].minor.yy0, "sheet count");
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, sheetCountSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 65:
                {
                    SheetNumberSetter sheetNumberSetter = new SheetNumberSetter();
                    sheetNumberSetter.count = ValidatePositiveInteger(ref yystack[yytop].minor.yy0, "sheet number");
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, sheetNumberSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 66:
                {
                    DelimitersSetter delimitersSetter = new DelimitersSetter();
                    delimitersSetter.delims = yystack[yytop].minor.yy953.ToArray();
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, delimitersSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 67:
                {
                    BomFlagSetter flagSetter = new BomFlagSetter();
                    flagSetter.value = yystack[yytop].minor.yy273;
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, flagSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 68:
                {
                    ColumnWidthsSetter columnWidthsSetter = new ColumnWidthsSetter();
                    columnWidthsSetter.widths = yystack[yytop].minor.yy264;
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, columnWidthsSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 69:
                {
                    FieldDelimitersSetter fieldDelimitersSetter = new FieldDelimitersSetter();
                    fieldDelimitersSetter.delims = yystack[yytop].minor.yy953.ToArray();
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.File, fieldDelimitersSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 70:
                {
                    SourceFlagSetter sourceFlagSetter = new SourceFlagSetter();
                    sourceFlagSetter.value = yystack[yytop].minor.yy273;
                    yygotominor.yy933 = new Parser.BomParameterValue(ProjectClasses.BomSourceType.Database, sourceFlagSetter.Apply, yystack[yytop - 2].minor.yy0.RawText, yystack[yytop - 2].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                    break;
                }
            case 71:
                yygotominor.yy953 = new List<char>();
                yygotominor.yy953.Add(ValidateChar(ref yystack[yytop].minor.yy0));
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 72:
                yystack[yytop - 2].minor.yy953.Add(ValidateChar(ref yystack[yytop].minor.yy0));
                yygotominor.yy953 = yystack[yytop - 2].minor.yy953;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 73:
                yygotominor.yy264 = new List<int>();
                yygotominor.yy264.Add(ValidatePositiveInteger(ref yystack[yytop].minor.yy0, "BOM column width"));
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 74:
                yystack[yytop - 2].minor.yy264.Add(ValidatePositiveInteger(ref yystack[yytop].minor.yy0, "BOM column width"));
                yygotominor.yy264 = yystack[yytop - 2].minor.yy264;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 75:
                yygotominor.yy34 = yystack[yytop - 2].minor.yy34;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 76:
                yygotominor.yy34 = new List<ProjectClasses.BomFieldParameter>();
                break;
            case 77:
                yystack[yytop - 1].minor.yy34.Add(yystack[yytop].minor.yy886);
                yygotominor.yy34 = yystack[yytop - 1].minor.yy34;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 78:
                yygotominor.yy886 = new ProjectClasses.BomFieldParameter(GetBomField(yystack[yytop - 3].minor.yy604), yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 79:
                yygotominor.yy584 = null;
                break;
            case 80:
                yygotominor.yy584 = ParseUnfittedSuggestionMethod(yystack[yytop - 3].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                break;
            case 81:
                yygotominor.yy639 = null;
                break;
            case 82:
                yygotominor.yy639 = yystack[yytop - 2].minor.yy639;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 83:
                yygotominor.yy639 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 84:
                yygotominor.yy639 = new List<ProjectClasses.PowerNet>();
                break;
            case 85:
                yystack[yytop - 4].minor.yy639.AddRange(ReducePowerNet(yystack[yytop - 1].minor.yy626, ProjectClasses.PowerNetType.Power, yystack[yytop - 3].minor.yyLineNo));
                yygotominor.yy639 = yystack[yytop - 4].minor.yy639;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 86:
                yystack[yytop - 4].minor.yy639.AddRange(ReducePowerNet(yystack[yytop - 1].minor.yy626, ProjectClasses.PowerNetType.Ground, yystack[yytop - 3].minor.yyLineNo));
                yygotominor.yy639 = yystack[yytop - 4].minor.yy639;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 87:
                yystack[yytop - 4].minor.yy639.AddRange(ReducePowerNet(yystack[yytop - 1].minor.yy626, ProjectClasses.PowerNetType.NoTest, yystack[yytop - 3].minor.yyLineNo));
                yygotominor.yy639 = yystack[yytop - 4].minor.yy639;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 88:
                yygotominor.yy639 = yystack[yytop - 2].minor.yy639;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 89:
                yygotominor.yy626 = new List<string>();
                yygotominor.yy626.Add(yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 90:
                yystack[yytop - 2].minor.yy626.Add(yystack[yytop].minor.yy604);
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 91:
                yygotominor.yy500 = null;
                break;
            case 92:
                yygotominor.yy500 = yystack[yytop - 2].minor.yy500;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 93:
                yygotominor.yy500 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 94:
                yygotominor.yy500 = null;
                break;
            case 95:
                yygotominor.yy500 = ReduceLists<ProjectClasses.JtagDeviceBase>(yystack[yytop - 1].minor.yy500, yystack[yytop].minor.yy500);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 96:
                yygotominor.yy500 = ReduceJtagDevice(yystack[yytop - 3].minor.yy523, yystack[yytop - 1].minor.yy788);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 97:
                yygotominor.yy500 = ReduceMulticoreDevice(yystack[yytop - 5].minor.yy523, yystack[yytop - 2].minor.yy604, yystack[yytop - 1].minor.yy402);
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 98:
                yygotominor.yy500 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 99:
                yystack[yytop - 2].minor.yy788.Dot6 = yystack[yytop - 1].minor.yy560;
                yystack[yytop - 2].minor.yy788.Instruction = yystack[yytop].minor.yy604;
                yygotominor.yy788 = yystack[yytop - 2].minor.yy788;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 100:
                yygotominor.yy788 = new Parser.BsdlFile(yystack[yytop].minor.yy604);
                ObjectCreated(yygotominor.yy788, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 101:
                yygotominor.yy788 = new Parser.BsdlFile(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy182);
                ObjectCreated(yygotominor.yy788, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 102:
                yygotominor.yy182 = yystack[yytop].minor.yy182;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 103:
                if (yystack[yytop - 2].minor.yy182.Packages != null && yystack[yytop].minor.yy182.Packages != null)
                {
                    Errors.Add($"BSDL parameters specified more than once.", false);
                }
                yygotominor.yy182 = yystack[yytop - 2].minor.yy182.Combine(yystack[yytop].minor.yy182);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 104:
                yygotominor.yy182 = new Parser.BsdlParams(true, false, null, null, null);
                ObjectCreated(yygotominor.yy182, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 105:
                yygotominor.yy182 = new Parser.BsdlParams(false, false, null, yystack[yytop].minor.yy626, null);
                ObjectCreated(yygotominor.yy182, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 106:
                yygotominor.yy182 = new Parser.BsdlParams(false, yystack[yytop].minor.yy273, null, null, null);
                ObjectCreated(yygotominor.yy182, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 107:
                yygotominor.yy182 = new Parser.BsdlParams(false, false, yystack[yytop].minor.yy273, null, null);
                ObjectCreated(yygotominor.yy182, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 108:
                yygotominor.yy182 = new Parser.BsdlParams(false, false, null, null, yystack[yytop].minor.yy604);
                ObjectCreated(yygotominor.yy182, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 109:
                yygotominor.yy626 = null;
                break;
            case 110:
                yygotominor.yy626 = yystack[yytop - 1].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 111:
                yygotominor.yy626 = new List<string>();
                break;
            case 112:
                yystack[yytop - 2].minor.yy626.Add(yystack[yytop].minor.yy604);
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 113:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 114:
                yygotominor.yy560 = Parser.DeviceDot6Parameters.Empty;
                break;
            case 115:
                yygotominor.yy560 = yystack[yytop].minor.yy560;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 116:
                yygotominor.yy560 = yystack[yytop - 2].minor.yy560.Combine(yystack[yytop].minor.yy560);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 117:
                yygotominor.yy560 = yystack[yytop].minor.yy560;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 118:
                yygotominor.yy560 = new Parser.DeviceDot6Parameters(yystack[yytop].minor.yy604, 0u, 0, false);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 119:
                yygotominor.yy560 = new Parser.DeviceDot6Parameters(null, yystack[yytop].minor.yy0.ConstantInt, 0, false);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 120:
                yygotominor.yy560 = new Parser.DeviceDot6Parameters(null, 0u, (int)yystack[yytop].minor.yy0.ConstantInt, false);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 121:
                yygotominor.yy560 = new Parser.DeviceDot6Parameters(null, 0u, 0, yystack[yytop].minor.yy273);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 122:
                yygotominor.yy604 = null;
                break;
            case 123:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 126:
                yygotominor.yy624 = null;
                break;
            case 127:
                yygotominor.yy624 = yystack[yytop - 2].minor.yy624;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 128:
                yygotominor.yy624 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 129:
                yygotominor.yy624 = new List<ProjectClasses.ConstantPin>();
                break;
            case 130:
                if (yystack[yytop].minor.yy624 != null)
                {
                    yystack[yytop - 1].minor.yy624.AddRange(yystack[yytop].minor.yy624);
                }
                yygotominor.yy624 = yystack[yytop - 1].minor.yy624;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 131:
                yygotominor.yy624 = ReduceConstantPinAssign(yystack[yytop - 5].minor.yy449, yystack[yytop - 3].minor.yy162, yystack[yytop - 2].minor.yy273, yystack[yytop - 1].minor.yy604, yystack[yytop - 5].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 132:
                yygotominor.yy624 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 133:
                yygotominor.yy449 = new List<ProjectClasses.ConstantPinRef>();
                yygotominor.yy449.Add(yystack[yytop].minor.yy1023);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 134:
                yystack[yytop - 2].minor.yy449.Add(yystack[yytop].minor.yy1023);
                yygotominor.yy449 = yystack[yytop - 2].minor.yy449;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 135:
                yygotominor.yy1023 = new ProjectClasses.ConstantPinRef(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                ObjectCreated(yygotominor.yy1023, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 136:
                yygotominor.yy162 = ReduceConstantValue(yystack[yytop].minor.yy0.ConstantInt);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 137:
                yygotominor.yy162 = MELMELIA.Common.DriveValue.Disable;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 138:
                yygotominor.yy604 = yystack[yytop].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 139:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 140:
                yygotominor.yy273 = false;
                break;
            case 141:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 142:
                yygotominor.yy604 = "";
                break;
            case 143:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 144:
                yygotominor.yy767 = null;
                break;
            case 145:
                yygotominor.yy767 = yystack[yytop - 2].minor.yy767;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 146:
                yygotominor.yy767 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 147:
                yygotominor.yy767 = null;
                break;
            case 148:
                yygotominor.yy767 = ReduceLists<ProjectClasses.TestDevice>(yystack[yytop - 1].minor.yy767, yystack[yytop].minor.yy767);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 149:
                yygotominor.yy767 = ReduceTestDevice(yystack[yytop - 5].minor.yy523, yystack[yytop - 3].minor.yy604, yystack[yytop - 2].minor.yy402, yystack[yytop - 1].minor.yy142);
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 150:
                yygotominor.yy767 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 151:
                yygotominor.yy142 = null;
                break;
            case 152:
                yygotominor.yy142 = yystack[yytop].minor.yy142;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 153:
                yygotominor.yy142 = new List<ProjectClasses.DeviceRef>();
                yygotominor.yy142.Add(yystack[yytop].minor.yy910);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 154:
                yystack[yytop - 2].minor.yy142.Add(yystack[yytop].minor.yy910);
                yygotominor.yy142 = yystack[yytop - 2].minor.yy142;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 155:
                yygotominor.yy1005 = null;
                break;
            case 156:
                yygotominor.yy1005 = yystack[yytop - 2].minor.yy1005;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 157:
                yygotominor.yy1005 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 158:
                yygotominor.yy1005 = null;
                break;
            case 159:
                yygotominor.yy1005 = ReduceLists<ProjectClasses.Logic.LogicDevice>(yystack[yytop - 1].minor.yy1005, yystack[yytop].minor.yy1005);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 160:
                yygotominor.yy1005 = ReduceLogicDevices(yystack[yytop - 7].minor.yy142, yystack[yytop - 5].minor.yy604, yystack[yytop - 2].minor.yy604, "", yystack[yytop - 1].minor.yy402, yystack[yytop - 7].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                break;
            case 161:
                yygotominor.yy1005 = ReduceLogicDevices(yystack[yytop - 10].minor.yy142, yystack[yytop - 8].minor.yy604, yystack[yytop - 5].minor.yy604, yystack[yytop - 2].minor.yy604, yystack[yytop - 1].minor.yy402, yystack[yytop - 10].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 10].minor.yyLineNo;
                break;
            case 162:
                yygotominor.yy1005 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 163:
                yygotominor.yy815 = null;
                break;
            case 164:
                yygotominor.yy815 = yystack[yytop - 2].minor.yy815;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 165:
                yygotominor.yy815 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 166:
                yygotominor.yy815 = new List<ProjectClasses.IgnoredDevice>();
                break;
            case 167:
                yygotominor.yy815 = yystack[yytop - 1].minor.yy815;
                yygotominor.yy815.AddRange(yystack[yytop].minor.yy815);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 168:
                yygotominor.yy815 = ReduceSimpleDeviceList<ProjectClasses.IgnoredDevice>(yystack[yytop - 2].minor.yy523, yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 169:
                yygotominor.yy975 = null;
                break;
            case 170:
                yygotominor.yy975 = yystack[yytop - 2].minor.yy975;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 171:
                yygotominor.yy975 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 172:
                yygotominor.yy975 = new List<ProjectClasses.UnfittedDevice>();
                break;
            case 173:
                yygotominor.yy975 = yystack[yytop - 1].minor.yy975;
                yygotominor.yy975.AddRange(yystack[yytop].minor.yy975);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 174:
                yygotominor.yy975 = ReduceSimpleDeviceList<ProjectClasses.UnfittedDevice>(yystack[yytop - 2].minor.yy523, yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 175:
                yygotominor.yy469 = null;
                break;
            case 176:
                yygotominor.yy469 = yystack[yytop - 2].minor.yy469;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 177:
                yygotominor.yy469 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 178:
                yygotominor.yy469 = new List<ProjectClasses.ExcludedDevice>();
                break;
            case 179:
                yygotominor.yy469 = yystack[yytop - 1].minor.yy469;
                yygotominor.yy469.AddRange(yystack[yytop].minor.yy469);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 180:
                yygotominor.yy469 = ReduceSimpleDeviceList<ProjectClasses.ExcludedDevice>(yystack[yytop - 2].minor.yy523, yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 181:
                yygotominor.yy346 = null;
                break;
            case 182:
                yygotominor.yy346 = yystack[yytop - 2].minor.yy346;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 183:
                yygotominor.yy346 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 184:
                yygotominor.yy346 = null;
                break;
            case 185:
                if (yystack[yytop - 1].minor.yy346 == null)
                {
                    yygotominor.yy346 = new List<ProjectClasses.DisconnectPin>();
                    yygotominor.yy346.Add(yystack[yytop].minor.yy105);
                }
                else
                {
                    yystack[yytop - 1].minor.yy346.Add(yystack[yytop].minor.yy105);
                    yygotominor.yy346 = yystack[yytop - 1].minor.yy346;
                }
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 186:
                yygotominor.yy105 = new ProjectClasses.DisconnectPin(yystack[yytop - 3].minor.yy377, true) { Note = yystack[yytop - 2].minor.yy604, Enabled = !yystack[yytop - 1].minor.yy273 };
                ObjectCreated(yygotominor.yy105, yystack[yytop - 3].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 187:
                yygotominor.yy604 = "";
                break;
            case 188:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 189:
                yygotominor.yy381 = null;
                break;
            case 190:
                yygotominor.yy381 = yystack[yytop - 2].minor.yy381;
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 191:
                yygotominor.yy381 = null;
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 192:
                yygotominor.yy381 = null;
                break;
            case 193:
                if (yystack[yytop - 1].minor.yy381 == null)
                {
                    yygotominor.yy381 = new List<ProjectClasses.ManualDevice>();
                    yygotominor.yy381.Add(yystack[yytop].minor.yy1135);
                }
                else
                {
                    yystack[yytop - 1].minor.yy381.Add(yystack[yytop].minor.yy1135);
                    yygotominor.yy381 = yystack[yytop - 1].minor.yy381;
                }
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 194:
                {
                    ProjectClasses.ManualDevice manualDevice = new ProjectClasses.ManualDevice(yystack[yytop - 3].minor.yy604, yystack[yytop - 2].minor.yy0.ConstantInt);
                    manualDevice.Note = yystack[yytop - 1].minor.yy604;
                    yygotominor.yy1135 = manualDevice;
                    ObjectCreated(yygotominor.yy1135, yystack[yytop - 3].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                    break;
                }
            case 195:
                yygotominor.yy604 = "";
                break;
            case 196:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 197:
                yygotominor.yy279 = null;
                break;
            case 198:
                yygotominor.yy279 = yystack[yytop - 2].minor.yy279;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 199:
                yygotominor.yy279 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 200:
                yygotominor.yy279 = null;
                break;
            case 201:
                yygotominor.yy279 = ReduceLists<ProjectClasses.IConnectionListItem>(yystack[yytop - 1].minor.yy279, yystack[yytop].minor.yy279);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 202:
                {
                    yygotominor.yy279 = new List<ProjectClasses.IConnectionListItem>(1);
                    ProjectClasses.ConnectDevices connectDevices = new ProjectClasses.ConnectDevices(yystack[yytop - 4].minor.yy910, yystack[yytop - 2].minor.yy910);
                    yystack[yytop - 1].minor.yy104.ApplyTo(connectDevices);
                    ObjectCreated(connectDevices, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yy279.Add(connectDevices);
                    yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                    break;
                }
            case 203:
                {
                    yygotominor.yy279 = new List<ProjectClasses.IConnectionListItem>(1);
                    ProjectClasses.ConnectPins connectPins = new ProjectClasses.ConnectPins(yystack[yytop - 4].minor.yy377, yystack[yytop - 2].minor.yy377);
                    yystack[yytop - 1].minor.yy589.ApplyTo(connectPins);
                    ObjectCreated(connectPins, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yy279.Add(connectPins);
                    yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                    break;
                }
            case 204:
                yygotominor.yy279 = ReducePddConnections(yystack[yytop - 4].minor.yy142, yystack[yytop - 2].minor.yy604, yystack[yytop - 1].minor.yy402, yystack[yytop - 4].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 205:
                yygotominor.yy279 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 206:
                yygotominor.yy104 = default(Parser.ConnectDevicesParams);
                break;
            case 207:
                yygotominor.yy104 = yystack[yytop - 2].minor.yy104.Combine(yystack[yytop].minor.yy104);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 208:
                yygotominor.yy104 = new Parser.ConnectDevicesParams(true, false, (string)null);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 209:
                yygotominor.yy104 = new Parser.ConnectDevicesParams(false, true, (string)null);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 210:
                yygotominor.yy104 = new Parser.ConnectDevicesParams(false, false, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 211:
                yygotominor.yy589 = default(Parser.ConnectPinsParams);
                break;
            case 212:
                yygotominor.yy589 = yystack[yytop - 2].minor.yy589.Combine(yystack[yytop].minor.yy589);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 213:
                yygotominor.yy589 = new Parser.ConnectPinsParams(true, null);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 214:
                yygotominor.yy589 = new Parser.ConnectPinsParams(false, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 215:
                yygotominor.yy1124 = null;
                break;
            case 216:
                yygotominor.yy1124 = yystack[yytop - 2].minor.yy1124;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 217:
                yygotominor.yy1124 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 218:
                yygotominor.yy1124 = new List<ProjectClasses.FunctionalTest>();
                break;
            case 219:
                if (!(yystack[yytop].minor.yy234 is null))
                {
                    yystack[yytop - 1].minor.yy1124.Add(yystack[yytop].minor.yy234);
                }
                yygotominor.yy1124 = yystack[yytop - 1].minor.yy1124;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 220:
                yygotominor.yy234 = new ProjectClasses.FunctionalTest(yystack[yytop - 3].minor.yy604, yystack[yytop - 2].minor.yy298);
                ObjectCreated(yygotominor.yy234, yystack[yytop - 3].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 221:
                yygotominor.yy234 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 222:
                yygotominor.yy298 = null;
                break;
            case 223:
                yygotominor.yy298 = yystack[yytop - 1].minor.yy298;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 224:
                yygotominor.yy298 = new List<ProjectClasses.FunctionalTestMember>();
                yygotominor.yy298.Add(yystack[yytop].minor.yy118);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 225:
                yystack[yytop - 2].minor.yy298.Add(yystack[yytop].minor.yy118);
                yygotominor.yy298 = yystack[yytop - 2].minor.yy298;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 226:
                yygotominor.yy118 = new ProjectClasses.FunctionallyTestedNet(new ProjectClasses.NetRef(yystack[yytop].minor.yy604));
                ObjectCreated(yygotominor.yy118, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 227:
                yygotominor.yy118 = new ProjectClasses.FunctionallyTestedPin(new ProjectClasses.PinRef(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604));
                ObjectCreated(yygotominor.yy118, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 228:
                yygotominor.yy118 = new ProjectClasses.FunctionallyTestedDevice(new ProjectClasses.DeviceRef(yystack[yytop - 2].minor.yy604));
                ObjectCreated(yygotominor.yy118, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 229:
                yygotominor.yy1087 = null;
                break;
            case 230:
                yygotominor.yy1087 = yystack[yytop - 2].minor.yy1087;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 231:
                yygotominor.yy1087 = new List<Parser.ReadPcolaGroup>();
                break;
            case 232:
                if (yystack[yytop].minor.yy769 != null)
                {
                    yystack[yytop - 1].minor.yy1087.Add(yystack[yytop].minor.yy769);
                }
                yygotominor.yy1087 = yystack[yytop - 1].minor.yy1087;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 233:
                yygotominor.yy769 = new Parser.ReadPcolaGroup(yystack[yytop - 8].minor.yy604, yystack[yytop - 7].minor.yy808, yystack[yytop - 5].minor.yy652, yystack[yytop - 2].minor.yy1128, yystack[yytop - 3].minor.yy1060);
                yygotominor.yyLineNo = yystack[yytop - 9].minor.yyLineNo;
                break;
            case 234:
                yygotominor.yy1060 = null;
                break;
            case 235:
                yygotominor.yy1060 = ParsePcolaScoreSet(yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 236:
                yygotominor.yy1128 = new List<Parser.ReadPcola>();
                break;
            case 237:
                if (yystack[yytop].minor.yy878 != null)
                {
                    yystack[yytop - 1].minor.yy1128.Add(yystack[yytop].minor.yy878);
                }
                yygotominor.yy1128 = yystack[yytop - 1].minor.yy1128;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 238:
                yygotominor.yy878 = new Parser.ReadPcola(yystack[yytop - 1].minor.yy142, null);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 239:
                yygotominor.yy878 = new Parser.ReadPcola(yystack[yytop - 3].minor.yy142, ParsePcolaScoreSet(yystack[yytop - 1].minor.yy604));
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 240:
                yygotominor.yy142 = new List<ProjectClasses.DeviceRef>();
                break;
            case 241:
                yygotominor.yy142 = new List<ProjectClasses.DeviceRef>();
                yygotominor.yy142.Add(new ProjectClasses.DeviceRef(yystack[yytop].minor.yy604));
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 242:
                if (yystack[yytop].minor.yy604 != null)
                {
                    yystack[yytop - 2].minor.yy142.Add(new ProjectClasses.DeviceRef(yystack[yytop].minor.yy604));
                }
                yygotominor.yy142 = yystack[yytop - 2].minor.yy142;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 243:
                yygotominor.yy808 = new ProjectClasses.PcolaSoq.PcolaWeightSet(yystack[yytop - 8].minor.yy0.ConstantDecimal, yystack[yytop - 6].minor.yy0.ConstantDecimal, yystack[yytop - 4].minor.yy0.ConstantDecimal, yystack[yytop - 2].minor.yy0.ConstantDecimal, yystack[yytop].minor.yy0.ConstantDecimal);
                yygotominor.yyLineNo = yystack[yytop - 8].minor.yyLineNo;
                break;
            case 244:
                yygotominor.yy652 = new ProjectClasses.PcolaSoq.SoqWeightSet(yystack[yytop - 4].minor.yy0.ConstantDecimal, yystack[yytop - 2].minor.yy0.ConstantDecimal, yystack[yytop].minor.yy0.ConstantDecimal);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 245:
                yygotominor.yy166 = null;
                break;
            case 246:
                yygotominor.yy166 = yystack[yytop - 2].minor.yy166;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 247:
                yygotominor.yy166 = new List<Parser.ReadSoq>();
                break;
            case 248:
                if (yystack[yytop].minor.yy600 != null)
                {
                    yystack[yytop - 1].minor.yy166.Add(yystack[yytop].minor.yy600);
                }
                yygotominor.yy166 = yystack[yytop - 1].minor.yy166;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 249:
                yygotominor.yy600 = new Parser.ReadSoq(yystack[yytop - 3].minor.yy1015, ParseSoqScoreSet(yystack[yytop - 1].minor.yy604));
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 250:
                yygotominor.yy1015 = new List<ProjectClasses.PinRef>();
                break;
            case 251:
                yygotominor.yy1015 = new List<ProjectClasses.PinRef>();
                yygotominor.yy1015.Add(yystack[yytop].minor.yy377);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 252:
                if (!(yystack[yytop].minor.yy377 is null))
                {
                    yystack[yytop - 2].minor.yy1015.Add(yystack[yytop].minor.yy377);
                }
                yygotominor.yy1015 = yystack[yytop - 2].minor.yy1015;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 253:
                yygotominor.yy377 = new ProjectClasses.PinRef(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 254:
                yygotominor.yy523 = null;
                break;
            case 255:
                yygotominor.yy523 = yystack[yytop - 2].minor.yy523;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 256:
                yygotominor.yy523 = new List<Parser.ComponentRef>();
                break;
            case 257:
                yygotominor.yy523 = yystack[yytop - 1].minor.yy523;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 258:
                yygotominor.yy566 = yystack[yytop].minor.yy566;
                m_lexer.EndConfigSection();
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 259:
                m_lexer.StartConfigSection();
                break;
            case 260:
                yygotominor.yy566 = null;
                break;
            case 261:
                yygotominor.yy566 = yystack[yytop - 2].minor.yy566;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 262:
                yygotominor.yy566 = null;
                break;
            case 263:
                yygotominor.yy566 = yystack[yytop - 2].minor.yy566;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 264:
                yygotominor.yy566 = new ProjectClasses.Config.ConfigValueCollection();
                break;
            case 265:
                if (yystack[yytop - 1].minor.yy566.Contains(yystack[yytop].minor.yy206))
                {
                    Errors.Add($"Value for variable {yystack[yytop].minor.yy206.Reference}.{yystack[yytop].minor.yy206.VariableName} defined twice", false);
                }
                else
                {
                    yystack[yytop - 1].minor.yy566.Add(yystack[yytop].minor.yy206);
                }
                yygotominor.yy566 = yystack[yytop - 1].minor.yy566;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 266:
                if (yystack[yytop - 1].minor.yy976.IsInteger)
                {
                    yygotominor.yy206 = new ProjectClasses.Config.IntegerConfigValue(yystack[yytop - 5].minor.yy604, yystack[yytop - 3].minor.yy0.String, yystack[yytop - 1].minor.yy976.Value);
                }
                else
                {
                    yygotominor.yy206 = new ProjectClasses.Config.StringConfigValue(yystack[yytop - 5].minor.yy604, yystack[yytop - 3].minor.yy0.String, yystack[yytop - 1].minor.yy976.Value);
                }
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 267:
                yygotominor.yy1136 = yystack[yytop - 2].minor.yy1136;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 268:
                yygotominor.yy1136 = new List<ProjectClasses.Variants.BoardVariantData>();
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 269:
                yygotominor.yy1136 = new List<ProjectClasses.Variants.BoardVariantData>();
                break;
            case 270:
                yygotominor.yy1136 = new List<ProjectClasses.Variants.BoardVariantData>();
                break;
            case 271:
                yystack[yytop - 1].minor.yy1136.Add(yystack[yytop].minor.yy62);
                yygotominor.yy1136 = yystack[yytop - 1].minor.yy1136;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 272:
                yygotominor.yy62 = ReduceBoardVariant(yystack[yytop - 5].minor.yy604, yystack[yytop - 4].minor.yy168, yystack[yytop - 3].minor.yy451, yystack[yytop - 2].minor.yy457);
                yygotominor.yyLineNo = yystack[yytop - 8].minor.yyLineNo;
                break;
            case 273:
                yygotominor.yy457 = new List<ProjectClasses.Variants.Variation>();
                break;
            case 274:
                yygotominor.yy457 = ReduceVariationsList(yystack[yytop - 12].minor.yy500, yystack[yytop - 11].minor.yy767, yystack[yytop - 10].minor.yy1005, yystack[yytop - 9].minor.yy815, yystack[yytop - 8].minor.yy975, yystack[yytop - 7].minor.yy469, yystack[yytop - 6].minor.yy523, yystack[yytop - 5].minor.yy279, yystack[yytop - 4].minor.yy346, yystack[yytop - 3].minor.yy624, yystack[yytop - 2].minor.yy566);
                yygotominor.yyLineNo = yystack[yytop - 13].minor.yyLineNo;
                break;
            case 275:
                yygotominor.yy523 = new List<Parser.ComponentRef>();
                break;
            case 276:
                yygotominor.yy523 = yystack[yytop - 2].minor.yy523;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 277:
                yygotominor.yy523 = new List<Parser.ComponentRef>();
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 278:
                yygotominor.yy402 = default(Parser.CommonDeviceParams);
                break;
            case 279:
                yygotominor.yy402 = yystack[yytop - 2].minor.yy402.Combine(yystack[yytop].minor.yy402);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 280:
                yygotominor.yy402 = new Parser.CommonDeviceParams(true, null);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 281:
                yygotominor.yy402 = new Parser.CommonDeviceParams(false, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 282:
                yygotominor.yy604 = "";
                break;
            case 283:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 284:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 285:
                yygotominor.yy273 = false;
                break;
            case 286:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 287:
                yygotominor.yy523 = ReduceComponentList(yystack[yytop - 3].minor.yy604, yystack[yytop].minor.yy604, yystack[yytop - 3].minor.yyLineNo).ToList();
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 288:
                yygotominor.yy523 = new List<Parser.ComponentRef>(1);
                yygotominor.yy523.Add(new Parser.ComponentRef(yystack[yytop].minor.yy604, yystack[yytop].minor.yyLineNo));
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 289:
                if (yystack[yytop - 2].minor.yy523 == null)
                {
                    yygotominor.yy523 = new List<Parser.ComponentRef>(1);
                }
                else
                {
                    yygotominor.yy523 = yystack[yytop - 2].minor.yy523;
                }
                yygotominor.yy523.Add(new Parser.ComponentRef(yystack[yytop].minor.yy604, yystack[yytop].minor.yyLineNo));
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 290:
                if (yystack[yytop - 5].minor.yy523 == null)
                {
                    yygotominor.yy523 = new List<Parser.ComponentRef>();
                }
                else
                {
                    yygotominor.yy523 = yystack[yytop - 5].minor.yy523;
                }
                yygotominor.yy523.AddRange(ReduceComponentList(yystack[yytop - 3].minor.yy604, yystack[yytop].minor.yy604, yystack[yytop - 3].minor.yyLineNo));
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 291:
                yygotominor.yy730 = new List<ProjectClasses.ExternalHardware.ExternalBoard>();
                break;
            case 292:
                if (!(yystack[yytop].minor.yy582 is null))
                {
                    yystack[yytop - 1].minor.yy730.Add(yystack[yytop].minor.yy582);
                }
                yygotominor.yy730 = yystack[yytop - 1].minor.yy730;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 293:
                if (!(yystack[yytop - 2].minor.yy582 is null))
                {
                    yystack[yytop - 2].minor.yy582.Name = yystack[yytop - 3].minor.yy604;
                    ObjectCreated(yystack[yytop - 2].minor.yy582, yystack[yytop - 3].minor.yyLineNo);
                }
                yygotominor.yy582 = yystack[yytop - 2].minor.yy582;
                yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                break;
            case 294:
                yygotominor.yy582 = ReduceExternalBoard(yystack[yytop - 6].minor.yy604, yystack[yytop - 4].minor.yy604, yystack[yytop - 3].minor.yy273, yystack[yytop - 2].minor.yy273, yystack[yytop - 1].minor.yy273, yystack[yytop].minor.yy273);
                yygotominor.yyLineNo = yystack[yytop - 8].minor.yyLineNo;
                break;
            case 295:
                yygotominor.yy604 = "";
                break;
            case 296:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 297:
                yygotominor.yy273 = true;
                break;
            case 298:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 299:
                yygotominor.yy273 = true;
                break;
            case 300:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 301:
                yygotominor.yy273 = false;
                break;
            case 302:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 303:
                yygotominor.yy273 = false;
                break;
            case 304:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 305:
                yygotominor.yy279 = null;
                break;
            case 306:
                yygotominor.yy279 = yystack[yytop - 2].minor.yy279;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 307:
                yygotominor.yy279 = null;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 308:
                yygotominor.yy279 = null;
                break;
            case 309:
                yygotominor.yy279 = ReduceLists<ProjectClasses.IConnectionListItem>(yystack[yytop - 1].minor.yy279, yystack[yytop].minor.yy279);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 310:
                {
                    yygotominor.yy279 = new List<ProjectClasses.IConnectionListItem>(1);
                    ProjectClasses.ConnectDevices connectDevices = new ProjectClasses.ConnectDevices(yystack[yytop - 4].minor.yy910, yystack[yytop - 2].minor.yy910);
                    yystack[yytop - 1].minor.yy104.ApplyTo(connectDevices);
                    ObjectCreated(connectDevices, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yy279.Add(connectDevices);
                    yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                    break;
                }
            case 311:
                {
                    yygotominor.yy279 = new List<ProjectClasses.IConnectionListItem>(1);
                    ProjectClasses.ConnectPins connectPins = new ProjectClasses.ConnectPins(yystack[yytop - 4].minor.yy377, yystack[yytop - 2].minor.yy377);
                    yystack[yytop - 1].minor.yy589.ApplyTo(connectPins);
                    ObjectCreated(connectPins, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yy279.Add(connectPins);
                    yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                    break;
                }
            case 312:
                {
                    Parser.CommonDeviceParams deviceParams = new Parser.CommonDeviceParams(yystack[yytop - 1].minor.yy273, null);
                    yygotominor.yy279 = ReducePddConnections(yystack[yytop - 4].minor.yy142, yystack[yytop - 2].minor.yy604, deviceParams, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                    break;
                }
            case 313:
                yygotominor.yy279 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 314:
                yygotominor.yy142 = new List<ProjectClasses.DeviceRef>();
                yygotominor.yy142.Add(yystack[yytop].minor.yy910);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 315:
                yystack[yytop - 2].minor.yy142.Add(yystack[yytop].minor.yy910);
                yygotominor.yy142 = yystack[yytop - 2].minor.yy142;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 316:
                yystack[yytop].minor.yy377.Device.BoardName = "XJLINK";
                yystack[yytop].minor.yy377.Device.IsExternal = true;
                yygotominor.yy377 = yystack[yytop].minor.yy377;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 317:
                yygotominor.yy377 = yystack[yytop].minor.yy377;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 319:
                ReduceChainDescription(yystack[yytop - 5].minor.yy219, yystack[yytop - 4].minor.yy564, yystack[yytop - 3].minor.yy1090, yystack[yytop - 2].minor.yy974);
                yygotominor.yyLineNo = yystack[yytop - 8].minor.yyLineNo;
                break;
            case 320:
                ReduceConnectorDescription(yystack[yytop - 3].minor.yy604, yystack[yytop - 2].minor.yy1004);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 321:
                yygotominor.yy1004 = new List<object>();
                break;
            case 322:
                if (yystack[yytop].minor.yy938 != null)
                {
                    yystack[yytop - 1].minor.yy1004.Add(yystack[yytop].minor.yy938);
                }
                yygotominor.yy1004 = yystack[yytop - 1].minor.yy1004;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 323:
                yygotominor.yy938 = new Parser.ConnectorTapPin(yystack[yytop - 1].minor.yy377, PinUsage.Tdi, yystack[yytop - 3].minor.yy20);
                ObjectCreated(yygotominor.yy938, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 324:
                yygotominor.yy938 = new Parser.ConnectorTapPin(yystack[yytop - 1].minor.yy377, PinUsage.Tdo, yystack[yytop - 3].minor.yy20);
                ObjectCreated(yygotominor.yy938, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 325:
                yygotominor.yy938 = ParsePinMap(m_ioContext, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 326:
                yygotominor.yy938 = yystack[yytop].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 327:
                yygotominor.yy938 = null;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 328:
                yygotominor.yy20 = 0;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 329:
                yygotominor.yy20 = 1;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 330:
                yygotominor.yy20 = 2;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 331:
                yygotominor.yy20 = 3;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 332:
                yygotominor.yy20 = 0;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 333:
                yygotominor.yy20 = 1;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 334:
                yygotominor.yy20 = 2;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 335:
                yygotominor.yy20 = 3;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 336:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 337:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 338:
                yygotominor.yy219 = ReduceJtagChainFrequency(yystack[yytop - 1].minor.yy219);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 339:
                yygotominor.yy219 = MELMELIA.Common.Frequency.Zero;
                break;
            case 340:
                yygotominor.yy219 = ReduceFrequency(yystack[yytop - 1].minor.yy0.ConstantInt, yystack[yytop].minor.yy20);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 341:
                yygotominor.yy20 = 1000000;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 342:
                yygotominor.yy20 = 1000;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 343:
                yygotominor.yy564 = default(Parser.JtagChainOptions);
                break;
            case 344:
                yygotominor.yy564 = yystack[yytop - 1].minor.yy564.Combine(yystack[yytop].minor.yy564);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 345:
                yygotominor.yy564 = new Parser.JtagChainOptions(yystack[yytop - 1].minor.yy273, null, null);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 346:
                yygotominor.yy564 = new Parser.JtagChainOptions(null, yystack[yytop - 1].minor.yy273, null);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 347:
                yygotominor.yy564 = new Parser.JtagChainOptions(null, null, yystack[yytop - 2].minor.yy335);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 348:
            case 349:
                if (!(yystack[yytop - 2].minor.yy666 is null))
                {
                    if (yystack[yytop - 1].minor.yy243 != null)
                    {
                        yystack[yytop - 2].minor.yy666.AddExternalPins(yystack[yytop - 1].minor.yy243);
                    }
                    yystack[yytop - 2].minor.yy666.Sequences = yystack[yytop].minor.yy265;
                    if (!(yystack[yytop].minor.yy265 is null))
                    {
                        yystack[yytop].minor.yy265.PinMap = yystack[yytop - 2].minor.yy666;
                    }
                }
                yygotominor.yy666 = yystack[yytop - 2].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 350:
            case 351:
                yygotominor.yy666 = yystack[yytop - 2].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 352:
            case 354:
                yygotominor.yy265 = null;
                break;
            case 353:
            case 355:
                yygotominor.yy265 = yystack[yytop].minor.yy265;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 356:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.MultiIce, false, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 357:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.ByteBlaster, false, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 358:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.OldXilinx, false, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 359:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.MELMELIA, false, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 360:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdi, "TDI");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 361:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdo, "TDO");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 362:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tck);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 363:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tms);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 364:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.High, "HIGH");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 365:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Low, "LOW");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 366:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.PowerPin1FromUSB = yystack[yytop].minor.yy273;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 367:
                if (!(yystack[yytop - 1].minor.yy666 is null) && !(yystack[yytop].minor.yy1042 is null))
                {
                    if (Enumerable.Contains(yystack[yytop - 1].minor.yy666.PioPins, yystack[yytop].minor.yy1042))
                    {
                        PinmapHost.SyntaxError($"PIO pin {yystack[yytop].minor.yy1042.Name} already defined.");
                    }
                    else if (IPinmapParserHostExtensions.CheckForPinDuplication(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy1042.Pin))
                    {
                        yystack[yytop - 1].minor.yy666.AddPioPin(yystack[yytop].minor.yy1042);
                    }
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 368:
                yygotominor.yy666 = new PinMapping(false);
                break;
            case 369:
                yygotominor.yy666 = yystack[yytop - 2].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 370:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 371:
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                if (!(yystack[yytop - 1].minor.yy143 is null))
                {
                    yystack[yytop - 1].minor.yy143.TdiTmsDriver = TdiTmsDriver.None;
                    yystack[yytop - 1].minor.yy143.TdiTckDriver = TdiTckDriver.None;
                }
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 372:
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 373:
            case 374:
            case 375:
            case 376:
                yygotominor.yy322 = yystack[yytop - 1].minor.yy322;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 377:
                if (MELMELIA.Preamble.XJEaseKeywords.IsKeyword(yystack[yytop - 3].minor.yy0.String))
                {
                    PinmapHost.SyntaxError($"PIO pin name cannot be the same as an XJEase keyword");
                    yygotominor.yy1042 = null;
                }
                else
                {
                    yygotominor.yy1042 = new PioPin(yystack[yytop - 3].minor.yy0.String, yystack[yytop - 1].minor.yy143);
                    PinmapHost.OnObjectCreated(yygotominor.yy1042, yystack[yytop - 1].minor.yyLineNo);
                }
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 378:
                yygotominor.yy322 = new List<PinDescription>();
                yygotominor.yy322.Add(yystack[yytop].minor.yy143);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 379:
                yystack[yytop - 2].minor.yy322.Add(yystack[yytop].minor.yy143);
                yygotominor.yy322 = yystack[yytop - 2].minor.yy322;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 380:
                if (!(yystack[yytop - 1].minor.yy143 is null))
                {
                    yystack[yytop - 1].minor.yy143.Strength = yystack[yytop].minor.yy204;
                }
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 381:
                if (!(yystack[yytop].minor.yy143 is null))
                {
                    yystack[yytop].minor.yy143.Strength = DriveStrength.Default;
                }
                yygotominor.yy143 = yystack[yytop].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 382:
                yygotominor.yy204 = DriveStrength.Weak;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 383:
                yygotominor.yy204 = DriveStrength.Default;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 384:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.MultiIce, true, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 385:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.ByteBlaster, true, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 386:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.OldXilinx, true, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 387:
                yygotominor.yy666 = PinmapFactory.Create(PinMappingType.MELMELIA, true, PowerFromUsb.None);
                PinmapHost.OnObjectCreated(yygotominor.yy666, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 388:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdi, "TDI");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 389:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdo, "TDO");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 390:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdi2, "TDI2");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 391:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdo2, "TDO2");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 392:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdi3, "TDI3");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 393:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdo3, "TDO3");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 394:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdi4, "TDI4");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 395:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.Tdo4, "TDO4");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 396:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tck);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 397:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tck2);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 398:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tck3);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 399:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tck4);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 400:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tms);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 401:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tms2);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 402:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tms3);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 403:
                IPinmapParserHostExtensions.MapPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Tms4);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 404:
                IPinmapParserHostExtensions.MapRtckPin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322);
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 405:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.High, "HIGH");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 406:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Low, "LOW");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 407:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.Input, "INPUT");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 408:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    if (Enumerable.Contains(yystack[yytop - 1].minor.yy666.PioPins, yystack[yytop].minor.yy1042))
                    {
                        PinmapHost.SyntaxError($"PIO pin {yystack[yytop].minor.yy1042.Name} already defined.");
                    }
                    else if (IPinmapParserHostExtensions.CheckForPinDuplication(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy1042.Pin))
                    {
                        yystack[yytop - 1].minor.yy666.AddPioPin(yystack[yytop].minor.yy1042);
                    }
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 409:
                IPinmapParserHostExtensions.MapPinWithName(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy322, PinUsage.SoftGnd, "SOFT_GND");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 410:
                if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref).Any())
                {
                    PinmapHost.SyntaxError($"Only one VREF pin allowed in a MAPPING.");
                }
                else if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref1).Any())
                {
                    PinmapHost.SyntaxError($"Cannot have a VREF1 and a VREF pin defined in a MAPPING.");
                }
                else if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref2).Any())
                {
                    PinmapHost.SyntaxError($"Cannot have a VREF2 and a VREF pin defined in a MAPPING.");
                }
                else if (IPinmapParserHostExtensions.CheckForPinDuplication(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143))
                {
                    yystack[yytop - 1].minor.yy666.AddPin(yystack[yytop].minor.yy143, PinUsage.Vref);
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 411:
                if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref1).Any())
                {
                    PinmapHost.SyntaxError($"Only one VREF1 pin allowed in a MAPPING.");
                }
                else if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref).Any())
                {
                    PinmapHost.SyntaxError($"Cannot have a VREF1 and a VREF pin defined in a MAPPING.");
                }
                else if (IPinmapParserHostExtensions.CheckForPinDuplication(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143))
                {
                    yystack[yytop - 1].minor.yy666.AddPin(yystack[yytop].minor.yy143, PinUsage.Vref1);
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 412:
                if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref2).Any())
                {
                    PinmapHost.SyntaxError($"Only one VREF2 pin allowed in a MAPPING.");
                }
                else if (yystack[yytop - 1].minor.yy666.FindPinUsage(PinUsage.Vref).Any())
                {
                    PinmapHost.SyntaxError($"Cannot have a VREF2 and a VREF pin defined in a MAPPING.");
                }
                else if (IPinmapParserHostExtensions.CheckForPinDuplication(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143))
                {
                    yystack[yytop - 1].minor.yy666.AddPin(yystack[yytop].minor.yy143, PinUsage.Vref2);
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 413:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.SigGen, "SIG_GEN");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 414:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.RunButton, "RUN_BUTTON");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 415:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.LedRunning, "LED_RUNNING");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 416:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.LedPass, "LED_PASS");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 417:
                IPinmapParserHostExtensions.MapUniquePin(PinmapHost, yystack[yytop - 1].minor.yy666, yystack[yytop].minor.yy143, PinUsage.LedFail, "LED_FAIL");
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 418:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.PowerPin1FromUSB = yystack[yytop].minor.yy273;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 419:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.PowerPin11FromUSB = yystack[yytop].minor.yy273;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 420:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.SwdClk = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 421:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.SwdIo = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 422:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.InitialSigGenFrequency = yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 423:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.OutputVoltageBank1 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 424:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.OutputVoltageBank2 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 425:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.InputVoltageThresholdBank1 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 426:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.InputVoltageLogicBank1 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 427:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.InputVoltageThresholdBank2 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 428:
                if (!(yystack[yytop - 1].minor.yy666 is null))
                {
                    yystack[yytop - 1].minor.yy666.InputVoltageLogicBank2 = (int)yystack[yytop].minor.yy85;
                }
                yygotominor.yy666 = yystack[yytop - 1].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 429:
                yygotominor.yy666 = new PinMapping(true);
                break;
            case 430:
                yygotominor.yy666 = yystack[yytop - 2].minor.yy666;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 431:
            case 432:
                if (!(yystack[yytop - 1].minor.yy143 is null))
                {
                    yygotominor.yy85 = yystack[yytop - 1].minor.yy143.PinNum - 1u;
                }
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 433:
                yygotominor.yy85 = yystack[yytop - 1].minor.yy0.ConstantInt;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 434:
            case 435:
                yygotominor.yy273 = yystack[yytop - 1].minor.yy273;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 436:
            case 437:
            case 438:
            case 439:
            case 440:
            case 441:
            case 442:
            case 443:
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 444:
            case 445:
            case 446:
            case 447:
            case 448:
            case 449:
            case 450:
            case 451:
            case 452:
            case 453:
            case 454:
            case 455:
                yygotominor.yy322 = yystack[yytop - 1].minor.yy322;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 456:
                yygotominor.yy1042 = new PioPin(yystack[yytop - 3].minor.yy0.String, yystack[yytop - 1].minor.yy143);
                PinmapHost.OnObjectCreated(yygotominor.yy1042, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 457:
                yygotominor.yy322 = yystack[yytop - 1].minor.yy322;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 458:
            case 459:
            case 460:
            case 461:
            case 462:
            case 463:
            case 464:
            case 465:
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 466:
            case 467:
            case 468:
            case 469:
            case 470:
            case 471:
                yygotominor.yy85 = yystack[yytop - 1].minor.yy85;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 472:
            case 474:
            case 476:
            case 477:
            case 478:
                yygotominor.yy322 = new List<PinDescription>();
                yygotominor.yy322.Add(yystack[yytop].minor.yy143);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 473:
            case 475:
            case 479:
            case 480:
            case 481:
                yystack[yytop - 2].minor.yy322.Add(yystack[yytop].minor.yy143);
                yygotominor.yy322 = yystack[yytop - 2].minor.yy322;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 482:
                if (!(yystack[yytop - 3].minor.yy143 is null))
                {
                    yystack[yytop - 3].minor.yy143.InputVoltage = yystack[yytop].minor.yy592;
                    yystack[yytop - 3].minor.yy143.Strength = yystack[yytop - 2].minor.yy204;
                    yystack[yytop - 3].minor.yy143.Slew = yystack[yytop - 1].minor.yy1123;
                }
                yygotominor.yy143 = yystack[yytop - 3].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 483:
                if (!(yystack[yytop - 2].minor.yy143 is null))
                {
                    yystack[yytop - 2].minor.yy143.InputVoltage = yystack[yytop].minor.yy592;
                    yystack[yytop - 2].minor.yy143.Strength = yystack[yytop - 1].minor.yy204;
                }
                yygotominor.yy143 = yystack[yytop - 2].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 484:
            case 489:
                if (!(yystack[yytop - 1].minor.yy143 is null))
                {
                    yystack[yytop - 1].minor.yy143.InputVoltage = yystack[yytop].minor.yy592;
                }
                yygotominor.yy143 = yystack[yytop - 1].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 485:
                if (!(yystack[yytop - 3].minor.yy143 is null))
                {
                    yystack[yytop - 3].minor.yy143.Strength = yystack[yytop - 2].minor.yy204;
                    yystack[yytop - 3].minor.yy143.Slew = yystack[yytop - 1].minor.yy1123;
                    yystack[yytop - 3].minor.yy143.InputVoltage = yystack[yytop].minor.yy592;
                }
                yygotominor.yy143 = yystack[yytop - 3].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 486:
                if (!(yystack[yytop - 2].minor.yy143 is null))
                {
                    yystack[yytop - 2].minor.yy143.Strength = yystack[yytop - 1].minor.yy204;
                    yystack[yytop - 2].minor.yy143.Slew = yystack[yytop].minor.yy1123;
                }
                yygotominor.yy143 = yystack[yytop - 2].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 487:
                if (!(yystack[yytop - 4].minor.yy143 is null))
                {
                    yystack[yytop - 4].minor.yy143.Strength = yystack[yytop - 3].minor.yy204;
                    yystack[yytop - 4].minor.yy143.Slew = yystack[yytop - 2].minor.yy1123;
                    yystack[yytop - 4].minor.yy143.TdiTmsDriver = yystack[yytop - 1].minor.yy1010;
                    yystack[yytop - 4].minor.yy143.TdiTckDriver = yystack[yytop].minor.yy651;
                }
                yygotominor.yy143 = yystack[yytop - 4].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 488:
                if (!(yystack[yytop].minor.yy143 is null))
                {
                    yystack[yytop].minor.yy143.TdiTmsDriver = TdiTmsDriver.None;
                    yystack[yytop].minor.yy143.TdiTckDriver = TdiTckDriver.None;
                }
                yygotominor.yy143 = yystack[yytop].minor.yy143;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 490:
                {
                    decimal outputVoltage = yystack[yytop].minor.yy0.ConstantDecimal;
                    if (outputVoltage < 1.1m || outputVoltage > 3.5m || outputVoltage % 0.1m != 0m)
                    {
                        PinmapHost.SyntaxError($"Invalid output voltage: {outputVoltage}");
                        yygotominor.yy85 = 3300u;
                    }
                    else
                    {
                        yygotominor.yy85 = (uint)(outputVoltage * 1000m);
                    }
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 491:
                {
                    uint logicMillivolts = (uint)(yystack[yytop].minor.yy1006 * 1000m);
                    if (PinMapping.IsValidLogicLevel((int)logicMillivolts))
                    {
                        yygotominor.yy85 = logicMillivolts;
                    }
                    else
                    {
                        PinmapHost.SyntaxError($"Invalid logic voltage: {yystack[yytop].minor.yy1006}");
                        yygotominor.yy85 = 3300u;
                    }
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 492:
                yygotominor.yy85 = (uint)(yystack[yytop].minor.yy1006 * 1000m);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 493:
                {
                    decimal inputVoltage = yystack[yytop].minor.yy0.ConstantDecimal;
                    if (inputVoltage > 3.5m || inputVoltage % 0.1m != 0m)
                    {
                        PinmapHost.SyntaxError($"Invalid input voltage: {inputVoltage}");
                        yygotominor.yy1006 = 3.3m;
                    }
                    else
                    {
                        yygotominor.yy1006 = inputVoltage;
                    }
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 494:
                yygotominor.yy1010 = TdiTmsDriver.None;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 495:
                yygotominor.yy1010 = TdiTmsDriver.Tdi;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 496:
                yygotominor.yy1010 = TdiTmsDriver.Tms;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 497:
                yygotominor.yy1010 = TdiTmsDriver.Both;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 498:
                yygotominor.yy651 = TdiTckDriver.None;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 499:
                yygotominor.yy651 = TdiTckDriver.Tdi;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 500:
                yygotominor.yy651 = TdiTckDriver.Tck;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 501:
                yygotominor.yy651 = TdiTckDriver.Both;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 502:
                yygotominor.yy204 = DriveStrength.Ohms50;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 503:
                yygotominor.yy204 = DriveStrength.Ohms56;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 504:
                yygotominor.yy204 = DriveStrength.Ohms58;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 505:
                yygotominor.yy204 = DriveStrength.Ohms68;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 506:
                yygotominor.yy204 = DriveStrength.Ohms75;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 507:
                yygotominor.yy204 = DriveStrength.Ohms82;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 508:
                yygotominor.yy204 = DriveStrength.Ohms100;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 509:
                yygotominor.yy204 = DriveStrength.Ohms135;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 510:
                yygotominor.yy204 = DriveStrength.Ohms150;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 511:
                yygotominor.yy204 = DriveStrength.Ohms160;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 512:
                yygotominor.yy204 = DriveStrength.Ohms180;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 513:
                yygotominor.yy204 = DriveStrength.Ohms200;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 514:
                yygotominor.yy204 = DriveStrength.Ohms300;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 515:
                yygotominor.yy204 = DriveStrength.Maximum;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 516:
                yygotominor.yy1123 = SlewRate.Slow;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 517:
                yygotominor.yy1123 = SlewRate.Medium;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 518:
                yygotominor.yy1123 = SlewRate.Fast;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 519:
                yygotominor.yy592 = PinInputVoltage.Auto;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 520:
                yygotominor.yy592 = PinInputVoltage.V1_2;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 521:
                yygotominor.yy592 = PinInputVoltage.V1_8;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 522:
                yygotominor.yy592 = PinInputVoltage.V2_5;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 523:
                yygotominor.yy592 = PinInputVoltage.V3_3;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 524:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 525:
                yygotominor.yy273 = false;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 526:
                {
                    uint pinNumber = yystack[yytop].minor.yy0.ConstantInt;
                    if (pinNumber < 1u || pinNumber > 20u)
                    {
                        PinmapHost.SyntaxError($"Invalid XJLink pin number: {pinNumber}");
                        yygotominor.yy143 = null;
                    }
                    else
                    {
                        yygotominor.yy143 = new PinDescription(pinNumber);
                        PinmapHost.OnObjectCreated(yygotominor.yy143, yystack[yytop].minor.yyLineNo);
                    }
                    yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                    break;
                }
            case 527:
                yygotominor.yy243 = null;
                break;
            case 528:
                yygotominor.yy243 = yystack[yytop - 2].minor.yy243;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 529:
                yygotominor.yy243 = null;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 530:
                yygotominor.yy243 = new List<ExternalHardwarePin>();
                break;
            case 531:
                yystack[yytop - 2].minor.yy243.Add(yystack[yytop - 1].minor.yy517);
                yygotominor.yy243 = yystack[yytop - 2].minor.yy243;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 532:
                yygotominor.yy243 = yystack[yytop - 2].minor.yy243;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 533:
                if (MELMELIA.Preamble.XJEaseKeywords.IsKeyword(yystack[yytop - 2].minor.yy0.String))
                {
                    PinmapHost.SyntaxError($"External hardware pin name cannot be the same as an XJEase keyword");
                    yygotominor.yy517 = null;
                }
                else
                {
                    yygotominor.yy517 = new ExternalHardwarePin(yystack[yytop - 2].minor.yy0.String, yystack[yytop].minor.yy1095);
                    PinmapHost.OnObjectCreated(yygotominor.yy517, yystack[yytop - 2].minor.yyLineNo);
                }
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 534:
                yygotominor.yy1095 = new MELMELIA.Common.PinDescriptor(yystack[yytop - 4].minor.yy0.String, yystack[yytop - 2].minor.yy0.String, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 535:
            case 536:
                yygotominor.yy604 = yystack[yytop].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 537:
                yygotominor.yy265 = new SequenceCollection();
                ((MELMELIA.Collections.KeyedCollection<string, Sequence>)yygotominor.yy265).AddRange(yystack[yytop - 3].minor.yy939);
                yygotominor.yy265.SetTrst(yystack[yytop - 2].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 538:
            case 560:
                yygotominor.yy265 = null;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 539:
            case 561:
                yygotominor.yy939 = new List<Sequence>();
                break;
            case 540:
            case 562:
                if (!(yystack[yytop].minor.yy152 is null))
                {
                    yystack[yytop - 1].minor.yy939.Add(yystack[yytop].minor.yy152);
                }
                yygotominor.yy939 = yystack[yytop - 1].minor.yy939;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 541:
            case 563:
                yygotominor.yy152 = new Sequence(yystack[yytop - 3].minor.yy604);
                PinmapHost.OnObjectCreated(yygotominor.yy152, yystack[yytop - 3].minor.yyLineNo);
                yygotominor.yy152.AppendSteps(yystack[yytop - 2].minor.yy65, false);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 542:
            case 564:
                yygotominor.yy152 = null;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 543:
            case 565:
                yygotominor.yy65 = new List<ISequenceStep>();
                break;
            case 544:
            case 566:
                yystack[yytop - 1].minor.yy65.Add(yystack[yytop].minor.yy351);
                yygotominor.yy65 = yystack[yytop - 1].minor.yy65;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 545:
            case 567:
                yygotominor.yy351 = yystack[yytop - 1].minor.yy709;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 546:
            case 568:
                yygotominor.yy351 = new SequenceNamed(yystack[yytop - 1].minor.yy604);
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 547:
            case 569:
                yygotominor.yy351 = new SequenceTmsReset();
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 548:
            case 570:
                yygotominor.yy351 = new SequenceXJEase(yystack[yytop - 1].minor.yy0.String);
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 549:
            case 571:
                yygotominor.yy351 = new SequenceSleep(yystack[yytop - 2].minor.yy0.ConstantInt);
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 4].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 550:
            case 575:
                yygotominor.yy709 = new SequenceSet();
                PinmapHost.OnObjectCreated(yygotominor.yy709, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yy709.AddSteps(yystack[yytop].minor.yy789);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 551:
            case 576:
                yygotominor.yy789 = new List<SetStep>();
                yygotominor.yy789.Add(yystack[yytop].minor.yy333);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 552:
            case 577:
                yystack[yytop - 2].minor.yy789.Add(yystack[yytop].minor.yy333);
                yygotominor.yy789 = yystack[yytop - 2].minor.yy789;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 553:
            case 578:
                yystack[yytop - 2].minor.yy333.Value = yystack[yytop].minor.yy162;
                yygotominor.yy333 = yystack[yytop - 2].minor.yy333;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 554:
            case 579:
                yygotominor.yy333 = new SetStep(new SetStepPin(yystack[yytop].minor.yy0.String));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 555:
            case 580:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tms));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 556:
            case 584:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tck));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 557:
            case 588:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tdi));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 558:
                PinmapHost.SyntaxError($"Cannot drive TDO.");
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 559:
                yygotominor.yy265 = new SequenceCollection();
                ((MELMELIA.Collections.KeyedCollection<string, Sequence>)yygotominor.yy265).AddRange(yystack[yytop - 4].minor.yy939);
                yygotominor.yy265.SetTrst(yystack[yytop - 3].minor.yy604);
                yygotominor.yy265.SetSubchainResets(yystack[yytop - 2].minor.yy683);
                yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                break;
            case 572:
                yygotominor.yy351 = new SequenceSelectSubchain(yystack[yytop - 2].minor.yy0.String);
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 573:
                yygotominor.yy351 = new SequenceValidateSubchain();
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 574:
                yygotominor.yy351 = new SequenceSafeBitstream();
                PinmapHost.OnObjectCreated(yygotominor.yy351, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 581:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tms2));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 582:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tms3));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 583:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tms4));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 585:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tck2));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 586:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tck3));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 587:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tck4));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 589:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tdi2));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 590:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tdi3));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 591:
                yygotominor.yy333 = new SetStep(new SetStepPin(PinUsage.Tdi4));
                PinmapHost.OnObjectCreated(yygotominor.yy333, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 592:
                PinmapHost.SyntaxError($"Cannot drive TDO1.");
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 593:
                PinmapHost.SyntaxError($"Cannot drive TDO2.");
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 594:
                PinmapHost.SyntaxError($"Cannot drive TDO3.");
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 595:
                PinmapHost.SyntaxError($"Cannot drive TDO4.");
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 596:
                yygotominor.yy604 = null;
                break;
            case 597:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 598:
            case 600:
                yygotominor.yy683 = new Dictionary<string, string>();
                break;
            case 599:
                yygotominor.yy683 = yystack[yytop - 2].minor.yy683;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 601:
                yygotominor.yy683 = yystack[yytop - 1].minor.yy683;
                yystack[yytop - 1].minor.yy683.Add(yystack[yytop].minor.yy255.Key, yystack[yytop].minor.yy255.Value);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 602:
                yygotominor.yy255 = new KeyValuePair<string, string>(yystack[yytop - 3].minor.yy604, yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 603:
                yygotominor.yy604 = yystack[yytop].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 604:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 605:
                switch (yystack[yytop].minor.yy0.ConstantInt)
                {
                case 0:
                    yygotominor.yy162 = MELMELIA.Common.DriveValue.Low;
                    break;
                case 1:
                    yygotominor.yy162 = MELMELIA.Common.DriveValue.High;
                    break;
                default:
                    PinmapHost.SyntaxError($"Can only SET pins to 1, 0 or I - invalid value: {yystack[yytop].minor.yy0.ConstantInt}");
                    break;
                }
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 606:
                yygotominor.yy162 = MELMELIA.Common.DriveValue.Disable;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 607:
            case 609:
                yygotominor.yy1090 = new List<ProjectClasses.Profile>();
                break;
            case 608:
                yygotominor.yy1090 = yystack[yytop - 2].minor.yy1090;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 610:
                yygotominor.yy1090 = yystack[yytop - 1].minor.yy1090;
                yystack[yytop - 1].minor.yy1090.Add(yystack[yytop].minor.yy338);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 611:
                yygotominor.yy338 = new ProjectClasses.Profile(yystack[yytop - 7].minor.yy604, yystack[yytop - 4].minor.yy626, yystack[yytop - 6].minor.yy273);
                yygotominor.yyLineNo = yystack[yytop - 8].minor.yyLineNo;
                break;
            case 612:
                yygotominor.yy273 = false;
                break;
            case 613:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 614:
                yygotominor.yy626 = new List<string>();
                break;
            case 615:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yystack[yytop - 2].minor.yy626.Add(yystack[yytop - 1].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 616:
            case 618:
                yygotominor.yy974 = new List<ProjectClasses.Subchain>();
                break;
            case 617:
                yygotominor.yy974 = yystack[yytop - 2].minor.yy974;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 619:
                yygotominor.yy974 = yystack[yytop - 1].minor.yy974;
                yystack[yytop - 1].minor.yy974.Add(yystack[yytop].minor.yy516);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 620:
                yygotominor.yy516 = new ProjectClasses.Subchain(yystack[yytop - 8].minor.yy604, yystack[yytop - 5].minor.yy68, yystack[yytop - 7].minor.yy264, yystack[yytop - 2].minor.yy626) { UsesAllHardware = yystack[yytop - 2].minor.yy626 == null };
                yygotominor.yyLineNo = yystack[yytop - 9].minor.yyLineNo;
                break;
            case 621:
                yygotominor.yy264 = new List<int>();
                break;
            case 622:
                yygotominor.yy264 = yystack[yytop - 1].minor.yy264;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 623:
                yygotominor.yy626 = null;
                break;
            case 624:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 625:
                yygotominor.yy68 = new List<MELMELIA.Common.JtagDeviceDescriptor>();
                break;
            case 626:
                yygotominor.yy68 = yystack[yytop - 1].minor.yy68;
                yygotominor.yy68.Add(yystack[yytop].minor.yy406);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 627:
                yygotominor.yy626 = new List<string>();
                break;
            case 628:
                yygotominor.yy626 = yystack[yytop - 1].minor.yy626;
                yygotominor.yy626.Add(yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 629:
                yygotominor.yy406 = new MELMELIA.Common.JtagDeviceDescriptor(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 630:
                yygotominor.yy406 = new MELMELIA.Common.JtagDeviceDescriptor(yystack[yytop - 4].minor.yy604, yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 631:
                yygotominor.yy264 = new List<int>();
                yygotominor.yy264.Add(yystack[yytop].minor.yy20);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 632:
                yygotominor.yy264 = yystack[yytop - 2].minor.yy264;
                yystack[yytop - 2].minor.yy264.Add(yystack[yytop].minor.yy20);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 633:
                yygotominor.yy335 = new ProjectClasses.SkewOverrideCollection();
                yygotominor.yy335.Add(yystack[yytop].minor.yy932.Item1, yystack[yytop].minor.yy932.Item2);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 634:
                yystack[yytop - 1].minor.yy335.Add(yystack[yytop].minor.yy932.Item1, yystack[yytop].minor.yy932.Item2);
                yygotominor.yy335 = yystack[yytop - 1].minor.yy335;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 635:
                yygotominor.yy932 = (yystack[yytop - 3].minor.yy604, yystack[yytop - 2].minor.yy431);
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 636:
                yygotominor.yy604 = ProjectClasses.SkewOverrideCollection.WholeChain;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 637:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 638:
                yygotominor.yy431 = new List<ProjectClasses.FrequencySkewOverride>();
                break;
            case 639:
                yystack[yytop].minor.yy431.Add(yystack[yytop - 1].minor.yy489);
                yygotominor.yy431 = yystack[yytop].minor.yy431;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 640:
                yygotominor.yy489 = ReduceAutoSkewFrequencyAssignment(yystack[yytop - 3].minor.yy219, yystack[yytop - 1].minor.yy0.ConstantInt);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 641:
                yygotominor.yy819 = new ProjectClasses.ConnTestParams();
                break;
            case 642:
                if (yystack[yytop - 4].minor.yy1025 == Parser.ConnTestType.ConnTest)
                {
                    yygotominor.yy819 = ReduceConnTestDebug(yystack[yytop - 2].minor.yy540, yystack[yytop - 2].minor.yyLineNo);
                }
                else
                {
                    yygotominor.yy819 = ReduceNetTestDebug(yystack[yytop - 2].minor.yy540, yystack[yytop - 2].minor.yyLineNo);
                }
                yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                break;
            case 643:
                yygotominor.yy819 = new ProjectClasses.ConnTestParams();
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 644:
                yygotominor.yy1025 = Parser.ConnTestType.ConnTest;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 645:
                yygotominor.yy1025 = Parser.ConnTestType.NetTest;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 646:
                yygotominor.yy540 = new List<Parser.ConnTestParam>();
                break;
            case 647:
                yystack[yytop - 2].minor.yy540.Add(yystack[yytop - 1].minor.yy184);
                yygotominor.yy540 = yystack[yytop - 2].minor.yy540;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 648:
                yygotominor.yy540 = yystack[yytop - 2].minor.yy540;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 649:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.MaxNets, yystack[yytop].minor.yy0.ConstantInt, "MAX_NETS");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 650:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Direction, yystack[yytop].minor.yy273, "DIRECTION");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 651:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Mode, yystack[yytop].minor.yy1073, "FORMAT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 652:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Wait, yystack[yytop].minor.yy273, "WAIT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 653:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Random, yystack[yytop].minor.yy273, "RANDOM");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 654:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Seed, yystack[yytop].minor.yy0.ConstantInt, "SEED");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 655:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.CheckAllNets, true, "INDIRECT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 656:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.CheckAllNets, false, "INDIRECT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 657:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.OneWayShorts, yystack[yytop].minor.yy273, "ONE_WAY");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 658:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Dot6Enable, yystack[yytop].minor.yy273, "DOT6ENABLE");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 659:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.Dot6Time, yystack[yytop].minor.yy0.ConstantInt, "DOT6TIME");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 660:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.LogicEnable, yystack[yytop].minor.yy273, "LOGICENABLE");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 661:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.InterScanDelay, yystack[yytop].minor.yy0.ConstantInt, "INTERSCAN_DELAY");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 662:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.EnableExternalPins, yystack[yytop].minor.yy273, "EXTERNAL_PINS");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 663:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.EnableXJLink2Pins, yystack[yytop].minor.yy273, "XJLINK2_PINS");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 664:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.EnableExternalLogic, yystack[yytop].minor.yy273, "EXTERNAL_LOGICTEST");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 665:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.EnableAllExternalLogic, yystack[yytop].minor.yy273, "ALL_EXTERNAL_LOGICTEST");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 666:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.CheckInterBoardShorts, yystack[yytop].minor.yy273, "CHECK_INTERBOARD_SHORTS");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 667:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.FullDataOutput, yystack[yytop].minor.yy0.ConstantInt, "FULL_OUTPUT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 668:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.ComCtrlDiffForced, yystack[yytop].minor.yy273, "COMCTRL_DIFF_FORCED");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 669:
                yygotominor.yy184 = new Parser.ConnTestParam(Parser.ConnTestParamType.IgnoreSinglePinShort, yystack[yytop].minor.yy273, "IGNORE_SINGLE_PIN_SHORT");
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 670:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 671:
                yygotominor.yy273 = false;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 672:
                if (yystack[yytop].minor.yy162 == MELMELIA.Common.DriveValue.Disable)
                {
                    Errors.Add($"Cannot specify DISABLE as final state in NET_TEST.", false);
                }
                yygotominor.yy1073 = new Parser.NetTestMode(yystack[yytop - 2].minor.yy162, yystack[yytop].minor.yy162);
                ObjectCreated(yygotominor.yy1073, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 673:
                yygotominor.yy162 = MELMELIA.Common.DriveValue.Disable;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 674:
                yygotominor.yy162 = MELMELIA.Common.DriveValue.High;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 675:
                yygotominor.yy162 = MELMELIA.Common.DriveValue.Low;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 676:
                yygotominor.yy165 = null;
                break;
            case 677:
                {
                    ProjectClasses.Runner.TestListInfo testListInfo = new ProjectClasses.Runner.TestListInfo();
                    ((List<ProjectClasses.Runner.TestGroupInfo>)testListInfo.Groups).AddRange(yystack[yytop - 2].minor.yy1007);
                    yygotominor.yy165 = new ProjectClasses.TestList(testListInfo);
                    yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                    break;
                }
            case 678:
                yygotominor.yy1007 = new List<ProjectClasses.Runner.TestGroupInfo>();
                break;
            case 679:
                yystack[yytop - 1].minor.yy1007.Add(yystack[yytop].minor.yy670);
                yygotominor.yy1007 = yystack[yytop - 1].minor.yy1007;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 680:
                {
                    ProjectClasses.Runner.TestGroupInfo groupInfo = new ProjectClasses.Runner.TestGroupInfo(yystack[yytop - 5].minor.yy604, (string)null);
                    groupInfo.ProfileName = yystack[yytop - 4].minor.yy604;
                    groupInfo.VariantProfiles = yystack[yytop - 3].minor.yy504;
                    yygotominor.yy670 = groupInfo;
                    ((List<ProjectClasses.Runner.TestFunctionInfo>)yygotominor.yy670.Functions).AddRange(yystack[yytop - 2].minor.yy737);
                    ObjectCreated(yygotominor.yy670, yystack[yytop - 5].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                    break;
                }
            case 681:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 682:
                yygotominor.yy604 = null;
                break;
            case 683:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 684:
                yygotominor.yy504 = null;
                break;
            case 685:
                if (yystack[yytop - 7].minor.yy504 is null)
                {
                    yystack[yytop - 7].minor.yy504 = new MELMELIA.Collections.SerializableDictionary<string, string>();
                }
                ((Dictionary<string, string>)yystack[yytop - 7].minor.yy504)[yystack[yytop - 4].minor.yy604] = yystack[yytop - 1].minor.yy604;
                yygotominor.yy504 = yystack[yytop - 7].minor.yy504;
                yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                break;
            case 686:
                yygotominor.yy737 = new List<ProjectClasses.Runner.TestFunctionInfo>();
                yygotominor.yy737.Add(yystack[yytop].minor.yy1043);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 687:
                yystack[yytop - 1].minor.yy737.Add(yystack[yytop].minor.yy1043);
                yygotominor.yy737 = yystack[yytop - 1].minor.yy737;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 688:
                {
                    ProjectClasses.Runner.CircuitFunctionInfo circuitFunction = new ProjectClasses.Runner.CircuitFunctionInfo();
                    circuitFunction.Function = yystack[yytop - 1].minor.yy604;
                    yygotominor.yy1043 = circuitFunction;
                    ObjectCreated(yygotominor.yy1043, yystack[yytop - 1].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                    break;
                }
            case 689:
                {
                    ProjectClasses.Runner.DeviceFunctionInfo deviceFunction = new ProjectClasses.Runner.DeviceFunctionInfo();
                    deviceFunction.Device = yystack[yytop - 4].minor.yy604;
                    deviceFunction.Function = yystack[yytop - 2].minor.yy604;
                    deviceFunction.Filename = yystack[yytop - 1].minor.yy716;
                    yygotominor.yy1043 = deviceFunction;
                    ObjectCreated(yygotominor.yy1043, yystack[yytop - 4].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                    break;
                }
            case 690:
                {
                    ProjectClasses.Runner.DeviceFunctionInfo deviceFunction = new ProjectClasses.Runner.DeviceFunctionInfo();
                    deviceFunction.Board = yystack[yytop - 6].minor.yy604;
                    deviceFunction.Device = yystack[yytop - 4].minor.yy604;
                    deviceFunction.Function = yystack[yytop - 2].minor.yy604;
                    deviceFunction.Filename = yystack[yytop - 1].minor.yy716;
                    yygotominor.yy1043 = deviceFunction;
                    ObjectCreated(yygotominor.yy1043, yystack[yytop - 6].minor.yyLineNo);
                    yygotominor.yyLineNo = yystack[yytop - 6].minor.yyLineNo;
                    break;
                }
            case 691:
                yygotominor.yy1043 = new ProjectClasses.Runner.ConnTestFunctionInfo();
                ObjectCreated(yygotominor.yy1043, yystack[yytop - 1].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 692:
                yygotominor.yy716 = null;
                break;
            case 693:
                yygotominor.yy716 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 694:
                yygotominor.yy670 = null;
                break;
            case 695:
                yygotominor.yy670 = yystack[yytop - 2].minor.yy670;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 696:
                yygotominor.yy946 = yystack[yytop].minor.yy946;
                m_lexer.EndLibraryFilesSection();
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 697:
                m_lexer.StartLibraryFilesSection();
                break;
            case 698:
                yygotominor.yy946 = null;
                break;
            case 699:
                yygotominor.yy946 = yystack[yytop - 2].minor.yy946;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 700:
                yygotominor.yy946 = new ProjectClasses.IncludedLibraryFileCollection();
                break;
            case 701:
                yygotominor.yy946 = ReduceLibraryFilesList(yystack[yytop - 1].minor.yy946, yystack[yytop].minor.yy472);
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 702:
                yygotominor.yy472 = CreateIncludedLibraryFile(yystack[yytop - 11].minor.yy604, yystack[yytop - 7].minor.yy604, yystack[yytop - 3].minor.yy604, yystack[yytop - 10].minor.yy1133);
                yygotominor.yyLineNo = yystack[yytop - 11].minor.yyLineNo;
                break;
            case 703:
                yygotominor.yy1133 = null;
                break;
            case 704:
                yygotominor.yy1133 = yystack[yytop - 1].minor.yy1122;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 705:
                yygotominor.yy1122 = ParseLibraryId(yystack[yytop].minor.yy604);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 706:
                yygotominor.yy188 = yystack[yytop - 2].minor.yy188;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 707:
                yygotominor.yy188 = new List<ProjectClasses.Variants.Variant>();
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 708:
            case 709:
                yygotominor.yy188 = new List<ProjectClasses.Variants.Variant>();
                break;
            case 710:
                yystack[yytop - 1].minor.yy188.Add(yystack[yytop].minor.yy614);
                yygotominor.yy188 = yystack[yytop - 1].minor.yy188;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 711:
                yygotominor.yy614 = ReduceProjectVariant(yystack[yytop - 4].minor.yy604, yystack[yytop - 3].minor.yy626, yystack[yytop - 2].minor.yy279);
                yygotominor.yyLineNo = yystack[yytop - 7].minor.yyLineNo;
                break;
            case 712:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 713:
                yygotominor.yy626 = new List<string>();
                break;
            case 714:
                yystack[yytop - 1].minor.yy626.Add(yystack[yytop].minor.yy604);
                yygotominor.yy626 = yystack[yytop - 1].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 715:
                yygotominor.yy626 = new List<string>();
                break;
            case 716:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 4].minor.yyLineNo;
                break;
            case 717:
                yygotominor.yy626 = new List<string>();
                break;
            case 718:
                yystack[yytop - 2].minor.yy626.Add(yystack[yytop - 1].minor.yy604);
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 719:
                yygotominor.yy273 = false;
                break;
            case 720:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 721:
                yygotominor.yy377 = new ProjectClasses.PinRef(yystack[yytop - 2].minor.yy604, yystack[yytop].minor.yy604);
                ObjectCreated(yygotominor.yy377, yystack[yytop - 2].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 722:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 723:
                yygotominor.yy604 = yystack[yytop].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 724:
                yygotominor.yy604 = "K";
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 725:
                yygotominor.yy604 = "I";
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 726:
                yygotominor.yy604 = "M";
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 727:
                yygotominor.yy604 = "Z";
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 728:
                yygotominor.yy142 = ReduceConComponentList(yystack[yytop - 3].minor.yy910, yystack[yytop].minor.yy910, yystack[yytop - 3].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 729:
                yygotominor.yy142 = new List<ProjectClasses.DeviceRef>(1);
                yygotominor.yy142.Add(yystack[yytop].minor.yy910);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 730:
                if (yystack[yytop - 2].minor.yy142 == null)
                {
                    yygotominor.yy142 = new List<ProjectClasses.DeviceRef>(1);
                    yygotominor.yy142.Add(yystack[yytop].minor.yy910);
                }
                else
                {
                    yystack[yytop - 2].minor.yy142.Add(yystack[yytop].minor.yy910);
                    yygotominor.yy142 = yystack[yytop - 2].minor.yy142;
                }
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 731:
                {
                    List<ProjectClasses.DeviceRef> rangeDevices = ReduceConComponentList(yystack[yytop - 3].minor.yy910, yystack[yytop].minor.yy910, yystack[yytop - 3].minor.yyLineNo);
                    yygotominor.yy142 = ReduceLists<ProjectClasses.DeviceRef>(yystack[yytop - 5].minor.yy142, rangeDevices);
                    yygotominor.yyLineNo = yystack[yytop - 5].minor.yyLineNo;
                    break;
                }
            case 732:
                yygotominor.yy910 = new ProjectClasses.DeviceRef(yystack[yytop].minor.yy604);
                ObjectCreated(yygotominor.yy910, yystack[yytop].minor.yyLineNo);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 733:
                yystack[yytop].minor.yy910.BoardName = "XJLINK";
                yystack[yytop].minor.yy910.IsExternal = true;
                yygotominor.yy910 = yystack[yytop].minor.yy910;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 734:
            case 736:
                yygotominor.yy910 = yystack[yytop].minor.yy910;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 735:
                yystack[yytop].minor.yy910.BoardName = yystack[yytop - 2].minor.yy604;
                yygotominor.yy910 = yystack[yytop].minor.yy910;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 737:
                yystack[yytop].minor.yy377.Device.BoardName = yystack[yytop - 2].minor.yy604;
                yygotominor.yy377 = yystack[yytop].minor.yy377;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 738:
                yygotominor.yy377 = yystack[yytop].minor.yy377;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 739:
                yygotominor.yy604 = yystack[yytop - 1].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 740:
            case 742:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 741:
                yygotominor.yy604 = "";
                yygotominor.yyLineNo = yystack[yytop - 1].minor.yyLineNo;
                break;
            case 743:
                yygotominor.yy604 = yystack[yytop].minor.yy0.String;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 744:
                yygotominor.yy273 = true;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 745:
                yygotominor.yy273 = false;
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 746:
                yygotominor.yy604 = yystack[yytop].minor.yy604;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 747:
                yygotominor.yy626 = null;
                break;
            case 748:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 749:
                yygotominor.yy626 = null;
                yygotominor.yyLineNo = yystack[yytop - 3].minor.yyLineNo;
                break;
            case 750:
                yygotominor.yy626 = new List<string>();
                break;
            case 751:
                yystack[yytop - 2].minor.yy626.Add(yystack[yytop - 1].minor.yy604);
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 752:
                yygotominor.yy626 = yystack[yytop - 2].minor.yy626;
                yygotominor.yyLineNo = yystack[yytop - 2].minor.yyLineNo;
                break;
            case 753:
            case 754:
                yygotominor.yy976 = new Parser.BoardConfigValue(yystack[yytop].minor.yy0.String, true);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            case 755:
                yygotominor.yy976 = new Parser.BoardConfigValue(yystack[yytop].minor.yy604, false);
                yygotominor.yyLineNo = yystack[yytop].minor.yyLineNo;
                break;
            }

            int yygoto = yyRuleInfo[yyruleno].lhs;
            int yysize = yyRuleInfo[yyruleno].nrhs;
            idx -= yysize;
            top = stack[idx];
            int yyact = yy_find_parser_action(yygoto);
            if (yyact < StateCount)
            {
                yy_shift(yyact, yygoto, yygotominor);
                return;
            }
            if (yyact == AcceptAction)
            {
                yy_accept();
            }
        }
    }
}
