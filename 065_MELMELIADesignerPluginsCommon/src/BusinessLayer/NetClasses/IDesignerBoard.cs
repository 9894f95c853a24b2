/*
 * Read-only view of a designer board: its name, its nets split into all, power and ground, and its
 * components split into all, passive and JTAG. It offers lookups by net name and by reference,
 * plus checks. ProjectControllerBase builds the MELMELIA board from the power, ground, JTAG and
 * passive collections, and uses CheckTapPins and CheckConsistency to choose between clearing TAP
 * pins and rebuilding the board.
 */
using System;
using System.Collections.Generic;

using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses {
    public interface IDesignerBoard {
        string Name { get; }
        IEnumerable<IDesignerNet> Nets { get; }
        IEnumerable<IDesignerNet> PowerNets { get; }
        IEnumerable<IDesignerNet> GroundNets { get; }
        IEnumerable<IDesignerComponent> Components { get; }
        IEnumerable<IDesignerComponent> PassiveComponents { get; }
        IEnumerable<IDesignerComponent> JtagComponents { get; }

        IDesignerNet GetNetByName(string netName);
        IDesignerComponent GetComponentByReference(string reference);
        bool CheckTapPins(IChainDescription chain);
        /// <summary>
        /// The errors come back through the out list; ProjectControllerBase logs them when this
        /// returns false.
        /// </summary>
        bool CheckConsistency(Board board, IProgress<Progress> progress, out List<Error> errors);
        bool CheckNetlistConsistency(NCBoard ncBoard, IProgress<Progress> progress, out List<Error> errors);
    }
}
