/*
 * Presents a source library whose model holds a single child library, exposing that child and
 * whether it is a PCB model library.
 */
using System.Linq;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public class CollapsedSourceLibraryViewModel : SourceLibraryViewModel
    {
        internal ILibrary ChildModel
        {
            // Single() throws unless the child list holds exactly one library.
            get { return this.Model.ChildLibraryList.Single(); }
        }

        public bool IsChildAModelLibrary
        {
            get { return this.ChildModel.Kind == TLibraryKind.LIBKIND_PCBMODEL; }
        }
    }
}
