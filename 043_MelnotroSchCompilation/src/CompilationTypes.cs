using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Compiler.Configuration
{
    /// <summary>The design model configuration the compiler runs with.</summary>
    public interface IUdmConfiguration
    {
    }
}

namespace Melnotro.Sch.Compilation.Adapters.ECOCopies
{
    /// <summary>A net copied for an engineering change order.</summary>
    public interface INetECOCopy
    {
    }

    /// <summary>A document copied for an engineering change order.</summary>
    public interface IDocumentECOCopy
    {
    }
}

namespace Melnotro.Sch.Compilation.ViolationManager
{
    /// <summary>An object a violation refers to, as a design model object.</summary>
    public class ViolationItem
    {
        public ViolationItem(IDMObject relatedObject)
        {
            RelatedObject = relatedObject;
        }

        public IDMObject RelatedObject { get; }
    }

    /// <summary>
    /// Turns an object a violation names into a violation item: the compiled design model object
    /// when there is one, else a stand-in object that still locates it.
    /// </summary>
    public static class ViolationItemFactory
    {
        public static ViolationItem Create(object affectedObject, ObjectsResolver resolver)
        {
            IDMObject dmObject = affectedObject switch
            {
                Bus bus => resolver.ResolveLogicalObject(bus) ?? resolver.CreateLogicalObject(bus),
                ConnectionLink link => resolver.ResolveLogicalObject(link) ?? resolver.CreateLogicalObject(link),
                CrossSheetConnector crossSheet => (IDMObject)resolver.ResolveLogicalObject(crossSheet) ?? resolver.CreateLogicalObject(crossSheet),
                DifferentialPair pair => (IDMObject)resolver.ResolveLogicalObject(pair) ?? resolver.CreateLogicalObject(pair),
                DirectiveObject directive => (IDMObject)resolver.ResolveLogicalObject(directive) ?? resolver.CreateLogicalObject(directive),
                HarnessConnector connector => (IDMObject)resolver.ResolveLogicalObject(connector) ?? resolver.CreateLogicalObject(connector),
                HarnessEntry entry => (IDMObject)resolver.ResolveLogicalObject(entry) ?? resolver.CreateLogicalObject(entry),
                Net net => resolver.ResolveLogicalObject(net) ?? resolver.CreateLogicalObject(net),
                NetLabel label => (IDMObject)resolver.ResolveLogicalObject(label) ?? resolver.CreateLogicalObject(label),
                Part part => (IDMObject)resolver.ResolveLogicalObject(part) ?? resolver.CreateLogicalObject(part),
                SheetEntry sheetEntry => (IDMObject)resolver.ResolveLogicalObject(sheetEntry) ?? resolver.CreateLogicalObject(sheetEntry),
                Pin pin => (IDMObject)resolver.ResolveLogicalObject(pin) ?? resolver.CreateLogicalObject(pin),
                Port port => (IDMObject)resolver.ResolveLogicalObject(port) ?? resolver.CreateLogicalObject(port),
                PowerObject power => (IDMObject)resolver.ResolveLogicalObject(power) ?? resolver.CreateLogicalObject(power),
                Parameter parameter => resolver.CreateLogicalObject(parameter),
                SheetSymbol symbol => (IDMObject)resolver.ResolveLogicalObject(symbol) ?? resolver.CreateLogicalObject(symbol),
                SignalHarness harness => resolver.ResolveLogicalObject(harness) ?? resolver.CreateLogicalObject(harness),
                SchematicData schematic => resolver.ResolveLogicalObject(schematic),
                _ => null
            };
            return new ViolationItem(dmObject);
        }
    }
}
