/*
 * Parses a PDD connection file into a PDDFile. The grammar is a run of header fields, each a
 * compat version or a description written as keyword ':=' value ';', then CONNECTION LIST. After
 * that come statements of the form kind pin TO pin ';', where kind is CONNECT, PULL, COUPLE,
 * DIFF_TERM or BIAS_TERM, and the list closes with END ';'. Every error is raised as a
 * ParseException by SyntaxError or the compat check. The public Parse catches it and stores it on
 * the file, which is still returned with any connections added before the failure. m_file holds
 * the file being built and is reset at the start of each Parse.
 */
using System;
using System.IO;
using MELMELIA.Autofac;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses.Parser
{
    /// <summary>
    /// One lexer token: its kind, its text, and the line it came from.
    /// </summary>
    internal struct PddLexVal
    {
        public readonly PddToken Value;
        public readonly string Text;
        public readonly int yyLineNo;

        public PddLexVal(string text)
        {
            Value = PddToken.Pin;
            Text = text;
            yyLineNo = 0;
        }

        public PddLexVal(PddToken token, string text, int lineNo)
        {
            Value = token;
            Text = text;
            yyLineNo = lineNo;
        }

        /// <summary>
        /// Keeps the text but replaces the token kind and line, returning a new value because the
        /// fields are readonly.
        /// </summary>
        public PddLexVal Update(PddToken value, int lineNo)
        {
            return new PddLexVal(value, Text, lineNo);
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Text))
            {
                return Value.ToString();
            }

            // For example, a Pin token with text 12 prints as Pin ("12"); a token with no text
            // prints as its kind alone.
            return string.Format("{0} (\"{1}\")", Value, Text);
        }
    }

    [Lifetime(Lifetime.SingleInstance)]
    public class PddParser : IPddParser
    {
        /// <summary>
        /// Gets the current compat version that this vesion of MELMELIA supports.
        /// </summary>
        private static PddCompatVersion CurrentCompatVersion => PddCompatVersion.BiasTerm;

        /// <summary>
        /// The file under construction; ParserLoop and SyntaxError both write to or read from it.
        /// </summary>
        private PDDFile m_file;

        /// <summary>
        /// Initialises a new instance of the <see cref="PddParser"/> class.
        /// </summary>
        public PddParser()
        {
        }

        /// <summary>
        /// Parse a PDD file.
        /// </summary>
        /// <param name="file">Melmelia file to parse.</param>
        /// <returns>Parsed file.</returns>
        public PDDFile Parse(MelmeliaFile file)
        {
            // Here the lexer reads from the file itself; the byte[] overload lexes supplied
            // contents and uses file.FileName in messages.
            return Parse(file, () => new PddLexer(file));
        }

        /// <summary>
        /// Parse a PDD file.
        /// </summary>
        /// <param name="file">Melmelia file to parse.</param>
        /// <param name="contents">File contents.</param>
        /// <returns>Parsed file.</returns>
        public PDDFile Parse(MelmeliaFile file, byte[] contents)
        {
            return Parse(file, () => new PddLexer(contents, file.FileName));
        }

        /// <summary>
        /// The lexer is created through a delegate so that both public overloads share one parse
        /// path.
        /// </summary>
        private PDDFile Parse(MelmeliaFile filename, Func<PddLexer> createLexer)
        {
            var file = new PDDFile(filename);
            m_file = file;
            try
            {
                // The using block disposes the lexer even when a ParseException escapes
                // ParserLoop.
                using (PddLexer lexer = createLexer())
                {
                    ParserLoop(lexer);
                }
            }
            catch (ParseException ex)
            {
                // Only ParseException is turned into a stored error; any other exception from the
                // lexer leaves Parse uncaught.
                file.ParseError = new Error(ex.Location, $"{ex.Message}");
            }

            return file;
        }

        private void ParserLoop(PddLexer lexer)
        {
            PddLexVal tok;
            tok = lexer.NextToken();
            // Header fields may come in any order and may repeat; the loop ends at the CONNECTION
            // token, and any other unexpected token is a syntax error.
            for (; tok.Value != PddToken.Connection; tok = lexer.NextToken())
            {
                bool isCompatVersion = false;
                switch (tok.Value)
                {
                    case PddToken.CompatVersion:
                    case PddToken.Description:
                        isCompatVersion = tok.Value == PddToken.CompatVersion;
                        tok = lexer.NextToken();
                        if (tok.Value != PddToken.Assign)
                        {
                            SyntaxError(tok, "expecting ':=' in connection file.");
                            return;
                        }

                        tok = lexer.NextToken();
                        // Both a pin-like word and an empty string token are accepted as the field
                        // value.
                        if (tok.Value != PddToken.Pin && tok.Value != PddToken.EmptyString)
                        {
                            SyntaxError(tok, "expecting field value in connection file.");
                            return;
                        }

                        if (isCompatVersion)
                        {
                            // The compat value must parse as an int; it is only checked and is not
                            // stored on the file.
                            if (!int.TryParse(tok.Text, out int compat))
                            {
                                SyntaxError(tok, "invalid compat version.");
                                return;
                            }

                            if (compat > (uint)CurrentCompatVersion)
                            {
                                throw new ParseException(
                                    new FileLocation((string)this.m_file.Filename, 0U),
                                    "This file is not compatible with this version of MELMELIA.");
                            }
                        }
                        else
                        {
                            // A repeated description overwrites the earlier one.
                            m_file.Description = tok.Text;
                        }

                        tok = lexer.NextToken();
                        if (tok.Value == PddToken.Semicolon)
                        {
                            continue;
                        }

                        SyntaxError(tok, "expecting ';' in connection file.");
                        return;
                    default:
                        SyntaxError(tok, "expecting 'CONNECTION LIST' in connection file.");
                        return;
                }
            }

            // Comments gathered by the lexer during the header become the file's header text.
            m_file.Header = lexer.TakeComments();
            if (tok.Value != PddToken.Connection)
            {
                SyntaxError(tok, "expecting 'CONNECTION LIST' in connection file.");
                return;
            }

            tok = lexer.NextToken();
            if (tok.Value != PddToken.List)
            {
                SyntaxError(tok, "expecting 'CONNECTION LIST' in connection file.");
                return;
            }

            tok = lexer.NextToken();
            // Each pass handles one statement; the first token that is none of the five kinds ends
            // the list.
            while (tok.Value == PddToken.Connect || tok.Value == PddToken.Pull || tok.Value == PddToken.Couple
                   || tok.Value == PddToken.DiffTerm || tok.Value == PddToken.BiasTerm)
            {
                bool connect = tok.Value == PddToken.Connect;
                bool pull = tok.Value == PddToken.Pull;
                bool couple = tok.Value == PddToken.Couple;
                bool diffTerm = tok.Value == PddToken.DiffTerm;
                // The line is taken from the keyword token, so a statement spread over several
                // lines is reported at its first line.
                uint lineNo = (uint)tok.yyLineNo;
                tok = lexer.NextToken();
                if (tok.Value != PddToken.Pin)
                {
                    SyntaxError(tok, "expecting pin number in connection file.");
                    return;
                }

                string pin1 = tok.Text;
                tok = lexer.NextToken();
                if (tok.Value != PddToken.To)
                {
                    SyntaxError(tok, "expecting 'TO' in connection file.");
                    return;
                }

                tok = lexer.NextToken();
                if (tok.Value != PddToken.Pin)
                {
                    SyntaxError(tok, "expecting pin number in connection file.");
                    return;
                }

                string pin2 = tok.Text;
                tok = lexer.NextToken();
                if (tok.Value != PddToken.Semicolon)
                {
                    SyntaxError(tok, "expecting ';' in connection file.");
                    return;
                }

                // Both pins must be read and the closing ';' seen before any connection object is
                // built, so a broken statement adds nothing.
                var pr1 = new PinRef(pin1);
                var pr2 = new PinRef(pin2);
                var fileLocation = new FileLocation((string)m_file.Filename, lineNo);

                if (connect)
                {
                    var pinConn = new PDDConnectPins(pr1, pr2)
                    {
                        Location = fileLocation
                    };

                    m_file.AddConnection(pinConn);
                }
                else if (pull)
                {
                    var pinPull = new PDDPullPins(pr1, pr2)
                    {
                        Location = fileLocation
                    };

                    m_file.AddConnection(pinPull);
                }
                else if (couple)
                {
                    var pinCouple = new PDDCouplePins(pr1, pr2)
                    {
                        Location = fileLocation
                    };

                    m_file.AddConnection(pinCouple);
                }
                else if (diffTerm)
                {
                    var diffTermination = new PddDiffTermPins(pr1, pr2)
                    {
                        Location = fileLocation
                    };

                    m_file.AddConnection(diffTermination);
                }
                else
                {
                    // The loop condition leaves BiasTerm as the only kind that can reach this
                    // branch.
                    var biasTermination = new PddBiasTermPins(pr1, pr2)
                    {
                        Location = fileLocation
                    };

                    m_file.AddConnection(biasTermination);
                }

                tok = lexer.NextToken();
            }

            if (tok.Value != PddToken.End)
            {
                SyntaxError(tok, "expecting 'END', 'CONNECT', 'PULL', 'COUPLE', 'DIFF_TERM' or 'BIAS_TERM' in connection file.");
                return;
            }

            // Parsing stops after END ';'; no further tokens are read.
            tok = lexer.NextToken();
            if (tok.Value != PddToken.Semicolon)
            {
                SyntaxError(tok, "expecting ';' in connection file.");
                return;
            }
        }

        /// <summary>
        /// Always throws, so control never returns to the caller. msg is used as a format string,
        /// so any literal brace in it must be doubled.
        /// </summary>
        private void SyntaxError(PddLexVal tok, string msg, params string[] args)
        {
            var location = new FileLocation((string)this.m_file.Filename, (uint)tok.yyLineNo);

            var errorMessage = string.Format(msg, args);
            throw new ParseException(location, errorMessage);
        }
    }
}
