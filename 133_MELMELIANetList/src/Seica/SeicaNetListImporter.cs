/*
 * Imports a Seica netlist into an NCBoard in a fixed order. First the base parse runs. Then an
 * optional ALF pin translation is loaded, the NOD records are turned into pins, and an optional
 * PAR bill of materials is read. The ALF and PAR files are found by swapping the extension of the
 * NOD filename. Each one that exists is added to AuxiliaryFiles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Seica;

internal class SeicaNetlistImporter : NetListParserBase
{
    public override string FormatDescription => "Seica NOD ASCII netlist";
    public override bool IsBomCapable => true;
    public override IEnumerable<MelmeliaFile> AuxiliaryFiles => m_auxiliaryFiles;

    public override void Parse(IIoContext ioContext, string filename, NCBoard board)
    {
        base.Parse(ioContext, filename, board);
        // The translation must be loaded before any NOD record is processed, because every pin is
        // looked up in it.
        PinTranslation pinTranslation = GetPinTranslation();
        var parser = new NodParser(ioContext, filename);
        foreach (var record in parser.Parse())
        {
            // Components whose names begin with VIA in any letter case, such as "via12", are
            // skipped before translation is applied.
            if (record.Component.StartsWith("VIA", StringComparison.OrdinalIgnoreCase))
                continue;
            string component = record.Component, pin = record.Pin;
            // The lookup uses the exact component and pin text from the NOD file. When there is a
            // match, both the component and pin names are replaced.
            if (pinTranslation.TryGetValue((component, pin), out var pinComponent))
                (component, pin) = pinComponent;
            // A net name beginning with "NC", such as "NC_1", produces an unconnected pin instead
            // of a net membership.
            if (record.Net.StartsWith("NC"))
                // Not connected pin
                CreateNotConnectedPin(component, pin);
            else
            {
                NCNet net = GetNet(record.Net);
                CreatePin(net, component, pin);
            }
        }
        ParseBomData();
    }

    private PinTranslation GetPinTranslation()
    {
        if (TryFindAdditionalFile(".ALF", out string? alfFilename))
        {
            var parser = new AlfParser(IoContext, alfFilename);
            return parser.Parse();
        }
        return new PinTranslation();
    }

    private void ParseBomData()
    {
        if (!TryFindAdditionalFile(".PAR", out string? parFilename)) return;

        var parser = new ParParser(IoContext, parFilename);
        foreach (var record in parser.Parse()) BomBuilder.Add(record);
    }

    private bool TryFindAdditionalFile(string extension, out string? additionalFilename)
    {
        // For example, "board.nod" becomes "board.ALF".
        additionalFilename = Path.ChangeExtension(Filename, extension);
        bool exists = IoContext.Access(additionalFilename, AccessMode.FileExists, true);
        if (exists) m_auxiliaryFiles.Add(IoContext.CreateFile(additionalFilename!, MelmeliaFileType.Auxiliary));
        return exists;
    }

    private readonly List<MelmeliaFile> m_auxiliaryFiles = new List<MelmeliaFile>();
}
