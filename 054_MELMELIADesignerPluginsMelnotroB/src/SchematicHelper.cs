/*
 * Finds schematic objects across a project's schematic sheets. EnumerateSchematicDocuments loads
 * each logical document of kind "SCH" and asks the Schematic server for it by path.
 * EnumerateWholeSchematic walks every object that matches a type filter across those documents,
 * and the public finders add name checks on top. Everything is lazy, so documents are loaded and
 * iterators created only as results are consumed.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.SDK;
using SCH = Melnotro.SDK.SCH;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer
{
    class SchematicHelper
    {
        /// <summary>
        /// Matches the designator text exactly. The sequence re-scans every sheet each time it is
        /// enumerated, so callers that use it twice should materialise it.
        /// </summary>
        public IEnumerable<SCH.ISch_Component> FindComponent(EDP.IProject proj, string cmpName)
        {
            return EnumerateWholeSchematic(proj, SCH.TObjectId.eSchComponent).OfType<SCH.ISch_Component>().Where(
                cmp => cmp.GetState_SchDesignator().GetState_Text() == cmpName);
        }

        /// <summary>
        /// Returns the first parameter with exactly this name, or null. FirstOrDefault disposes the
        /// enumerator early, which runs the iterator's cleanup.
        /// </summary>
        public SCH.ISch_Parameter FindParameter(SCH.ISch_Component cmp, string paramName)
            => EnumerateSchematicObject(cmp, SCH.TObjectId.eParameter).OfType<SCH.ISch_Parameter>()
                .FirstOrDefault(p => p.GetState_Name() == paramName);

        public IEnumerable<SCH.ISch_Wire> EnumerateSchematicWires(EDP.IProject proj)
        {
            return EnumerateWholeSchematic(proj, SCH.TObjectId.eWire).OfType<SCH.ISch_Wire>();
        }

        public IEnumerable<SCH.ISch_Document> EnumerateSchematicDocuments(EDP.IProject proj)
        {
            SCH.ISch_ServerInterface sch = SCH.GlobalVars.SchServer;
            for (int i = 0; i < proj.DM_LogicalDocumentCount(); i++)
            {
                EDP.IDocument doc = proj.DM_LogicalDocuments(i);
                if (doc.DM_DocumentKind() == "SCH")
                {
                    // The document is loaded here as a side effect of enumeration. Sheets the
                    // server cannot resolve by full path are skipped.
                    doc.DM_LoadDocument();
                    var schDoc = SCH.ISch_ServerInterfaceHelper.GetSchDocumentByPath(sch, doc.DM_FullPath());
                    if (schDoc != null)
                    {
                        yield return schDoc;
                    }
                }
            }
        }

        private IEnumerable<SCH.ISch_BasicContainer> EnumerateWholeSchematic(EDP.IProject proj, SCH.TObjectId filter)
        {
            foreach (SCH.ISch_Document schDoc in EnumerateSchematicDocuments(proj))
            {
                foreach (SCH.ISch_BasicContainer cmp in EnumerateSchematicObject(schDoc, filter))
                {
                    yield return cmp;
                }
            }
        }

        /// <summary>
        /// Lazy: the iterator is destroyed when enumeration runs to the end or when the
        /// enumerator is disposed after stopping early.
        /// </summary>
        private IEnumerable<SCH.ISch_BasicContainer> EnumerateSchematicObject(SCH.ISch_BasicContainer parentObject, SCH.TObjectId filter)
        {
            SCH.ISch_Iterator schIterator = SCH.ISch_BasicContainerHelper.SchIterator_Create(parentObject);
            try
            {
                // The type filter is applied before the first object is read, so the loop only
                // sees objects of that type.
                schIterator.AddFilter_ObjectSet(new SCH.TObjectSet(filter));
                SCH.ISch_BasicContainer schObject = schIterator.FirstSchObject();
                while (schObject != null)
                {
                    yield return schObject;

                    schObject = schIterator.NextSchObject();
                }
            }
            finally
            {
                // Runs on full enumeration, on early disposal, or on an exception. Each created
                // iterator is destroyed against the same parent it was created from.
                SCH.ISch_BasicContainerHelper.SchIterator_Destroy(parentObject, ref schIterator);
            }
        }
    }
}
