using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Melnotro.BusinessLayer
{
	using SCH = Rt_Schematic;
	using EDP = RT_Workspace;
	// This class provides basic schematic functionality, like searching for
	// wires, components, etc. There are various enumerations possible. Melnotro's inheritance from
	// Sch_BasicContainer suggests that anything fits into anything, which is not true, so I've
	// tried to design a more logical structure under that.

	class SchematicHelper
	{
		/// <summary>
		/// Matches the designator text with exact, case-sensitive string equality. Every match is
		/// returned, and the result is empty when none match. Evaluation is lazy.
		/// </summary>
		public IEnumerable<SCH.ISch_Component> FindComponent(EDP.IProject proj, String cmpName)
		{
			var schComponents = EnumerateWholeSchematic(proj, SCH.TObjectId.eSchComponent).OfType<SCH.ISch_Component>();
			return schComponents.Where(cmp => SCH.ISch_ComponentHelper.GetState_SchDesignator(cmp).GetState_Text() == cmpName);
		}

		/// <summary>
		/// Returns the first parameter whose name matches exactly, or null.
		/// </summary>
		public SCH.ISch_Parameter FindParameter(SCH.ISch_Component cmp, String paramName)
		{
			var parameters = EnumerateSchematicObject(cmp, SCH.TObjectId.eParameter).OfType<SCH.ISch_Parameter>();
			return parameters.FirstOrDefault(p => p.GetState_Name() == paramName);
		}

        public IEnumerable<SCH.ISch_Wire> EnumerateSchematicWires(EDP.IProject proj)
        {
            var wires = EnumerateWholeSchematic(proj, SCH.TObjectId.eWire).OfType<SCH.ISch_Wire>();
            return wires;
        }

		/// <summary>
		/// Lazy: documents are loaded one at a time as the caller iterates. Only documents of kind
		/// SCH are yielded.
		/// </summary>
		public IEnumerable<SCH.ISch_Document> EnumerateSchematicDocuments(EDP.IProject proj)
		{
			var schServer = global::SCH.GlobalVars.SchServer;
            for (int num = 0; num < proj.DM_LogicalDocumentCount(); ++num)
			{
				EDP.IDocument logDoc = EDP.IProjectHelper.DM_LogicalDocuments(proj, num);
                // DXP-DEFINED   : Don't process PCB documents.
                if (logDoc.DM_DocumentKind() == "SCH")
                {
                    logDoc.DM_LoadDocument();
                    SCH.ISch_Document schDoc = schServer.GetSchDocumentByPath(logDoc.DM_FullPath());

                    // Documents the schematic server cannot return by path are skipped.
                    if (schDoc != null)
                        yield return schDoc;
                }
            }
		}

        private IEnumerable<SCH.ISch_BasicContainer> EnumerateWholeSchematic(EDP.IProject proj, SCH.TObjectId filter)
		{
			foreach (var schDoc in EnumerateSchematicDocuments(proj))
			{
				foreach (var schObj in EnumerateSchematicObject(schDoc, filter))
				{
					yield return schObj;
				}
			}
		}

		/// <summary>
		/// The iterator is created only when enumeration starts, and it is filtered to the one
		/// object type given. It is destroyed when enumeration ends or is stopped early.
		/// </summary>
		private IEnumerable<SCH.ISch_BasicContainer> EnumerateSchematicObject(SCH.ISch_BasicContainer parentObject, SCH.TObjectId filter)
		{
			var schIterator = SCH.ISch_BasicContainerHelper.SchIterator_Create(parentObject);
			try
			{
				SCH.ISch_IteratorHelper.AddFilter_ObjectSet(schIterator, new SCH.TObjectSet(filter));

				for (SCH.ISch_BasicContainer schObj = SCH.ISch_IteratorHelper.FirstSchObject(schIterator);
					schObj != null; schObj = SCH.ISch_IteratorHelper.NextSchObject(schIterator))
				{
					yield return schObj;
				}
			}
			finally
			{
				SCH.ISch_BasicContainerHelper.SchIterator_Destroy(parentObject, ref schIterator);
			}
		}

	}


}
