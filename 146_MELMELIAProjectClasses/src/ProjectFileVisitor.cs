/*
 * Base for operations over project files: subclasses implement a Visit overload for each project
 * type, from the project and boards down to netlists, BOMs and schematics. VisitAll passes this
 * visitor to each file's Accept in the sequence's order.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
    public abstract class ProjectFileVisitor
    {
        public abstract void Visit(Project project);
        public abstract void Visit(Board board);
        public abstract void Visit(IChainDescription chain);
        public abstract void Visit(ExternalBoard externalBoard);
        public abstract void Visit(DeviceFile deviceFile);
        public abstract void Visit(TestDevice testDevice);
        public abstract void Visit(LogicDevice logicDevice);
        public abstract void Visit(ConnectPDD passiveDevice);
        public abstract void Visit(JtagDeviceBase jtagDevice);
        /// <summary>
        /// A call whose argument has static type MulticoreDevice binds to this overload rather than
        /// the JtagDeviceBase one.
        /// </summary>
        public abstract void Visit(MulticoreDevice mcd);
        public abstract void Visit(Netlist netlist);
        public abstract void Visit(BomSource bom);
        public abstract void Visit(SchematicFile schematic);
        public abstract void Visit(MelmeliaProject xjd);

        public void VisitAll(IEnumerable<IProjectFile> projectFiles)
        {
            projectFiles.ForEach(x => x.Accept(this));
        }
    }
}
