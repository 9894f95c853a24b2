/*
 * Emits the JTAG CHAIN block of a preamble from an IChainDescription. Write prints the header and
 * hands the lazily built sequence of section delegates from Sections to the WriteContext, then
 * closes the block with END. Each section writes its own lines and pairs every IncreaseIndent with
 * a DecreaseIndent so the nesting stays balanced. The connector section may also save the pin
 * mapping to a separate file. An IOException from that save is stored in a field rather than
 * thrown, so the block is still written in full, and Write passes it on only at the very end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Writing
{
    class ChainWriter : IPreambleWriter
    {
        /// <summary>
        /// Source of every value the sections print; it is read at write time, not copied.
        /// </summary>
        private readonly IChainDescription m_chain;
        /// <summary>
        /// Filled only by WritePinmapFile when saving the pin map file fails, and read only at the
        /// end of Write.
        /// </summary>
        private System.IO.IOException m_pinmapFileWriteException;

        public ChainWriter( IChainDescription chain )
        {
            m_chain = chain;
        }

        public void Write( WriteContext writer )
        {
            writer.WriteLine( "// JTAG interface description" );
            writer.WriteLine( "JTAG CHAIN" );

            writer.IncreaseIndent();
            writer.WriteSections( this.Sections() );
            writer.DecreaseIndent();

            writer.WriteLine( "END;" );

            // The stored IOException goes to Rethrow only after the closing END line, so the
            // caller receives the whole text block before the failure surfaces.
            var rethrowException = m_pinmapFileWriteException;
            rethrowException?.Rethrow();
        }

        private void WriteConnector( WriteContext writer )
        {
            writer.WriteLine( "CONNECTOR {0}", WriteContext.QuoteString( m_chain.Name ) );
            writer.IncreaseIndent();
            // Pin assignments come before the pin map inside the CONNECTOR block.
            WriteConnectorPins( writer );
            WritePinmap( writer );
            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        private void WriteConnectorPins( WriteContext writer )
        {
            // Four header slots are scanned and null slots are skipped, so TdiPins and TdoPins
            // need at least four entries. Slot 0 prints the unnumbered TDI/TDO name, and slot n
            // prints the name with suffix n+1. For example, slot 2 writes "TDI3 := ...".
            for (var headerIndex = 0; headerIndex < 4; headerIndex++)
            {
                if (m_chain.TdiPins[ headerIndex ] != null)
                {
                    if( headerIndex == 0 )
                    {
                        writer.WriteLine( "TDI := {1};", headerIndex, m_chain.TdiPins[ headerIndex ].Pin.OutputFormat() );
                    }
                    else
                    {
                        writer.WriteLine( "TDI{0} := {1};", headerIndex + 1, m_chain.TdiPins[ headerIndex ].Pin.OutputFormat() );
                    }
                }

                if (m_chain.TdoPins[ headerIndex ] != null)
                {
                    if( headerIndex == 0 )
                    {
                        writer.WriteLine( "TDO := {1};", headerIndex, m_chain.TdoPins[ headerIndex ].Pin.OutputFormat() );
                    }
                    else
                    {
                        writer.WriteLine( "TDO{0} := {1};", headerIndex + 1, m_chain.TdoPins[ headerIndex ].Pin.OutputFormat() );
                    }
                }
            }
        }

        private void WritePinmap( WriteContext writer )
        {
            // With no mapping, nothing is written. With a mapping but no file name, PinmapWriter
            // writes the mapping inline. With a file name, only a PINMAP reference line is written
            // and the mapping goes to that file.
            if (m_chain.PinMapping != null)
            {
                if (m_chain.PinmapFilename == null)
                {
                    var mappingWriter = new PinMap.PinmapWriter( m_chain.PinMapping );
                    mappingWriter.Write( writer );
                }
                else
                {
                    writer.WriteLine( "PINMAP := {0};", WriteContext.QuoteString( m_chain.PinmapFilename.FileName ) );
                    WritePinmapFile( writer );
                }
            }
        }

        private void WritePinmapFile( WriteContext writer )
        {
            try
            {
                // The file is placed in the writer's own directory under the bare file name,
                // matching the name in the PINMAP line.
                m_chain.PinMapping.WriteToFile( writer.DirectoryName, m_chain.PinmapFilename.FileName );
            }
            catch (System.IO.IOException e)
            {
                // Continue without breaking
                m_pinmapFileWriteException = e;
            }
        }

        private void WriteFrequency( WriteContext writer )
        {
            writer.WriteLine( "FREQUENCY := " + m_chain.Frequency.FormatForPreamble() + ";" );
        }

        /// <summary>
        /// Static because the line is constant. Sections adds it only when IDCODE checking is off.
        /// </summary>
        private static void WriteIdcodeCheck( WriteContext writer )
        {
            writer.WriteLine( "IDCODE_CHECK := FALSE;" );
        }

        private void WriteAutoSkewDisable( WriteContext writer )
        {
            writer.WriteLine( "AUTOSKEW := FALSE;" );
        }

        private void WriteAutoSkewOverrides( WriteContext writer )
        {
            writer.WriteLine( "AUTOSKEW" );
            writer.IncreaseIndent();

            // Subchain names are sorted with the default string ordering so that repeated runs
            // give the same output.
            var overriddenSubchainNames =
                from subchainName in m_chain.AutoSkew.Overrides.Subchains
                orderby subchainName
                select subchainName;

            foreach( var overridedSubchainName in overriddenSubchainNames )
            {
                WriteSubchainOverrides( writer, overridedSubchainName );
            }

            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        private void WriteSubchainOverrides( WriteContext writer, string subChainName )
        {
            // The WholeChain sentinel is printed as DEFAULT. Any other name is wrapped in plain
            // double quotes rather than passed through QuoteString.
            var subchainSpecifier = subChainName == SkewOverrideCollection.WholeChain
                ? "DEFAULT"
                : "\"" + subChainName + "\"";

            writer.WriteLine( "SUBCHAIN " + subchainSpecifier );
            writer.IncreaseIndent();

            var overridesForSubchain = m_chain.AutoSkew.Overrides.GetOverrides( subChainName );
            // Overrides are listed in ascending frequency. The skew is printed as lowercase
            // hexadecimal, so a ToInt value of 26 appears as 0x1a.
            foreach( var frequencyOverride in overridesForSubchain.OrderBy( x => x.Frequency ) )
            {
                writer.WriteLine( $"{frequencyOverride.Frequency.FormatForPreamble()} := 0x{frequencyOverride.SkewValue.ToInt():x};" );
            }

            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        private void WriteProfiles( WriteContext writer )
        {
            writer.WriteLine( "PROFILES" );
            writer.IncreaseIndent();

            // Profiles are sorted without regard to case, while the subchains below are sorted
            // with case significant.
            var orderedProfiles = m_chain.Profiles.OrderBy( p => p.Name, StringComparer.InvariantCultureIgnoreCase );
            foreach( var profile in orderedProfiles )
            {
                WriteProfile( writer, profile );
            }

            writer.DecreaseIndent();
            writer.WriteLine( "END;" );

            // Both the PROFILES and SUBCHAINS blocks are written whenever this section runs, even
            // if one of them is empty.
            writer.WriteLine( "SUBCHAINS" );
            writer.IncreaseIndent();

            var orderedSubchains = m_chain.Subchains.OrderBy( s => s.Name, StringComparer.InvariantCulture );
            foreach( var subchain in orderedSubchains )
            {
                WriteSubchain( writer, subchain );
            }

            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        private void WriteProfile( WriteContext writer, Profile profile )
        {
            WriteNameAndDefault( writer, profile );

            writer.IncreaseIndent();
            WriteProfileSubchains( writer, profile );
            writer.DecreaseIndent();

            writer.WriteLine( "END;" );
        }

        /// <summary>
        /// BuildLine collects the pieces and FlushLine emits them as one line, for example PROFILE
        /// followed by the quoted name and ", DEFAULT".
        /// </summary>
        private void WriteNameAndDefault( WriteContext writer, Profile profile )
        {
            writer.BuildLine( "PROFILE " );
            writer.BuildLine( WriteContext.QuoteString( profile.Name ) );
            if( profile.IsDefault )
            {
                writer.BuildLine( ", DEFAULT" );
            }
            writer.FlushLine();
        }

        private void WriteProfileSubchains( WriteContext writer, Profile profile )
        {
            writer.WriteLine( "SUBCHAINS" );
            writer.IncreaseIndent();

            // Member subchains keep the profile's own order and are not sorted.
            foreach( var subchain in profile.Subchains )
            {
                writer.WriteLine( WriteContext.QuoteString( subchain.Name ) + ";" );
            }
            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        private void WriteSubchain( WriteContext writer, Subchain subchain )
        {
            writer.WriteLine( "SUBCHAIN " + WriteContext.QuoteString( subchain.Name ) );
            writer.IncreaseIndent();

            // A tap group with no pins gets no TDI line. Otherwise its TDI pins are joined with
            // commas.
            if( !subchain.TapGroup.NoPinsTapGroup )
            {
                writer.WriteLine( "TDI := {0};", subchain.TapGroup.TdiPins.StringJoin( "," ) );
            }

            writer.WriteLine( "DEVICES" );

            writer.IncreaseIndent();
            foreach( var device in subchain.DevicesInChain )
            {
                // Board name and reference are quoted separately and joined with a dot. A core
                // name, when present, becomes a third dotted part.
                var quotedBoardAndRef = WriteContext.QuotePreambleName( device.BoardName ) + "." + WriteContext.QuotePreambleName( device.Reference );

                if( device.CoreName == null )
                {
                    writer.WriteLine( quotedBoardAndRef );
                }
                else
                {
                    writer.WriteLine( "{0}.{1}", quotedBoardAndRef, WriteContext.QuotePreambleName( device.CoreName ) );
                }
            }
            writer.DecreaseIndent();

            writer.WriteLine( "END;" );

            // The EXTERNAL_SUBCHAIN block is written only for subchains marked as an external
            // hardware subset.
            if( subchain.IsExternalHardwareSubset )
            {
                writer.WriteLine( "EXTERNAL_SUBCHAIN" );
                writer.IncreaseIndent();

                foreach( var externalDevice in subchain.ExternalHardware )
                {
                    writer.WriteLine( WriteContext.QuoteString( externalDevice ) );
                }
                writer.DecreaseIndent();

                writer.WriteLine( "END;" );
            }

            writer.DecreaseIndent();
            writer.WriteLine( "END;" );
        }

        /// <summary>
        /// The connector section always comes first, and the rest follow in this fixed order.
        /// Because the method yields, each condition is checked while WriteSections enumerates.
        /// </summary>
        private IEnumerable<PreambleSectionWriter> Sections()
        {
            yield return WriteConnector;

            // A zero frequency means no FREQUENCY line is written.
            if( m_chain.Frequency != Frequency.Zero )
            {
                yield return WriteFrequency;
            }

            if( !m_chain.IdcodeCheck )
            {
                yield return WriteIdcodeCheck;
            }

            if( !m_chain.AutoSkew.Enabled )
            {
                yield return WriteAutoSkewDisable;
            }

            // This check is separate from Enabled, so an AUTOSKEW := FALSE line and an AUTOSKEW
            // override block can both be written.
            if( m_chain.AutoSkew.Overrides.Count > 0 )
            {
                yield return WriteAutoSkewOverrides;
            }

            // A single combined section covers both profiles and subchains, and it is included if
            // either collection is non-empty.
            if( m_chain.Profiles.Count > 0 || m_chain.Subchains.Count > 0 )
            {
                yield return WriteProfiles;
            }
        }
    }
}
