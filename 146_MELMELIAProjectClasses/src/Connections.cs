using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A connection of the project that joins circuit items once resolved (pins, devices, a
    /// passive device's connections).
    /// </summary>
    public interface IConnection : IHasKey, IErrorAndWarningObservable
    {
        IEnumerable<NCConnectorBase> Connections { get; }
        string ConnectFrom { get; }
        string ConnectTo { get; }
        FileLocation Location { get; set; }
        IConnection Clone();
        void Detach();
        bool IsOnBoard(Board board);
        bool IsValidForBoard(Board board);
        FormattableString ErrorDisplay(bool displayBoardName);
    }

    /// <summary>An entry of a board's or the project's CONNECTION LIST.</summary>
    public interface IConnectionListItem : IConnection, INote, IEquatable<IConnectionListItem>
    {
        bool Enabled { get; }
        bool Resolved { get; }
        bool IsIntraBoardCnxn { get; }
        string ConnectFromWithoutBoard { get; }
        string ConnectToWithoutBoard { get; }
        bool FromExternalHardwareFile { get; }
        bool PreviouslySaved { get; set; }
        bool Resolve(ConnectorResolveContext context);
        void Check();
        void Enable();
        void Disable();
        void RenameBoard(string oldBoardName, string newBoardName);
    }

    /// <summary>One connection of a passive device (PDD) file, made between two pins of the device.</summary>
    public interface IPddConnection : IConnection, IEquatable<IPddConnection>
    {
        PDDConnType ConnType { get; }
        PinRef PinFrom { get; }
        PinRef PinTo { get; }
        PddCompatVersion CompatVersion { get; }
        bool Resolve(ConnectorResolveContext context, ConnectPDD pdd);
    }

    /// <summary>The kinds of connection a PDD file makes, with the verb each is written with.</summary>
    public enum PDDConnType
    {
        [PddConnection("CONNECT")] Connect,
        [PddConnection("PULL")] Pull,
        [PddConnection("COUPLE")] Couple,
        [PddConnection("DIFF_TERM")] DiffTerm,
        [PddConnection("BIAS_TERM")] BiasTerm,
    }

    public delegate bool SimpleCheckHandler();

    public delegate bool SimpleErrorCheckHandler();

    public delegate bool ConnectionErrorCheckHandler(ConnectorResolveContext context);

    public delegate bool ConstantPinErrorCheckHandler(Project project);
}
