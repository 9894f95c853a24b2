/*
 * Reads an LDD text file token by token from an LddLexer and fills an LDDFile with truth tables
 * and logic device types. Parse checks the file-level COMPAT_VERSION and DESCRIPTION tags, then an
 * optional NAMESPACE, then a run of TABLE and LOGIC blocks. TABLE blocks go through ParseTable.
 * LOGIC blocks go through ParseLogicBlock, which uses ParsePinOutBlocks and ParsePinOut for one or
 * more PINOUT sections, each holding footprint, power, ground and gate lines. Built-in
 * AND/OR/NAND/NOR gates produce truth tables that are passed back up and added to the file next to
 * the declared ones. Every helper hands on the current token, either by returning it or through a
 * ref/out parameter, and SyntaxError throws a ParseException, so parsing stops at the first error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses.Parser
{
    /// <summary>
    /// One lexer token: its kind, its source text and the line it came from, which SyntaxError uses
    /// to place error messages.
    /// </summary>
    internal struct LddLexVal
    {
        public LddLexVal(string text)
        {
            this.Value = LddToken.Value;
            this.Text = text;
            this.yyLineNo = 0;
        }

        public LddLexVal(LddToken token, string text, int lineNo)
        {
            this.Value = token;
            this.Text = text;
            this.yyLineNo = lineNo;
        }

        public readonly LddToken Value;
        public readonly string Text;
        public readonly int yyLineNo;

        /// <summary>
        /// The fields are readonly, so changing the kind and line means building a new value that
        /// keeps the same text.
        /// </summary>
        public LddLexVal Update(LddToken value, int lineNo)
        {
            return new LddLexVal(value, this.Text, lineNo);
        }

        /// <summary>
        /// Gives the kind alone when there is no text, otherwise the kind followed by the quoted
        /// text, for example: Value ("H").
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                return this.Value.ToString();
            }
            else
            {
                return string.Format("{0} (\"{1}\")", this.Value, this.Text);
            }
        }
    }

    /// <summary>
    /// Parser bound to a single LDDFile. Results are written straight into that file, and its File
    /// property supplies both the lexer input and the name used in error locations.
    /// </summary>
    public class LddParser
    {
        public LddParser(LDDFile file)
        {
            m_file = file;
        }

        /// <summary>
        /// Maps one truth-table cell to a TTPinVal, for example "1" becomes One. "X" maps to Z and
        /// "Z" maps to Hiz. On failure the out value stays Z, but SyntaxError throws before false
        /// can reach the caller.
        /// </summary>
        private bool GetPinVal(LddLexVal tok, out TTPinVal val)
        {
            val = TTPinVal.Z;
            // Only Value tokens can be cells, so a stray keyword or punctuation in a row is
            // reported here with its text.
            if (tok.Value != LddToken.Value)
            {
                SyntaxError(tok, "Unexpected {0} as input/output value", tok.Text);
                return false;
            }
            switch (tok.Text)
            {
                case "X":
                    val = TTPinVal.Z;
                    break;
                case "H":
                    val = TTPinVal.High;
                    break;
                case "L":
                    val = TTPinVal.Low;
                    break;
                case "0":
                    val = TTPinVal.Zero;
                    break;
                case "1":
                    val = TTPinVal.One;
                    break;
                case "Z":
                    val = TTPinVal.Hiz;
                    break;
                default:
                    SyntaxError(tok, "Truth table contains value \"{0}\" which is not a valid TruthTable value (should be L,H,X,0,1 or Z)", tok.Text);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Turns the token's line into a FileLocation, formats msg with args as format items, and
        /// always throws ParseException. Because of this, none of the false or null returns that
        /// follow its calls are ever seen by a caller.
        /// </summary>
        private void SyntaxError(LddLexVal tok, string msg, params string[] args)
        {
            FileLocation fl = new FileLocation((string)m_file.File, (uint)tok.yyLineNo);
            FileLocation fileLocation = fl;
            string message = msg;
            object[] formatParameters = args;
            throw new ParseException(fileLocation, string.Format(message, formatParameters));
        }

        /// <summary>
        /// Parses a TABLE body after its name. The expected form is a pin list in brackets, ';', an
        /// optional DESCRIPTION := text ;, one or more rows of comma-separated values each ending
        /// in ';', and finally END ;. The first token read must be '(' directly after the name,
        /// with no ';' in between.
        /// </summary>
        private NCTruthTable ParseTable(LddLexer lexer, string key)
        {
            LddLexVal tok;
            var ret = new NCTruthTable(key);
            // Pin names.
            tok = lexer.NextToken();

            if (tok.Value != LddToken.OpenBracket)
            {
                SyntaxError(tok, "Expecting bracket '(' followed by list of pin names.");
                return null;
            }

            // Alternation flag: false means a name is expected next and true means a comma is
            // expected, so "(A,B,Y)" gives names at the odd positions and commas between them.
            bool lastWasValue = false;

            for (tok = lexer.NextToken(); tok.Value != LddToken.CloseBracket; tok = lexer.NextToken())
            {
                if ((!lastWasValue && tok.Value != LddToken.Value) || (lastWasValue && (tok.Value != LddToken.Comma)))
                {
                    SyntaxError(tok, "Expected pin names in TABLE definition as comma-separated list of valid pin names");
                    return null;
                }

                if (!lastWasValue)
                {
                    try
                    {
                        // AddPin signals a repeated pin name with ArgumentException, which is
                        // turned into a located syntax error.
                        ret.AddPin(tok.Text);
                    }
                    catch (ArgumentException)
                    {
                        SyntaxError(tok, "pin names in TABLE definition must be unique");
                        return null;
                    }
                    lastWasValue = true;
                }
                else
                {
                    lastWasValue = false;
                }
            }

            // The token after ')' must be ';' to close the name declaration.
            tok = lexer.NextToken();
            if (tok.Value != LddToken.Semicolon)
            {
                SyntaxError(tok, "Expected ';' after 'NAME(...)' declaration");
                return null;
            }

            // DESCRIPTION is optional. On both paths tok ends up on the first token after the
            // header, which should be the first row value.
            tok = lexer.NextToken();
            if (tok.Value == LddToken.Description)
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    this.SyntaxError(tok, "Expected := after 'DESCRIPTION'");
                    return null;
                }
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Value)
                {
                    this.SyntaxError(tok, "'DESCRIPTION' is empty");
                    return null;
                }
                ret.Description = tok.Text;
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Semicolon)
                {
                    this.SyntaxError(tok, "Missing ';' at end of 'DESCRIPTION'");
                    return null;
                }
                tok = lexer.NextToken();
            }

            // Truth table rows
            while (tok.Value == LddToken.Value)
            {
                // Get all the values
                lastWasValue = false;
                // A fresh array is sized to the pin count for each row. With pins (A,B,Y), the row
                // "H,L,X;" fills slots 0, 1 and 2.
                var rowvals = new TTPinVal[ret.Pins.Count];
                int rowcount = 0;
                for (; tok.Value != LddToken.Semicolon; tok = lexer.NextToken())
                {
                    if (!lastWasValue && tok.Value != LddToken.Value ||
                        lastWasValue && tok.Value != LddToken.Comma)
                    {
                        SyntaxError(tok, "Expected pin values in truth table should be comma-separated list of valid values (H,L,X,0,1,Z) then ';'");
                        return null;
                    }
                    if (!lastWasValue)
                    {
                        lastWasValue = true;
                        TTPinVal tPinVal;
                        var res = GetPinVal(tok, out tPinVal);
                        if (res)
                        {
                            // Rejects a row with too many values before writing past the array.
                            // With three pins, the fourth value in "H,L,X,1;" triggers this check.
                            if (rowcount >= rowvals.Length)
                            {
                                SyntaxError(tok, "Each row of values for the table must have the same number of entries as there are pins defined");
                                return null;
                            }
                            rowvals[rowcount] = tPinVal;
                            ++rowcount;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        lastWasValue = false;
                    }
                }
                if (tok.Value == LddToken.Semicolon)
                {
                    // Catches rows that are too short. For example, "H,L;" against three pins
                    // leaves rowcount at 2.
                    if (rowcount != ret.Pins.Count)
                    {
                        SyntaxError(tok, "Each row of values for the table must have the same number of entries as there are pins defined");
                        return null;
                    }

                    // The row is stored only after its width has been checked.
                    ret.CreateTruthTableRow(rowvals);
                }
                // If the next token is a Value it starts another row; any other token ends the row
                // loop and is checked below as END.
                tok = lexer.NextToken();
            }

            // A table that declares pins must have at least one row. A table with an empty pin
            // list is allowed to have none.
            if (ret.Pins.Any() && ret.NumRows == 0)
            {
                SyntaxError(tok, "At least one row must be defined in the table as there are pins defined");
                return null;
            }

            if (tok.Value != LddToken.End)
            {
                SyntaxError(tok, "Expecting 'END' to 'TABLE' definition");
                return null;
            }
            tok = lexer.NextToken();
            if (tok.Value != LddToken.Semicolon)
            {
                SyntaxError(tok, "Missing ';' after 'END'");
                return null;
            }
            return ret;
		}

		/**
         * Real parsing of logic block follows
         */
		private LogicDeviceType ParseLogicBlock(LddLexer lexer, LDDFileNamespace curNamespace, string blockname, int lineno, out StringKeyCollection<NCTruthTable> builtInTables)
		{
			// The collection is created before anything is read, so the out parameter is always
			// assigned. It receives the built-in tables required by gates in every PINOUT of this
			// block.
			builtInTables = new StringKeyCollection<NCTruthTable>();

            // still within LogicBlock 
            LogicDeviceType ldt = new LogicDeviceType(curNamespace, blockname);
            // The block must open with VERSION := integer ;. After that come zero or more PARTNAME
            // := name ; lines, an optional DESCRIPTION, one or more PINOUT blocks, and END ;.
            LddLexVal tok = lexer.NextToken();

			if (tok.Value != LddToken.Version)
			{
				SyntaxError(tok, "Expected 'VERSION' for 'LOGIC' block");
				return null;
			}
			tok = lexer.NextToken();
			if (tok.Value != LddToken.Assign)
			{
				SyntaxError(tok, "Expecting ':=' after 'VERSION'");
				return null;
			}
			tok = lexer.NextToken();
			if (tok.Value != LddToken.Value)
			{
				SyntaxError(tok, "Invalid 'VERSION' for 'LOGIC' block");
				return null;
            }
            int version;
            // The version must parse as an int, so a value such as "1.0" is rejected here even
            // though the lexer accepted it as a Value.
            if (!int.TryParse(tok.Text, out version))
            {
                SyntaxError(tok, "Invalid 'VERSION' for 'LOGIC' block");
                return null;
            }
            ldt.Version = version;
            tok = lexer.NextToken();

            if (tok.Value != LddToken.Semicolon)
            {
                SyntaxError(tok, "Missing ';'");
                return null;
            }

            // Each pass starts on a PARTNAME token. The body reads := name ;, and the for-step
            // then reads the next token, so the loop exits on the first token that is not
            // PARTNAME.
            for (tok = lexer.NextToken(); tok.Value == LddToken.PartName; tok = lexer.NextToken())
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    SyntaxError(tok, "Expecting ':=' after 'PARTNAME'");
                    return null;
                }
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Value)
                {
                    SyntaxError(tok, "Expecting a part name for logic block '{0}'", blockname);
                    return null;
                }
                ldt.AlternateNames.Add(tok.Text);
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Semicolon)
                {
                    SyntaxError(tok, "Missing ';'");
                    return null;
                }

            }

            if (tok.Value == LddToken.Description)
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    this.SyntaxError(tok, "Expected := after 'DESCRIPTION'");
                    return null;
                }
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Value)
                {
                    this.SyntaxError(tok, "'DESCRIPTION' is empty");
                    return null;
                }
                ldt.Description = tok.Text;
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Semicolon)
                {
                    this.SyntaxError(tok, "Missing ';' at end of 'DESCRIPTION'");
                    return null;
                }
                tok = lexer.NextToken();
            }

            // Bit code declaration -- we are now at the start of/within our first pinout
            if (!ParsePinOutBlocks(lexer, ldt, builtInTables, ref tok))
            {
                return null;
            }

            if (tok.Value != LddToken.End)
            {
                SyntaxError(tok, "Did not get expected 'END' to 'LOGIC' definition");
                return null;
            }
            tok = lexer.NextToken();
            if (tok.Value != LddToken.Semicolon)
            {
                SyntaxError(tok, "Missing ';' after 'END'");
                return null;
            }
            return ldt;
        }

        /// <summary>
        /// Reads consecutive PINOUT ... END ; blocks into ldt, requiring at least one because the
        /// first check runs before the loop condition. Built-in tables from every pinout are merged
        /// into the shared collection, and the first table seen for a key is kept.
        /// </summary>
        private bool ParsePinOutBlocks(LddLexer lexer, LogicDeviceType ldt, StringKeyCollection<NCTruthTable> builtInTables, ref LddLexVal tok)
        {
            do
            {
                if (tok.Value != LddToken.PinOut)
                {
                    this.SyntaxError(tok, "Expected 'PINOUT'");
                    return false;
                }

                StringKeyCollection<NCTruthTable> localTables;
                LddLexVal nextTok;
                // ParsePinOut starts from the token after PINOUT and returns the token it stopped
                // on through nextTok, because the current token cannot be passed back by ref from
                // there.
                var plo = ParsePinOut(lexer, out localTables, out nextTok);

                foreach (var newTruthTable in localTables)
                {
                    // Two pinouts that both use, for example, a two-input AND produce tables with
                    // the same key, and only one copy is kept.
                    if (!builtInTables.ContainsKey(newTruthTable.Key))
                    {
                        builtInTables.Add(newTruthTable);
                    }
                }
                try
                {
                    ldt.AddPinOut(plo);
                }
                catch (ArgumentException)
                {
                    // AddPinOut rejects a second pinout with the same footprint. The error is
                    // placed on the PINOUT token, not on the footprint itself.
                    this.SyntaxError(tok, "A 'LOGIC' definition cannot contain multiple 'PINOUT' blocks with the same 'FOOTPRINT'");
                    return false;
                }

                // Current token is now the first token after the END in the PinOut definition
                tok = nextTok;
                // ParsePinOut stops at the first token that does not start a section or a gate,
                // and that token must be END.
                if (tok.Value != LddToken.End)
                {
                    SyntaxError(tok, "Did not get expected 'END' to 'PINOUT' definition");
                    return false;
                }
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Semicolon)
                {
                    SyntaxError(tok, "Missing ';' after 'END'");
                    return false;
                }

                // Reads past ';'. If the next token is another PINOUT the loop runs again;
                // otherwise the token is handed back to the caller through tok.
                tok = lexer.NextToken();
            }
            while (tok.Value == LddToken.PinOut);

            return true;
		}

		// Assumes the current token is 'PINOUT'. Returns new/next token in nextTok
		private LogicPinOut ParsePinOut(LddLexer lexer, out StringKeyCollection<NCTruthTable> builtInTables, out LddLexVal nextTok)
		{
			// Tables for built-in gates in this pinout are collected here for the caller to merge.
			builtInTables = new StringKeyCollection<NCTruthTable>();

            var plo = new LogicPinOut();

            // nextTok is assigned at once so the out parameter is set on every path. Its final
            // value is set after the gate loop.
            var tok = lexer.NextToken();
            nextTok = tok;

            // Footprint 
            bool lastWasValue = false;
            // FOOTPRINT, POWER and GROUND are each optional but only recognised in that order. For
            // example, with POWER before FOOTPRINT, the FOOTPRINT token is not matched by any
            // later check, ends the gate loop, and the caller then reports a missing END.
            if (tok.Value == LddToken.Footprint)
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    SyntaxError(tok, "Expected := after 'FOOTPRINT'");
                    return null;
                }

                lastWasValue = false;
                for (tok = lexer.NextToken(); tok.Value != LddToken.Semicolon; tok = lexer.NextToken())
                {
                    if ((!lastWasValue && tok.Value != LddToken.Value) || (lastWasValue && (tok.Value != LddToken.Comma)))
                    {
                        SyntaxError(tok, "Expected pins in 'FOOTPRINT' definition as comma-separated list");
                        return null;
                    }
                    if (!lastWasValue)
                    {
                        lastWasValue = true;
                        try
                        {
                            // Repeated footprint names are rejected by AddFootPrint with
                            // ArgumentException, and that error names the duplicate.
                            plo.AddFootPrint(tok.Text);
                        }
                        catch (ArgumentException)
                        {
                            this.SyntaxError(tok, "Cannot have multiple footprints named '{0}' in the same 'PINOUT'",
                                                    tok.Text);
                            return null;
                        }
                    }
                    else
                    {
                        lastWasValue = false;
                    }
                }
                // Covers "FOOTPRINT := ;", where the loop ends at once without adding anything.
                if (plo.FootPrints.Count == 0)
                {
                    SyntaxError(tok, "Expected pins in 'FOOTPRINT' definition as comma-separated list");
                    return null;
                }
                tok = lexer.NextToken();
            }

            // Power
            if (tok.Value == LddToken.Power)
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    SyntaxError(tok, "Expected := after 'POWER'");
                    return null;
                }
                lastWasValue = false;
                for (tok = lexer.NextToken(); tok.Value != LddToken.Semicolon; tok = lexer.NextToken())
                {
                    if ((!lastWasValue && tok.Value != LddToken.Value) || (lastWasValue && (tok.Value != LddToken.Comma)))
                    {
                        SyntaxError(tok, "Expected pins in 'POWER' definition as comma-separated list");
                        return null;
                    }
                    if (!lastWasValue)
                    {
                        lastWasValue = true;
                        plo.AddPowerPin(tok.Text);
                    }
                    else
                    {
                        lastWasValue = false;
                    }
                }
                // An empty POWER list is rejected in the same way as an empty footprint list.
                if (plo.PowerPins.Count == 0)
                {
                    SyntaxError(tok, "Expected pins in 'POWER' definition as comma-separated list");
                    return null;
                }
                tok = lexer.NextToken();
            }

            // Ground
            if (tok.Value == LddToken.Ground)
            {
                tok = lexer.NextToken();
                if (tok.Value != LddToken.Assign)
                {
                    SyntaxError(tok, "Expected := after 'GROUND'");
                    return null;
                }
                lastWasValue = false;
                for (tok = lexer.NextToken(); tok.Value != LddToken.Semicolon; tok = lexer.NextToken())
                {
                    if ((!lastWasValue && tok.Value != LddToken.Value) || (lastWasValue && (tok.Value != LddToken.Comma)))
                    {
                        SyntaxError(tok, "Expected pins in 'GROUND' definition as comma-separated list");
                        return null;
                    }
                    if (!lastWasValue)
                    {
                        lastWasValue = true;
                        plo.AddGroundPin(tok.Text);
                    }
                    else
                    {
                        lastWasValue = false;
                    }
                }
                // An empty GROUND list is rejected in the same way.
                if (plo.GroundPins.Count == 0)
                {
                    SyntaxError(tok, "Expected pins in 'GROUND' definition as comma-separated list");
                    return null;
                }
                tok = lexer.NextToken();
            }

            // set up the gates
            while ((tok.Value == LddToken.Value) || (tok.Value == LddToken.Or) || (tok.Value == LddToken.And) || (tok.Value == LddToken.Nand) || (tok.Value == LddToken.Nor))
            {
                string gateName = null;
                TTBuiltInGateType? builtLogicType = null;

                if (tok.Value == LddToken.Value)
                {
                    gateName = tok.Text;
                }
                else
                {
                    switch (tok.Value)
                    {
                        case LddToken.And:
                            builtLogicType = TTBuiltInGateType.AND;
                            break;
                        case LddToken.Or:
                            builtLogicType = TTBuiltInGateType.OR;
                            break;
                        case LddToken.Nand:
                            builtLogicType = TTBuiltInGateType.NAND;
                            break;
                        case LddToken.Nor:
                            builtLogicType = TTBuiltInGateType.NOR;
                            break;
                        default:
                            throw new ParseException("Unknown built-in gate type.");
                    }
                }

                // Node names are collected in the order written. A repeat is only caught later,
                // when CreateLogicGate adds them to the gate.
                List<string> nodes = new List<string>();
                tok = lexer.NextToken();
                if (tok.Value != LddToken.OpenBracket)
                {
                    SyntaxError(tok, "Expected '('");
                    return null;
                }

                lastWasValue = false;
                for (tok = lexer.NextToken(); tok.Value != LddToken.CloseBracket; tok = lexer.NextToken())
                {
                    if ((!lastWasValue && tok.Value != LddToken.Value) || (lastWasValue && (tok.Value != LddToken.Comma)))
                    {
                        SyntaxError(tok, "Expected pins in 'PINOUT' definition as comma-separated list within parentheses");
                        return null;
                    }
                    if (!lastWasValue)
                    {
                        lastWasValue = true;
                        nodes.Add(tok.Text);
                    }
                    else
                    {
                        lastWasValue = false;
                    }
                }
                bool multiDeviceGate;
                tok = lexer.NextToken();
                // An optional DIRECT keyword between ')' and ';' marks the gate as multi-device
                // logic.
                if (tok.Value == LddToken.Direct)
                {
                    multiDeviceGate = true;
                    tok = lexer.NextToken();
                }
                else
                {
                    multiDeviceGate = false;
                }
                if (tok.Value != LddToken.Semicolon)
                {
                    SyntaxError(tok, "Missing ';'");
                    return null;
                }

                // A named gate stores only the table name here. This code does not check whether
                // such a table exists.
                if (gateName != null)
                {
                    LogicGate lg;
                    if(!this.CreateLogicGate(gateName, nodes, multiDeviceGate, tok, out lg))
                    {
                        return null;
                    }
                    if (!this.TryAddGateToPinout(plo, lg, tok))
                    {
                        return null;
                    }

                }
                else if (builtLogicType.HasValue)
                {
                    // For a built-in gate the table comes from the factory, based on the gate type
                    // and the number of nodes, and the gate uses that table's Key as its table
                    // name.
                    var truthTable = NCTruthTableFactory.CreateBuiltInTable(builtLogicType.Value, nodes.Count);
                    LogicGate lg;
                    if (!this.CreateLogicGate(truthTable.Key, nodes, multiDeviceGate, tok, out lg))
                    {
                        return null;
                    }
                    if (!this.TryAddGateToPinout(plo, lg, tok))
                    {
                        return null;
                    }
                    // Identical built-in gates in one pinout share one table entry, because the
                    // table is only added when its key is new.
                    if (!builtInTables.ContainsKey(truthTable.Key))
                    {
                        builtInTables.Add(truthTable);
                    }


                }
                // Moves past ';' to the token that decides whether another gate line follows.
                tok = lexer.NextToken();
            }
            // Usually this is END, which ParsePinOutBlocks checks.
            nextTok = tok;

            return plo;
        }

        /// <summary>
        /// Builds a gate bound to tablename with the given nodes. A node listed twice, as in
        /// AND(A,A,Y), makes AddNodes throw ArgumentException, which is reported at the gate's ';'
        /// token.
        /// </summary>
        private bool CreateLogicGate(string tablename, List<string> nodes, bool multiDeviceGate, LddLexVal token, out LogicGate lg)
        {
            lg = new LogicGate(tablename);
            try
            {
                lg.AddNodes(nodes, false);
				lg.IsMultiDeviceLogic = multiDeviceGate;
			}
			catch (ArgumentException)
			{
                this.SyntaxError(token, "A pin can only be included once in a Truth Table");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the gate to the pinout. AddLogicGate's ArgumentException for an identical gate
        /// definition becomes a syntax error at the gate's ';' token.
        /// </summary>
        private bool TryAddGateToPinout(LogicPinOut pinOut,
                                        LogicGate lg,
                                        LddLexVal currentToken)
        {
            try
            {
                pinOut.AddLogicGate(lg);
            }
            catch (ArgumentException)
            {
                this.SyntaxError(currentToken,
                                    "A 'PINOUT' definition cannot contain multiple identical Truth Table definitions");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses the whole file into m_file. Logic device types are gathered locally and added at
        /// the end, while truth tables are added to the file as each one is parsed.
        /// </summary>
        public void Parse()
        {
            var logicBlocks = new LDDFileNamespaceCollection<LogicDeviceType>();

            if (!PathUtils.IsPathValid(m_file.File.ProjectFileName))
            {
				SyntaxError(default(LddLexVal), $"{m_file.File.ProjectFileName}: The filename is not valid");
				return;
			}

			// LLD Format and version information
			using (LddLexer lexer = new LddLexer(m_file.File))
			{
				// The first token decides whether there is a header: any token other than
				// NAMESPACE, TABLE, LOGIC or EOF must be a header tag.
				LddLexVal tok = lexer.NextToken();

				// this will scan first two pieces of info, for format and version
				while (tok.Value != LddToken.Namespace && tok.Value != LddToken.Table && tok.Value != LddToken.Logic && tok.Value != LddToken.EOF)
				{
					bool isVersionTag = false;
					switch (tok.Value)
					{
						case LddToken.CompatVersion:
						case LddToken.Description:
							// COMPAT_VERSION and DESCRIPTION share the := value ; syntax, so they
							// share one branch and this flag tells them apart.
							isVersionTag = tok.Value == LddToken.CompatVersion;
							// next thing is the format 
							tok = lexer.NextToken();
							if (tok.Value != LddToken.Assign)
							{
								SyntaxError(tok, "Expecting ':=' after 'DESCRIPTION'");
								return;
							}
							tok = lexer.NextToken();
							// EmptyString is accepted here, unlike DESCRIPTION inside TABLE and
							// LOGIC, so an empty file description is allowed.
							if (tok.Value != LddToken.Value && tok.Value != LddToken.EmptyString)
							{
								SyntaxError(tok, "'DESCRIPTION' is empty");
								return;
							}
							if (isVersionTag)
							{
								int version;
								if (!int.TryParse(tok.Text, out version))
								{
									SyntaxError(tok, "Invalid compat version");
									return;
								}
								if (version > (uint)(CompatVersion<LddCompatVersion>)LDD_COMPAT_VERSION)
								{
									throw new ParseException(new FileLocation((string)m_file.File, 0), "This file is not compatible with this version of MELMELIA");
								}
							}
							else
							{
								m_file.Description = tok.Text;
							}
							tok = lexer.NextToken();
							if (tok.Value != LddToken.Semicolon)
							{
								SyntaxError(tok, "Missing ';'");
								return;
							}
							break;
						default:
							SyntaxError(tok, "Expecting 'NAMESPACE', 'TABLE' or 'LOGIC'");
							return;
					}
					tok = lexer.NextToken();
				}

				// Check if there is a namespace declaration
				bool defaultNamespace = false; ;
				LDDFileNamespace curNameSpace;
				// Without NAMESPACE, every block goes into a default namespace and no closing END
				// is expected.
				if (tok.Value != LddToken.Namespace)
				{
					// no namespace declaration so use default
					defaultNamespace = true;
					curNameSpace = new LDDFileNamespace();
				}
				else
				{
					tok = lexer.NextToken();
					if (tok.Value != LddToken.Value && tok.Value != LddToken.EmptyString)
					{
						// Using the word 'table' as the value is okay but in this instance
						// there is nothing wrong with having a name for a namespace where
						// the first letters make up a reserved word.
						SyntaxError(tok, "'NAMESPACE' is empty");
						return;
					}
					curNameSpace = new LDDFileNamespace(tok.Text);
					tok = lexer.NextToken();
				}

				// Loop over the remaining 'TABLE' and 'LOGIC' definitions
				while (true)
				{
					// END and EOF end the current namespace. An explicit namespace needs END ;,
					// and after that comes either EOF or another NAMESPACE name. A default
					// namespace stops at whichever of the two comes first.
					if (tok.Value == LddToken.End || tok.Value == LddToken.EOF)
					{
						if (!defaultNamespace)
						{
							if (tok.Value != LddToken.End)
							{
								SyntaxError(tok, "Expecting 'END' to 'NAMESPACE' definition");
								return;
							}
							tok = lexer.NextToken();
							if (tok.Value != LddToken.Semicolon)
							{
								SyntaxError(tok, "Missing ';' after 'END'");
								return;
							}
							tok = lexer.NextToken();
							if (tok.Value == LddToken.EOF)
							{
								break;
							}
							if (tok.Value != LddToken.Namespace)
							{
								SyntaxError(tok, "Expecting 'NAMESPACE'");
								return;
							}
							tok = lexer.NextToken();
							if (tok.Value != LddToken.Value && tok.Value != LddToken.EmptyString)
							{
								SyntaxError(tok, "'NAMESPACE' is empty");
								return;
							}
							// A fresh namespace object is used for each named section, and the
							// following blocks are registered under it.
							curNameSpace = new LDDFileNamespace(tok.Text);
							tok = lexer.NextToken();
							continue;
						}
						break;
					}

					// Inside a namespace, only TABLE or LOGIC may start a block.
					if (tok.Value != LddToken.Table && tok.Value != LddToken.Logic)
					{
						SyntaxError(tok, "Expecting 'TABLE' or 'LOGIC'");
						return;
					}
					bool blockIsTable = false;
					if (tok.Value == LddToken.Table)
					{
						blockIsTable = true;
					}
					tok = lexer.NextToken();
					if (tok.Value != LddToken.Name)
					{
						SyntaxError(tok, "Expecting 'NAME' after '{0}'", blockIsTable ? "TABLE" : "LOGIC");
						return;
					}
					tok = lexer.NextToken();
					if (tok.Value != LddToken.Assign)
					{
						SyntaxError(tok, "Expecting ':=' after 'NAME'");
						return;
					}

					tok = lexer.NextToken();
					// A TABLE cannot take a built-in gate keyword as its name, because gate lines
					// would read that name as the built-in type.
					if (blockIsTable && (tok.Value == LddToken.Or || tok.Value == LddToken.And ||
						tok.Value == LddToken.Nand || tok.Value == LddToken.Nor))
					{
						SyntaxError(tok, "Truth Table in LDD file conflicts with use of built-in table type. Use a different name");
						return;
					}
					if (tok.Value != LddToken.Value)
					{
						string err = "Expecting name for " + (blockIsTable ? "'TABLE'" : "'LOGIC'");
						SyntaxError(tok, err);
						return;
					}
					// blockName is the Value text after NAME :=, and tok still holds that token so
					// later errors point at the name.
					string blockName = tok.Text;

					if (blockIsTable)
					{
						// ParseTable reads through the table's END ;. The token after it is read
						// at the bottom of this loop.
						NCTruthTable truthTable = this.ParseTable(lexer, blockName);
						try
						{ 
							// AddTruthTable's InvalidTTNameException is reported together with its
							// own message. Any ArgumentException from it is reported as a
							// duplicate table in the file.
							m_file.AddTruthTable(curNameSpace, truthTable);
						}
						catch (InvalidTTNameException fte)
						{
							this.SyntaxError(tok, "Truth table named '{0}' is an invalid name.\r\n" + fte.Message, truthTable.Key);
							return;
						}
						catch (ArgumentException)
						{
							this.SyntaxError(tok, "Multiple truth tables named '{0}' in the same LDD file", truthTable.Key);
							return;
						}
					}
					else
					{
						// A LOGIC name must be followed by ';', whereas a TABLE name is followed
						// directly by '('.
						tok = lexer.NextToken();
						if (tok.Value != LddToken.Semicolon)
						{
							SyntaxError(tok, "Missing ';' at end of 'NAME'");
							return;
						}
						StringKeyCollection<NCTruthTable> builtInTables;
						try
						{
							// Adding the parsed block under its namespace raises ArgumentException
							// when the same LOGIC name already exists there.
							logicBlocks.Add(curNameSpace, this.ParseLogicBlock(lexer, curNameSpace, blockName, tok.yyLineNo, out builtInTables));
						}
						catch (ArgumentException)
						{
							this.SyntaxError(tok, "Multiple 'LOGIC' definitions named '{0}' in the same LDD file", blockName);
							return;
						}

						// Built-in tables used by this block are added to the file only when the
						// namespace does not already hold a table with the same key.
						foreach (var builtInTruthTable in builtInTables)
						{
							if (!m_file.TruthTables.ContainsKey(curNameSpace, builtInTruthTable.Key))
							{
								m_file.AddTruthTable(curNameSpace, builtInTruthTable);
							}
						}
					}

					// Reads the token after the block's END ;, which is either the next TABLE or
					// LOGIC, or END or EOF.
					tok = lexer.NextToken();
				}
			}

			// Logic types are added only after the whole file has parsed. After an error, m_file
			// can therefore hold truth tables but none of the logic types.
			m_file.AddLogicDeviceTypes(logicBlocks.Cast<LDDFileNamespacePair<LogicDeviceType>>().Select(x => x.Element));
        }

		/// <summary>
		/// Parses a file that holds only PINOUT blocks, starting with the first token. A throwaway
		/// device type in the FILE namespace collects them, and the built-in tables are discarded.
		/// </summary>
		private IEnumerable<LogicPinOut> ParsePinOuts()
		{
			using (LddLexer lexer = new LddLexer(m_file.File))
			{
				var tok = lexer.NextToken();
				LogicDeviceType ldt = new LogicDeviceType(new LDDFileNamespace(LDDFileNamespace.BuiltInNamespace.FILE), "temp");

				this.ParsePinOutBlocks(lexer, ldt, new StringKeyCollection<NCTruthTable>(), ref tok);
				// The pinouts are fully built before the using block disposes the lexer.
				return ldt.PinOuts;
			}
		}

		/// <summary>
		/// Static entry point: wraps the file in a new LDDFile and returns only its pinouts, not
		/// the device types or tables.
		/// </summary>
		public static IEnumerable<LogicPinOut> ParsePinOutFile(MelmeliaFile file)
		{
			var lddFile = new LDDFile(file);
			LddParser p = new LddParser(lddFile);
			return p.ParsePinOuts();
		}
		/// <summary>
		/// Target of everything Parse produces, and the source of the file name used in error
		/// locations.
		/// </summary>
		private LDDFile m_file;

		/// <summary>
		/// Highest compat version this parser accepts. It is compared with the file's
		/// COMPAT_VERSION value in Parse.
		/// </summary>
		private static readonly LddCompatVersion LDD_COMPAT_VERSION = LddCompatVersion.MultiDeviceLogic;

	}
}
