using Melnotro.Sch.Base.Utils;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Document lookups the engine objects share: the schematic server's current document and the
    /// units of the document that owns an object.
    /// </summary>
    public static class SchInterfaces
    {
        /// <summary>
        /// The document the schematic server reports as current, or null without a server.
        /// </summary>
        public static ISchDocument GetCurrentSchDocument()
        {
            return IoCProvider.ResolveOptional<ISch_ServerInterface>()?.GetCurrentSchDocument() as ISchDocument;
        }

        /// <summary>
        /// The display unit of the owning document; objects outside a document use mils.
        /// </summary>
        public static TUnit GetOwnerDocumentUnit(IBasicContainer container)
        {
            var document = container?.GetOwnerDocumentExt();
            return document?.GetState_Unit() ?? TUnit.eMil;
        }

        /// <summary>
        /// The unit system of the owning document; objects outside a document use the imperial
        /// system.
        /// </summary>
        public static TUnitSystem GetOwnerDocumentUnitSystem(IBasicContainer container)
        {
            return container?.GetOwnerDocumentExt()?.GetState_UnitSystem() ?? TUnitSystem.eImperial;
        }
    }
}
